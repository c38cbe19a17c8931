/*
 * Drives the portal toolbar by merging the commands of every portal tool that the
 * command-description server lists for this portal's groups, and relays clicks back to the owning
 * tool. getItems prefixes each tool's commands with the tool ID and a hyphen and appends LOGOUT.
 * The icon, label and click handlers split that composite name at the last hyphen to find the tool
 * and its local command. Logout goes through a confirmation box, and any reply other than 0 asks
 * the session manager to close the portal document. On destroy, every registered portal lifecycle
 * listener is told, and document changes are forwarded to each quick-app child.
 */
namespace com.quavanex.catjdialog.catjdgworkplace.ewv
{
    using System;
    using java.util;
    using com.quavanex.catjsystem;
    using com.quavanex.catjsystem.catjsymonitor;
    using com.quavanex.catjdialog;

    public class CATGenericPortalController : CATMenuModel
    {
        // Trace Support
        private static readonly CATIMonitor _trace = CATDialogUtility.getCATTraceService(java.lang.Class.FromType(typeof(CATGenericPortalController)));

        /// <summary>
        /// Public and set by neither constructor. Every handler that reaches the command server or
        /// stacks the logout box reads it, so it must be assigned before those handlers run.
        /// </summary>
        public CATPortal _portal     = null;
        public CATFrame  _quickapps  = null;
        public CATToolbar _toolbar    = null;
        public CATFrame  _tools      = null;
        /// <summary>
        /// Raw group list, passed unchanged to the lifecycle listeners on destroy.
        /// </summary>
        private string[] _groupsArray= null;       // for INTERNAL USE
        /// <summary>
        /// Maps each group to itself and serves as a set when asking the server for tool and
        /// listener IDs. Duplicate groups collapse, and it stays null when no groups are given.
        /// </summary>
        private Hashtable _groups    = null;

        // For Performance
        public class CommandObject
        {
            private string _command = "";       // command to issue
            public int _posId    = 0;

            public CommandObject(string iCommand, int iPosID)
            {
                _command = iCommand;
                _posId   = iPosID;
            }

            public virtual string getName()  { return _command; }
            public virtual int getPosID()    { return _posId; }
        }

        /** Default WorkBench constructor */
        public CATGenericPortalController()
        {

        }

        /** WorkBench constructor with groups */
        public CATGenericPortalController(string[] iGroups)
        {
            // TRAce
            _trace.traceText("constructor with groups:");
            if(iGroups==null)
                _trace.traceText(" -> null");
            else
            {
                for(int i=0; i<iGroups.Length; i++)
                   _trace.traceText(" -> " + iGroups[i]);
            }
            _groupsArray = iGroups;

            // Hashtable Version
            if(iGroups!=null)
            {
                _groups = new Hashtable();
                for(int i=0; i<iGroups.Length; i++)
                    _groups.put(iGroups[i], iGroups[i]);
            }
        }

        /// <summary>
        /// Inserts the command into the area's list in ascending position order, creating the list
        /// on first use. The scan stops at the first entry with a strictly greater position, so
        /// ties go after existing entries: inserting position 3 into [1,3,5] stops at index 2 and
        /// gives [1,3,3,5], with the new entry third.
        /// </summary>
        private void orderCommand(Hashtable iHash, string iArea, CommandObject iCommand)
        {
            Vector lCommands = (Vector) iHash.get(iArea);
            if(lCommands==null)
            {
                lCommands = new Vector();
                iHash.put(iArea, lCommands);
            }
            int i = 0;
            for( ; i<lCommands.size(); i++)
            {
                CommandObject lObj = (CommandObject)(lCommands.elementAt(i));
                if(iCommand._posId < lObj.getPosID())
                {
                    break;
                }
            }
            lCommands.insertElementAt(iCommand, i);
        }

        public virtual void onDocumentChanged(CATDialog    iDialog,
                                              CATNotification iNotification,
                                              object       iData)
        {
            //
            // Broadcast the onDocumenChanged notification
            //
            if(_quickapps==null) return;
            // Each child is cast to CATDialog and sent its own document-changed notification, so
            // the frame must hold only dialogs.
            Enumeration children = _quickapps.getChildren();
            if(children!=null)
               while(children.hasMoreElements())
               {
                    CATDialog quickApp = (CATDialog)children.nextElement();
                    quickApp.sendNotification(quickApp.getDocumentChangedNotification());
               }
        }

        public virtual void onDestroy (CATDialog iDialog,
                                       CATNotification iNotification,
                                       object iData)
        {
            _trace.traceText("Destroying Portal...");

            // Looks up the command-description server from the portal's session environment; each
            // handler below repeats the same lookup.
            CATCommandDescriptionServer lServer = (CATCommandDescriptionServer)CATServerManager.getServer(_portal.getSession().getEnv(),"CATJdgCmdDesc");

            // Retrieve the list of Portal Inits
            string[] lPortalInitIds = lServer.getPortalInitIDs(_portal.getSession(),_groups);
            // Each listener runs in its own try block. One that throws is logged with its ID and
            // stack trace, and the rest are still notified.
            for(int i = 0; i < lPortalInitIds.Length; i++)
            {
                CATIPortalLifeCycleListener lListener = lServer.getPortalInit(_portal.getSession(),lPortalInitIds[i]);
                _trace.traceText("Call PortalLifeCycleListener.onDestroyPortal ["+lPortalInitIds[i]+"]: "+lListener);
                try
                {
                   lListener.onDestroyPortal(iDialog.getSession(),iDialog,_groupsArray);
                }
                catch(Exception e)
                {
                   java.lang.System.@out.println("Error while calling PortalLifeCycleListener.onDestroyPortal on ["+lPortalInitIds[i]+"]: "+lListener);
                   com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e).printStackTrace();
                }
            }
        }

        public virtual void onLogoutClicked(CATDialog  iDialog,
                                            CATNotification iNotification,
                                            object    iData)
        {
            stackLogoutPanel();
        }

        /// <summary>
        /// Stacks a confirmation box on the portal's top document manager. When stacking returns a
        /// box, it sets the title and details from the JDialogMessages catalog and routes the reply
        /// to onReplyLogout.
        /// </summary>
        private void stackLogoutPanel()
        {
            CATAskBox lAskBox = (CATAskBox)(CATPrivate.getTopDocMgr(_portal).stack(java.lang.Class.FromType(typeof(CATAskBox)),(string)null));
            if (lAskBox != null)
            {
               CATMessageCatalog lMsgCatalog = _portal.getSession().getMessageCatalog();
               lAskBox.setTitle( lMsgCatalog.get("JDialogMessages","Portal.ConfirmExit.Title"));
               lAskBox.setDetails( lMsgCatalog.get("JDialogMessages","Portal.ConfirmExit.Details"));
               lAskBox.setSeverity(0);
               lAskBox.addCallback(lAskBox.getReplyNotification(),this,"onReplyLogout",null);
            }
        }

        public virtual void onReplyLogout(CATDialog          iDialog,
                                          CATNotification    iNotification,
                                          object             iData)
        {
            // A reply of 0 leaves the portal open; any other reply closes it.
            int lReply = ((CATReplyNotification)iNotification).getReply();
            if(lReply == 0) return;
                // Perform an ASYNC requestClose so that the stack doesn't have to be
                // processed before the KO action takes place
            CATSessionManager lSessionManager = CATSessionManager.getSessionManager(iDialog.getSession());
            // Closes by the portal's command name and document as known to CATDocumentManager.
            lSessionManager.requestClose(CATDocumentManager.getCommandName(_portal),CATDocumentManager.getDocument(_portal));
        }

        public virtual void onPortalTool(CATDialog  iDialog,
                                         CATNotification iNotification,
                                         object    iData)
        {
            // Portal Tools
            CATCommandDescriptionServer lServer = (CATCommandDescriptionServer)CATServerManager.getServer(_portal.getSession().getEnv(),"CATJdgCmdDesc");
            // Here the composite tool-command name comes from the clicked dialog's name, not from
            // the notification.
            string lFullName = iDialog.getName();
            // Splitting at the last hyphen lets tool IDs contain hyphens: A-B-OPTIONS gives tool
            // A-B and command OPTIONS. The name must contain a hyphen.
            int    lIndexPos = lFullName.LastIndexOf('-');
            string lKeyPrefix   = lFullName.Substring(0,lIndexPos);
            string lCommandName = lFullName.Substring(lIndexPos+1);
            _trace.traceText("Portal Toolbar Clicked: ["+lCommandName+"] on provider ["+lKeyPrefix+"]");
            // Hands the local command to that tool, with the portal as the dialog.
            lServer.getPortalTool(_portal.getSession(),lKeyPrefix).onMenu(lCommandName,_portal);
        }

        public virtual void onPortalToolbar(CATDialog  iDialog,
                                            CATNotification iNotification,
                                            object    iData)
        {
            CATToolbarCommandNotification lToolNotif = (CATToolbarCommandNotification)iNotification;

            // Portal Tools
            CATCommandDescriptionServer lServer = (CATCommandDescriptionServer)CATServerManager.getServer(_portal.getSession().getEnv(),"CATJdgCmdDesc");
            string lFullName = lToolNotif.getCommand();

            // LOGOUT is checked before splitting because getItems adds it without a tool prefix or
            // hyphen.
            if(lFullName.Equals("LOGOUT"))
            {
                stackLogoutPanel();
                return;
            }

            int    lIndexPos = lFullName.LastIndexOf('-');
            string lKeyPrefix   = lFullName.Substring(0,lIndexPos);
            string lCommandName = lFullName.Substring(lIndexPos+1);
            _trace.traceText("Portal Toolbar Clicked: ["+lCommandName+"] on provider ["+lKeyPrefix+"]");
            lServer.getPortalTool(_portal.getSession(),lKeyPrefix).onMenu(lCommandName,_portal);
        }

        /** command list. This getter is overloaded */
        public virtual Enumeration getItems (string iItem,
                                             object iContext)
        {
            CATCommandDescriptionServer lServer = (CATCommandDescriptionServer)CATServerManager.getServer(_portal.getSession().getEnv(),"CATJdgCmdDesc");
            Vector lToolVect = new Vector();
            // Tools are queried in the order the server returns their IDs; a tool that returns
            // null items contributes nothing.
            string[] lIds = lServer.getPortalToolIDs(_portal.getSession(),_groups);
            for (int i=0;i<lIds.Length;i++)
            {
                // Each tool is asked with a null item and the portal as context, and its IDs are
                // prefixed: a tool X listing OPTIONS yields X-OPTIONS.
                Enumeration lToolList = lServer.getPortalTool(_portal.getSession(),lIds[i]).getItems(null,_portal);
                if(lToolList != null)
                    while(lToolList.hasMoreElements())
                        lToolVect.addElement(lIds[i]+"-"+(string)lToolList.nextElement());
            }
            // LOGOUT is always last and carries no prefix, so getItemIcon, getItemLabel and
            // onPortalToolbar test for it before splitting.
            lToolVect.addElement("LOGOUT");

            return lToolVect.elements();
        }

        /** per command icon */
        public virtual string getItemIcon (string iItem,
                                           object iContext)
        {
            if(iItem.Equals("LOGOUT"))
                return "icons/small/I_CMD_JDGLogoff.gif";

            CATCommandDescriptionServer lServer = (CATCommandDescriptionServer)CATServerManager.getServer(_portal.getSession().getEnv(),"CATJdgCmdDesc");
            // Same split as onPortalTool; the tool then resolves the icon for its local command.
            int    lIndexPos = iItem.LastIndexOf('-');
            string lKeyPrefix   = iItem.Substring(0,lIndexPos);
            string lCommandName = iItem.Substring(lIndexPos+1);
            return lServer.getPortalTool(_portal.getSession(),lKeyPrefix).getItemIcon(lCommandName,_portal);
        }

        /** per command label */
        public virtual string getItemLabel (string iItem,
                                            object iContext)
        {
            // LOGOUT shows no text, only its fixed icon.
            if(iItem.Equals("LOGOUT"))
                return "";

            CATCommandDescriptionServer lServer = (CATCommandDescriptionServer)CATServerManager.getServer(_portal.getSession().getEnv(),"CATJdgCmdDesc");
            int    lIndexPos = iItem.LastIndexOf('-');
            string lKeyPrefix   = iItem.Substring(0,lIndexPos);
            string lCommandName = iItem.Substring(lIndexPos+1);
            return lServer.getPortalTool(_portal.getSession(),lKeyPrefix).getItemLabel(lCommandName,_portal);
        }

        /** Open menu/submenu or link unavailable */
        public virtual bool isSubMenu (string iItem,
                                       object iContext)
        {
            return false;
        }

        /** @undocumented */
        public virtual bool isCheckBox (string iItem,
                                        object iContext)
        {
            return false;
        }

        /** Cascade Check Box : should object refresh check box
          * per iteration ?
          * return false default
          * @undocumented
          */
        public virtual bool isChecked (string iItem,
                                       object iContext)
        {
            return false;
        }

        /** Launch a Command (does not exist yet) */
        private CATDialog instanciateIn(string iCommand, CATDialog iParent)
        {
            if (iCommand == null ) iCommand = "";

            java.io.File lFileDlg = CATUtilities.searchFile(iParent.getSession().getEnv().getValue("CATInstallPath", null),
                                "resources/dialog/"+iCommand+".XMLDlg");
            if (lFileDlg == null ) return null;

            try
            {
                // Takes the file name from the canonical path and strips the .XMLDlg extension, so
                // the instanciated name follows the file as found on disk. On IOException the
                // given name is kept.
                iCommand = new java.io.File(lFileDlg.getCanonicalPath()).getName() ;
                iCommand = iCommand.Substring(0,
                                              iCommand.Length-".XMLDlg".Length );
            }
            catch (java.io.IOException e)
            {
                e.printStackTrace();
            }

            try
            {
                string lName = CATPrivate.getFreeChildrenName (iParent,iCommand);
                return iParent.instanciate (iCommand,lName);
            }
            catch (CATLicensingError)
            {
                return null;
            }
        }
    }
}
