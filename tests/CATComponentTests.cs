/*
 * Checks how a page's app instances, placed on a grid by CATGridLayout.buildGrid, are split into
 * nested CATComponent trees. A 2x2 page becomes a component of align type 1 holding two rows of
 * align type 0. An app spanning two rows gives a component of align type 0, with the spanning app
 * beside a pair of align type 1. Split builds the page, grid and root component, and Apps lists a
 * component's RefAppIds in order.
 */
namespace com.quavanex.catjdialog.catjdgworkplace.tests
{
    using System.Linq;
    using Xunit;

    public class CATComponentTests
    {
        // A page laid out as the WPS builder lays it: all its app instances on a grid, split into components.
        private static CATComponent Split(params object[] appsAndLayouts)
        {
            CATPageProfile page = new CATPageProfile();
            page.setId("Page");
            // Arguments come in name and layout pairs, read two at a time; each GC starts with x,
            // y, width and height, as Layout.ToString prints them.
            for (int i = 0; i < appsAndLayouts.Length; i += 2)
                page.addAppInstance("Wkp", (string)appsAndLayouts[i], (GC)appsAndLayouts[i + 1]);
            CATAppInstanceProfile[] apps = page.getAppInstanceList(CATPageProfile.ALL_APPS, null);
            GC[] layouts = apps.Select(a => a.Layout).ToArray();
            CATGrid grid = CATGridLayout.buildGrid(new CATSize(1000, 800), apps, layouts,
                new java.util.Hashtable(), new java.util.Hashtable(), null, 0, 0, null);
            CATComponent comp = new CATComponent();
            // The root component covers the grid from its first to its last column and row, so the
            // whole page is split.
            comp.init(grid.getFirstColumn(), grid.getLastColumn(), grid.getFirstRow(), grid.getLastRow(), grid);
            return comp;
        }

        private static string[] Apps(CATComponent comp)
        {
            return comp.getAppInstance().Select(a => a.RefAppId).ToArray();
        }

        [Fact]
        public void TwoByTwoPageIsAVerticalComponentOfTwoRows()
        {
            CATComponent comp = Split("A", new GC(0, 0, 1, 1, 0, 0), "B", new GC(1, 0, 1, 1, 0, 0),
                                      "C", new GC(0, 1, 1, 1, 0, 0), "D", new GC(1, 1, 1, 1, 0, 0));

            Assert.Equal(1, comp.getAlignType());
            CATComponent[] rows = comp.getChildComponent();
            Assert.Equal(2, rows.Length);
            Assert.All(rows, r => Assert.Equal(0, r.getAlignType()));
            Assert.Equal(new[] { "A", "B" }, Apps(rows[0]));
            Assert.Equal(new[] { "C", "D" }, Apps(rows[1]));
        }

        [Fact]
        public void AppSpanningTwoRowsStandsBesideAVerticalPair()
        {
            // S has height 2 in column 0, so no full-width row cut exists and the page splits into
            // columns first.
            CATComponent comp = Split("S", new GC(0, 0, 1, 2, 0, 0), "A", new GC(1, 0, 1, 1, 0, 0),
                                      "B", new GC(1, 1, 1, 1, 0, 0));

            Assert.Equal(0, comp.getAlignType());
            CATComponent[] columns = comp.getChildComponent();
            Assert.Equal(2, columns.Length);
            Assert.Equal(new[] { "S" }, Apps(columns[0]));
            Assert.Equal(1, columns[1].getAlignType());
            Assert.Equal(new[] { "A", "B" }, Apps(columns[1]));
        }
    }
}
