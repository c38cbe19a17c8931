namespace com.quavanex.catjdialog.catjdgworkplace;

using java.util;


public class CATGridLayout
{

/**
 * Places components[i] on the cells that layouts[i] covers.
 */
public static CATGrid buildGrid(CATSize size, object[] components, GC[] layouts,
                                Hashtable facetSize, Hashtable facetMode,
                                CATIDialogSizer sizer, int hgap, int vgap, object data)
{
  CATGrid grid = new CATGrid();
  for (int i=0;i<components.Length;i++)
  {
    GC gc = layouts[i];
    for (int c=gc.x;c<gc.x+gc.w;c++)
      for (int r=gc.y;r<gc.y+gc.h;r++)
        grid.setComponent(c,r,components[i]);
  }
  return grid;
}

}
