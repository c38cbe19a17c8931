// Stand-in for the CATJDialog host: com.quavanex.catjdialog.CATSessionManager, one per session.
// It keeps what it was asked, readable, and prints a line for each.
namespace com.quavanex.catjdialog
{
    using System.Runtime.CompilerServices;
    using java.util;
    using com.quavanex.catjsystem;

    public class CATSessionManager
    {
        private static readonly ConditionalWeakTable<CATSession, CATSessionManager> _managers = new ConditionalWeakTable<CATSession, CATSessionManager>();
        private readonly Vector _requests = new Vector();

        public static CATSessionManager getSessionManager(CATSession session)
        {
            return _managers.GetValue(session, s => new CATSessionManager());
        }

        public virtual void requestClose(string command, string document)
        {
            record("requestClose " + command + " " + (document ?? "null"));
        }

        public virtual void newURLWindow(string name, string url, CATSize size)
        {
            record("newURLWindow " + name + " " + url + " " + size);
        }

        /** What the session manager was asked, in order. */
        public virtual Vector getRequests() { return _requests; }

        private void record(string request)
        {
            System.Console.WriteLine("[CATJDialog] " + request);
            _requests.addElement(request);
        }
    }
}
