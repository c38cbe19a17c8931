namespace com.quavanex.catjdialog.catjdgworkplace;

using java.util;
using System.Collections.Generic;


public class CATGridLayout
{

/**
 * Places components[i] on the cells that layouts[i] covers, keeping only the columns and rows
 * that some component covers, numbered from 0 in their order.
 */
public static CATGrid buildGrid(CATSize size, object[] components, GC[] layouts,
                                Hashtable facetSize, Hashtable facetMode,
                                CATIDialogSizer sizer, int hgap, int vgap, object data)
{
  // Collects every column and row index any GC covers, then maps each one to its rank so gaps
  // collapse. Example: GCs at x=0 w=1 and x=5 w=2 give columns 0, 5, 6, mapped to 0, 1, 2.
  SortedSet<int> columns = new SortedSet<int>();
  SortedSet<int> rows = new SortedSet<int>();
  for (int i=0;i<components.Length;i++)
  {
    GC gc = layouts[i];
    for (int c=gc.x;c<gc.x+gc.w;c++) columns.Add(c);
    for (int r=gc.y;r<gc.y+gc.h;r++) rows.Add(r);
  }
  List<int> col = new List<int>(columns);
  List<int> row = new List<int>(rows);
  CATGrid grid = new CATGrid();
  for (int i=0;i<components.Length;i++)
  {
    GC gc = layouts[i];
    for (int c=gc.x;c<gc.x+gc.w;c++)
      for (int r=gc.y;r<gc.y+gc.h;r++)
        grid.setComponent(col.IndexOf(c),row.IndexOf(r),components[i]);
  }
  return grid;
}

}
