/*
 * Drives CATGenericPortalController against a portal built in a RuntimeView session. It checks the
 * toolbar items, labels and icons, what clicks on OPTIONS, Help and LOGOUT send, and how document
 * changes and destruction reach quick apps and portal inits. Portal registers a command
 * description server whose tools and inits belong to the groups ENOVIA and Other, then builds a
 * controller for ENOVIA alone. Printed captures console output to check warnings and errors.
 */
namespace com.quavanex.catjdialog.catjdgworkplace.tests
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using com.quavanex.catjsystem;
    using com.quavanex.catjdialog.catjdgworkplace.ewv;
    using Xunit;

    public class CATPortalToolbarTests
    {
        /// <summary>
        /// Records each onDestroyPortal call as name:portal:groups; the one named Failing throws
        /// after recording, so the test can check that later inits still run and the error is
        /// printed.
        /// </summary>
        private class Listener : CATIPortalLifeCycleListener
        {
            private readonly string _name;
            private readonly List<string> _calls;
            public Listener(string name, List<string> calls) { _name = name; _calls = calls; }
            public void onDestroyPortal(CATSession iSession, CATDialog iPortal, string[] iGroups)
            {
                _calls.Add(_name + ":" + iPortal.getName() + ":" + string.Join(",", iGroups));
                if (_name == "Failing") throw new System.InvalidOperationException("listener failed");
            }
        }

        /// <summary>
        /// NLS entries give the OPTIONS and Help labels and the logout box title and details;
        /// OPEN_COMMENTS has none, and its label is then the bare command name.
        /// </summary>
        private readonly RuntimeView _view = new RuntimeView()
            .Nls("JDialogCommands", "BaseTools.OPTIONS = \"Options\";", "Help = \"Online help\";")
            .Nls("JDialogMessages", "Portal.ConfirmExit.Title = \"Logout\";", "Portal.ConfirmExit.Details = \"Leave the portal?\";");
        private readonly List<string> _calls = new List<string>();
        private readonly CATCommandDescriptionServer _server = new CATCommandDescriptionServer();

        // The portal as the host loads it, with tools and inits of the groups ENOVIA and Other.
        private CATGenericPortalController Portal(string helpUrl = "http://localhost/help")
        {
            // Passing null leaves CATHelpURL without a value, which removes the Help item and
            // prints a warning.
            _view.Env.setValue("CATHelpURL", helpUrl);
            _server.addPortalTool("BaseTools", "ENOVIA", new CATBasePortalTool());
            _server.addPortalTool("OtherTools", "Other", new CATBasePortalTool());
            _server.addPortalTool("Help", "ENOVIA", new CATHelpPortalIcon(new[] { "CATJDialog/index.html" }));
            _server.addPortalInit("First", "ENOVIA", new Listener("Failing", _calls));
            _server.addPortalInit("Second", "ENOVIA", new Listener("Second", _calls));
            _server.addPortalInit("Third", "Other", new Listener("Third", _calls));
            CATServerManager.registerServer(_view.Env, "CATJdgCmdDesc", _server);
            CATGenericPortalController controller = new CATGenericPortalController(new[] { "ENOVIA" });
            // The portal and quick-app frame are set on the controller's fields directly; the two
            // Quick dialogs are the children later checked for the document-changed notification.
            controller._portal = new CATPortal(_view.Session(), "CATJPortal", "ENOVIA_Portal");
            controller._quickapps = new CATFrame(controller._portal, "QuickApps");
            new CATDialog(controller._quickapps, "Quick1");
            new CATDialog(controller._quickapps, "Quick2");
            return controller;
        }

        /// <summary>
        /// Drains an enumeration into a list; a null enumeration gives an empty list.
        /// </summary>
        private static List<object> List(java.util.Enumeration e)
        {
            List<object> list = new List<object>();
            while (e != null && e.hasMoreElements()) list.Add(e.nextElement());
            return list;
        }

        /// <summary>
        /// Captures Console.Out, which java.lang.System.out writes to, and restores it in finally
        /// even when the action throws; printStackTrace writes to Console.Error and is not
        /// captured.
        /// </summary>
        private static string Printed(System.Action action)
        {
            StringWriter output = new StringWriter();
            TextWriter previous = System.Console.Out;
            System.Console.SetOut(output);
            try { action(); }
            finally { System.Console.SetOut(previous); }
            return output.ToString();
        }

        [Fact]
        public void ToolbarListsTheToolsOfTheGroupsThenLogout()
        {
            CATGenericPortalController controller = Portal();
            List<object> items = List(controller.getItems(null, controller._portal));

            // Ten items: the three BaseTools commands first, Help-HELP and LOGOUT last; item ids
            // are tool name, dash, command.
            Assert.Equal(10, items.Count);
            Assert.Equal(new object[] { "BaseTools-CLOSE_CLIPBOARD", "BaseTools-OPEN_CLIPBOARD", "BaseTools-OPTIONS" }, items.GetRange(0, 3));
            Assert.Equal(new object[] { "Help-HELP", "LOGOUT" }, items.GetRange(8, 2));
            Assert.Equal(new[] { "Options", "OPEN_COMMENTS", "Online help", "" },
                new[] { "BaseTools-OPTIONS", "BaseTools-OPEN_COMMENTS", "Help-HELP", "LOGOUT" }.Select(i => controller.getItemLabel(i, controller._portal)));
            Assert.Equal(new[] { "icons/small/I_CMD_LaunchSetting.gif", "icons/small/I_CMD_JDGHelp.gif", "icons/small/I_CMD_JDGLogoff.gif" },
                new[] { "BaseTools-OPTIONS", "Help-HELP", "LOGOUT" }.Select(i => controller.getItemIcon(i, controller._portal)));
        }

        [Fact]
        public void ClicksStackOptionsAndOpenTheHelpPage()
        {
            // The help URL ends in a slash, yet the request has a single slash before English,
            // followed by the page path given to CATHelpPortalIcon and an 800x600 window.
            CATGenericPortalController controller = Portal("http://localhost/help/");
            CATPortal portal = controller._portal;
            // OPTIONS stacks the CATJadOptions command on the portal's top document manager.
            controller.onPortalToolbar(portal, new CATToolbarCommandNotification("BaseTools-OPTIONS"), null);
            controller.onPortalTool(new CATDialog(portal, "Help-HELP"), null, null);

            Assert.Equal(new object[] { "CATJadOptions" }, List(CATPrivate.getTopDocMgr(portal).getStackedCommands().elements()));
            Assert.Equal(new object[] { "newURLWindow HELP http://localhost/help/English/CATJDialog/index.html 800x600" },
                List(CATSessionManager.getSessionManager(portal.getSession()).getRequests().elements()));
        }

        [Fact]
        public void WithoutHelpURLTheHelpToolHasNoItem()
        {
            CATGenericPortalController controller = Portal(null);
            List<object> items = null;
            string printed = Printed(() => items = List(controller.getItems(null, controller._portal)));

            Assert.DoesNotContain("Help-HELP", items);
            Assert.Contains("WARNING: CATHelpURL not set: online help is not available", printed);
            // Clicking the Help tool anyway sends no request to the session manager.
            controller.onPortalTool(new CATDialog(controller._portal, "Help-HELP"), null, null);
            Assert.Equal(0, CATSessionManager.getSessionManager(controller._portal.getSession()).getRequests().size());
        }

        [Fact]
        public void LogoutAsksAndClosesThePortalOnYesOnly()
        {
            CATGenericPortalController controller = Portal();
            CATPortal portal = controller._portal;
            CATSessionManager sessions = CATSessionManager.getSessionManager(portal.getSession());

            controller.onPortalToolbar(portal, new CATToolbarCommandNotification("LOGOUT"), null);
            CATAskBox ask = (CATAskBox)CATPrivate.getTopDocMgr(portal).getTopDialog();
            Assert.Equal(new[] { "Logout", "Leave the portal?" }, new[] { ask.getTitle(), ask.getDetails() });
            // Reply 0 closes the box without any request; reply 1 below asks the session manager
            // to close the portal.
            ask.reply(0);
            Assert.Equal(0, sessions.getRequests().size());

            // onLogoutClicked opens the same box as the LOGOUT toolbar item.
            controller.onLogoutClicked(portal, null, null);
            ((CATAskBox)CATPrivate.getTopDocMgr(portal).getTopDialog()).reply(1);
            Assert.Equal(new object[] { "requestClose CATJPortal ENOVIA_Portal" }, List(sessions.getRequests().elements()));
        }

        [Fact]
        public void DocumentChangeReachesQuickAppsAndDestroyCallsTheGroupsInits()
        {
            CATGenericPortalController controller = Portal();
            controller.onDocumentChanged(controller._portal, null, null);
            // Each quick app has received exactly one notification, its own document-changed
            // notification.
            foreach (CATDialog quick in List(controller._quickapps.getChildren()))
                Assert.Equal(new object[] { quick.getDocumentChangedNotification() }, List(quick.getSentNotifications().elements()));

            string printed = Printed(() => controller.onDestroy(controller._portal, null, null));
            // Only the ENOVIA inits run, in the order added; Third belongs to Other and is not
            // called. Second still runs after Failing throws, and the printed error names the init
            // id First, not the listener name.
            Assert.Equal(new[] { "Failing:CATJPortal:ENOVIA", "Second:CATJPortal:ENOVIA" }, _calls);
            Assert.Contains("Error while calling PortalLifeCycleListener.onDestroyPortal on [First]", printed);
        }
    }
}
