// The example: does in a few lines the part of the hosts that are not here, the admin tool that calls
// the workplace generator and the CATJDialog portal that loads the portal toolbar plug-ins.
namespace com.quavanex.catjdialog.catjdgworkplace.example
{
    using java.util;
    using com.quavanex.catjsystem;
    using com.quavanex.catjsystem.catjsyenv;
    using com.quavanex.catjdialog;
    using com.quavanex.catjdialog.catjdgworkplace;
    using com.quavanex.catjdialog.catjdgworkplace.ewv;

    public class Program
    {
        public static void Main(string[] args)
        {
            // The output folder is the first argument, or "output" under the working directory,
            // made absolute before anything is written to it.
            string output = System.IO.Path.GetFullPath(args.Length > 0 ? args[0] : "output");
            CATEnvironment env = new CATEnvironment();
            CATSession session = new CATSession(env, "English");

            // 1. The workplace repository and its settings
            CATWorkplaceServices swp = new CATWorkplaceServices();
            swp.initConfig(session, "CATJDialog", 0);
            // "ENOVIA" names this application server, and the same name is the group for the
            // portal tools and controller below.
            CATConfigEAppServer eac = new CATConfigEAppServer(session, "ENOVIA");
            eac.Server = "localhost";
            eac.Port = 8080;
            swp.updateAppConfig(eac, output);
            // The WPS server settings go to a separate CATWorkplaceWPS object, which is handed the
            // repository again when the WPS workplaces are generated.
            CATWorkplaceWPS wps = new CATWorkplaceWPS(session);
            CATConfigWPSServer wpsc = new CATConfigWPSServer();
            wpsc.Server = "localhost:9081";
            wpsc.UsrAdmin = "wpsadmin";
            wpsc.PwdAdmin = "wpsadmin";
            wps.setWPSConfig(wpsc);
            swp.Dump();
            CATWorkplaceProfile[] wpprof = swp.getWorkplaceProfile();
            // getWorkplaceProfile may give null, so the loop tests for it before reading Length.
            for (int i = 0; wpprof != null && i < wpprof.Length; i++)
            {
                POUT("Workplace " + wpprof[i].getId(0) + ": " + wpprof[i].getName(0));
                // A page whose getAppList gives null prints an empty list, because null is
                // replaced by an empty array before the join.
                foreach (CATPageProfile page in wpprof[i].getPages())
                    POUT("  Page " + page.getName() + ": " + string.Join(", ", page.getAppList() ?? new string[0]));
            }
            // Concatenating with "" turns the results into a string whatever their type, and a
            // null result prints as an empty line.
            POUT("" + swp.getResults());
            swp.flushOutput();

            // 2. CATIA V5 workbenches and the WPS portal deployment
            new CATWorkplaceV5().generateV5Workplaces(swp);
            // The V5 and WPS generators both take the same repository configured in part 1.
            wps.generateWPSWorkplaces(swp, 0);
            POUT("" + swp.getResults());

            // 3. The portal toolbar, as the CATJDialog portal loads it
            if (env.getValue("CATHelpURL", null) == null)
                env.setValue("CATHelpURL", "http://localhost/help");
            // The portal tools and the init listener are added to a command-description server,
            // which is then registered in the environment under "CATJdgCmdDesc".
            CATCommandDescriptionServer cmdDesc = new CATCommandDescriptionServer();
            cmdDesc.addPortalTool("BaseTools", "ENOVIA", new CATBasePortalTool());
            cmdDesc.addPortalTool("Help", "ENOVIA", new CATHelpPortalIcon(new string[] { "CATJDialog/index.html" }));
            cmdDesc.addPortalInit("ExampleInit", "ENOVIA", new ExampleListener());
            CATServerManager.registerServer(env, "CATJdgCmdDesc", cmdDesc);
            CATPortal portal = new CATPortal(session, "CATJPortal", "ENOVIA_Portal");
            // The controller is built for the "ENOVIA" group, and its portal and quick-apps frame
            // fields are set directly; the two dialogs created next take that frame as their
            // parent.
            CATGenericPortalController controller = new CATGenericPortalController(new string[] { "ENOVIA" });
            controller._portal = portal;
            controller._quickapps = new CATFrame(portal, "QuickApps");
            new CATDialog(controller._quickapps, "QuickSearch");
            new CATDialog(controller._quickapps, "QuickDocuments");

            POUT("Portal toolbar:");
            // The items come back as an Enumeration of strings, so each element is cast before its
            // label and icon are looked up.
            Enumeration items = controller.getItems(null, portal);
            while (items.hasMoreElements())
            {
                string item = (string)items.nextElement();
                POUT("  " + item + " \"" + controller.getItemLabel(item, portal) + "\" " + controller.getItemIcon(item, portal));
            }
            POUT("Click BaseTools-OPTIONS:");
            controller.onPortalToolbar(portal, new CATToolbarCommandNotification("BaseTools-OPTIONS"), null);
            POUT("Click Help-HELP:");
            // The Help tool is clicked by passing a dialog named after the item, child of the
            // portal, to onPortalTool instead of sending a toolbar notification.
            controller.onPortalTool(new CATDialog(portal, "Help-HELP"), null, null);
            POUT("Click LOGOUT, answer yes:");
            // LOGOUT leaves an ask box as the top dialog of the portal's document manager; the
            // next line replies 1 to it, the yes answer.
            controller.onPortalToolbar(portal, new CATToolbarCommandNotification("LOGOUT"), null);
            ((CATAskBox)CATPrivate.getTopDocMgr(portal).getTopDialog()).reply(1);
            POUT("Document changed:");
            controller.onDocumentChanged(portal, null, null);
            POUT("Portal destroyed:");
            controller.onDestroy(portal, null, null);
        }

        private static void POUT(string str)
        {
            // "out" is a C# keyword, so the field is written @out.
            java.lang.System.@out.println(str);
        }

        /// <summary>
        /// The listener only defines onDestroyPortal, which prints the portal name and its groups.
        /// </summary>
        private class ExampleListener : CATIPortalLifeCycleListener
        {
            public void onDestroyPortal(CATSession iSession, CATDialog iPortal, string[] iGroups)
            {
                // A null iGroups would make string.Join throw ArgumentNullException.
                POUT("  onDestroyPortal " + iPortal.getName() + " for " + string.Join(", ", iGroups));
            }
        }
    }
}
