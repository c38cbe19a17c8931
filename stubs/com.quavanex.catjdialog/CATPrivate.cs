// Stand-in for the CATJDialog host: com.quavanex.catjdialog.CATPrivate.
namespace com.quavanex.catjdialog
{
    using java.util;

    public class CATPrivate
    {
        public static CATDocumentManager getTopDocMgr(CATDialog dialog)
        {
            return CATDocumentManager.getDocumentManager(dialog.getSession());
        }

        /** name, or name followed by the first number that no child of parent has. */
        public static string getFreeChildrenName(CATDialog parent, string name)
        {
            string free = name;
            for (int i = 1; hasChild(parent, free); i++)
                free = name + i;
            return free;
        }

        private static bool hasChild(CATDialog parent, string name)
        {
            Enumeration children = parent.getChildren();
            while (children.hasMoreElements())
                if (((CATDialog)children.nextElement()).getName() == name) return true;
            return false;
        }
    }
}
