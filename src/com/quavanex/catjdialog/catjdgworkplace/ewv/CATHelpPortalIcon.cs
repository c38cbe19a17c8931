/*
 * Adds a single online-help command to the portal toolbar when a help URL can be built, and opens
 * that URL in a new window on click. The URL joins the CATHelpURL environment value, the language
 * of the session locale and the relative path given at construction. If the path or CATHelpURL is
 * missing, no item is listed and clicks do nothing.
 */
namespace com.quavanex.catjdialog.catjdgworkplace.ewv
{
    using java.util;
    using com.quavanex.catjdialog;
    using com.quavanex.catjsystem;

    public class CATHelpPortalIcon : CATIMenuManager
    {
        private string _relUri;

        /// <summary>
        /// Only the first argument is used, as the relative help path. With no arguments it stays
        /// null and the help item is not listed.
        /// </summary>
        public CATHelpPortalIcon(string [] args)
        {
            if (args != null && args.Length >= 1)
                _relUri = args [0];
        }

        public virtual Enumeration getItems (string iItem,
                                             object iContext)
        {
            // emplacement de l'aide en ligne
            string lTopDocUrl = getHelpURL(((CATDialog) iContext).getSession(), _relUri);
            // No help item is offered when the URL cannot be built.
            if (lTopDocUrl == null) return null;
            Vector lVector = new Vector (1);
            lVector.addElement("HELP");
            return lVector.elements();
        }

        public virtual string getItemIcon (string iItem,
                                           object iContext)
        {
            return "icons/small/I_CMD_JDGHelp.gif";
        }

        public virtual string getItemLabel (string iItem,
                                            object iContext)
        {
            CATCommandDescriptionServer server = (CATCommandDescriptionServer)CATServerManager.getServer(((CATDialog)iContext).getSession().getEnv(),"CATJdgCmdDesc");
            // Returns null when the command-description server is not found.
            if (server == null) return null;
            return server.getHelpLabel(((CATDialog)iContext).getSession());
        }

        public virtual bool isSubMenu (string iItem,
                                       object iContext)
        {
            return false;
        }

        public virtual bool isCheckBox (string iItem,
                                        object iContext)
        {
            return false;
        }

        public virtual bool isChecked (string iItem,
                                       object iContext)
        {
            return false;
        }


        public virtual void onMenu (string iItem,
                                    CATDialog iDialog)
        {
            string url = getHelpURL(iDialog.getSession(), _relUri);
            if (url == null) return;
            // Opens the URL in a new window named HELP at 800 by 600.
            CATSessionManager.getSessionManager(iDialog.getSession()).newURLWindow("HELP", url, new CATSize(800,600));
        }

        private static string getHelpURL(CATSession iSession, string iRelativeUrl)
        {
            if (iRelativeUrl == null) return null;
            string lHelpRoot        = iSession.getEnv().getValue("CATHelpURL", null);
            if (lHelpRoot == null)
            {
                java.lang.System.@out.println("WARNING: CATHelpURL not set: online help is not available");
                return null;
            }

            string lLanguage    = CATCodePageV5Map.getLanguage(iSession.getLocale());

            // Adds a slash only where one is missing: root R/, language L and path /x.htm give
            // R/L/x.htm, and root R with path x.htm gives the same.
            return  lHelpRoot +
                    (!lHelpRoot.EndsWith("/") ? "/" : "") +
                    lLanguage +
                    (!iRelativeUrl.StartsWith("/") ? "/" : "") +
                    iRelativeUrl;
        }
    }
}
