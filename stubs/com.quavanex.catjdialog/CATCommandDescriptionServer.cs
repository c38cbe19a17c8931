// Stand-in for the CATJDialog host: com.quavanex.catjdialog.CATCommandDescriptionServer ("CATJdgCmdDesc"),
// the portal tools and portal inits that the host registered, each with an id and a group.
namespace com.quavanex.catjdialog
{
    using System.Collections.Generic;
    using java.util;
    using com.quavanex.catjsystem;

    public class CATCommandDescriptionServer
    {
        private readonly List<object[]> _tools = new List<object[]>();
        private readonly List<object[]> _inits = new List<object[]>();

        public virtual void addPortalTool(string id, string group, CATIMenuManager tool)
        {
            _tools.Add(new object[] { id, group, tool });
        }

        public virtual void addPortalInit(string id, string group, CATIPortalLifeCycleListener init)
        {
            _inits.Add(new object[] { id, group, init });
        }

        public virtual string[] getPortalToolIDs(CATSession session, Hashtable groups) { return getIDs(_tools, groups); }

        public virtual string[] getPortalInitIDs(CATSession session, Hashtable groups) { return getIDs(_inits, groups); }

        public virtual CATIMenuManager getPortalTool(CATSession session, string id) { return (CATIMenuManager)find(_tools, id); }

        public virtual CATIPortalLifeCycleListener getPortalInit(CATSession session, string id) { return (CATIPortalLifeCycleListener)find(_inits, id); }

        public virtual string getHelpLabel(CATSession session)
        {
            return session.getMessageCatalog().get("JDialogCommands", "Help");
        }

        /** The ids whose group is in groups (all when groups is null), in registration order. */
        private static string[] getIDs(List<object[]> entries, Hashtable groups)
        {
            List<string> ids = new List<string>();
            foreach (object[] entry in entries)
                if (groups == null || groups.containsKey(entry[1]))
                    ids.Add((string)entry[0]);
            return ids.ToArray();
        }

        private static object find(List<object[]> entries, string id)
        {
            foreach (object[] entry in entries)
                if ((string)entry[0] == id) return entry[2];
            return null;
        }
    }
}
