namespace com.quavanex.catjdialog.catjdgworkplace;

/**
 * Grid constraints of an app instance: column, row, column span, row span.
 */
public class GC
{
	public  int x;
	public  int y;
	public  int w;
	public  int h;
	public  int hint1;
	public  int hint2;

public GC(int x, int y, int w, int h, int hint1, int hint2)
{
  this.x = x;
  this.y = y;
  this.w = w;
  this.h = h;
  this.hint1 = hint1;
  this.hint2 = hint2;
}

/// <summary>
/// Only x, y, w and h are printed; hint1 and hint2 never appear.
/// </summary>
public override string ToString()
{
    return "x="+x+" y="+y+" w="+w+" h="+h;
}

}
