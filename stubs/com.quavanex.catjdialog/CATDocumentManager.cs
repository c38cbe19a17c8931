// Stand-in for the CATJDialog host: com.quavanex.catjdialog.CATDocumentManager, one per session.
// It keeps the commands stacked on it, and prints a line for each.
namespace com.quavanex.catjdialog
{
    using System.Runtime.CompilerServices;
    using java.util;
    using com.quavanex.catjsystem;

    public class CATDocumentManager
    {
        private static readonly ConditionalWeakTable<CATSession, CATDocumentManager> _managers = new ConditionalWeakTable<CATSession, CATDocumentManager>();
        private readonly CATSession _session;
        private readonly Vector _stacked = new Vector();
        private CATDialog _top;

        private CATDocumentManager(CATSession session)
        {
            _session = session;
        }

        public static CATDocumentManager getDocumentManager(CATSession session)
        {
            return _managers.GetValue(session, s => new CATDocumentManager(s));
        }

        public virtual void stack(string command, string document)
        {
            System.Console.WriteLine("[CATJDialog] stack " + command + " on " + (document ?? "no document"));
            _stacked.addElement(command);
        }

        /** Creates a dialog of that class, opened as the command of its name. */
        public virtual CATDialog stack(java.lang.Class dialogClass, string document)
        {
            stack(dialogClass.getName(), document);
            _top = (CATDialog)System.Activator.CreateInstance(dialogClass.getType(), _session, dialogClass.getName());
            _top._command = dialogClass.getName();
            _top._document = document;
            return _top;
        }

        /** The commands stacked, in order. */
        public virtual Vector getStackedCommands() { return _stacked; }

        /** The last dialog stacked. */
        public virtual CATDialog getTopDialog() { return _top; }

        public static string getCommandName(CATDialog dialog) { return dialog._command; }

        public static string getDocument(CATDialog dialog) { return dialog._document; }
    }
}
