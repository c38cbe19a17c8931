namespace com.quavanex.catjdialog.catjdgworkplace;

using System.Collections.Generic;


/**
 * The cells of a page: each holds the component whose GC covers it.
 */
public class CATGrid
{
  /// <summary>
  /// Cells are keyed by packed column and row. The bounds widen as cells are set.
  /// </summary>
  private  Dictionary<long,object> cells = new Dictionary<long,object>();
  private  int firstColumn = 0;
  /// <summary>
  /// With no cells, last is one below first, so a loop from first to last runs zero times.
  /// </summary>
  private  int lastColumn = -1;
  private  int firstRow = 0;
  private  int lastRow = -1;

public virtual void setComponent(int col, int row, object comp)
{
  // The first cell sets all four bounds, so the defaults 0 and -1 never end up inside the range.
  if (cells.Count == 0)
  {
    firstColumn = lastColumn = col;
    firstRow = lastRow = row;
  }
  cells[key(col,row)] = comp;
  if (col < firstColumn) firstColumn = col;
  if (col > lastColumn) lastColumn = col;
  if (row < firstRow) firstRow = row;
  if (row > lastRow) lastRow = row;
}

/** The component that covers the cell, null for an empty cell or one outside the grid. */
public virtual object getComponent(int col, int row)
{
  object comp;
  return cells.TryGetValue(key(col,row), out comp) ? comp : null;
}

public virtual int getFirstColumn() { return firstColumn; }
public virtual int getLastColumn() { return lastColumn; }
public virtual int getFirstRow() { return firstRow; }
public virtual int getLastRow() { return lastRow; }

private static long key(int col, int row)
{
  // The column goes in the high 32 bits and the row in the low 32. The uint cast keeps a negative
  // row from overwriting the column bits. Example: (1,2) gives 0x100000002.
  return ((long)col << 32) | (uint)row;
}

}
