/*
 * Supplies a fixed set of portal toolbar commands from a static table through the menu-manager
 * calls. getItems lists the IDs in table order, getItemIcon and getItemLabel resolve each ID to
 * its icon path and catalog label, and onMenu runs a clicked command. Only the OPTIONS entry
 * triggers an action; every other ID is listed and drawn but does nothing on click. No item is a
 * submenu or a checkbox.
 */
namespace com.quavanex.catjdialog.catjdgworkplace.ewv
{
    using java.util;
    using com.quavanex.catjdialog;

    public class CATBasePortalTool : CATIMenuManager
    {
        /// <summary>
        /// Must match the OPTIONS row of MENU_ARRAY, because onMenu compares clicked IDs against
        /// this value.
        /// </summary>
        private static string OPTIONS_ID = "OPTIONS";

        //                   0 : ID, 1 : Auth level, 2 : icon
        private static string[][] MENU_ARRAY =
        {
            new string[] {"CLOSE_CLIPBOARD"        ,"2","icons/small/closePinboard.gif"},
            new string[] {"OPEN_CLIPBOARD"         ,"2","icons/small/pinboardClipboardRequire.gif"},
            new string[] {"OPTIONS"                ,"2","icons/small/I_CMD_LaunchSetting.gif"},
            new string[] {"OPEN_NOTIFICATIONS"     ,"2","icons/small/I_CMD_JDGOpenNotification.gif"},
            new string[] {"OPEN_COMMENTS"          ,"2","icons/small/I_CMD_JDGOpenComment.gif"},
            new string[] {"OPEN_INFOCENTER"        ,"2","icons/small/I_CMD_JDGOpenInfocenter.gif"},
            new string[] {"OPEN_ADDRESSBOOK"       ,"2","icons/small/I_CMD_JDGOpenAddressbook.gif"},
            new string[] {"OPEN_SUBSCRIPTIONS"     ,"2","icons/small/I_CMD_JDGOpenSubscription.gif"}
        };

        /**
         * List of all tool IDs.
         */
        public virtual Enumeration getItems (string iItem,
                                             object iContext)
        {
            // Builds the list from column 0 of each row, so the toolbar order follows the table
            // order.
            Vector lRet = new Vector();
            for (int i = 0; i < MENU_ARRAY.Length; i++) lRet.addElement(MENU_ARRAY[i][0]);
            return lRet.elements();
        }

        public virtual string getItemIcon(string iItem, object iContext)
        {
            // An unknown ID resolves to index 0, so it gets the CLOSE_CLIPBOARD icon rather than
            // failing.
            int lIndex = this.getItemIndex(iItem);
            return MENU_ARRAY[lIndex][2];
        }

        /** Returns the label to be displayed as a tool bar command label. */
        public virtual string getItemLabel (string iItem,
                                            object iContext)
        {
            // iContext must be a CATDialog. The key is "BaseTools." plus the ID, for example
            // BaseTools.OPTIONS in the JDialogCommands catalog; a missing entry falls back to the
            // raw ID.
            string lMessage = ((CATDialog) iContext).getSession().getMessageCatalog().get("JDialogCommands",
                                                                                          "BaseTools."+iItem);
            if (lMessage != null) return lMessage;
            else return iItem;
        }

        /** Internal : returns the index of an item */
        private int getItemIndex (string iID)
        {
            for(int lArrayIndex=0; lArrayIndex < MENU_ARRAY.Length; lArrayIndex++)
                if (MENU_ARRAY[lArrayIndex][0].Equals(iID)) return lArrayIndex;
            // Falls back to the first row instead of signalling a miss.
            return 0;
        }

        /**
         * Open menu/submenu unavailable
         */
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

        /**
         * The user click on a command. launch the command for a for request
         * (open : OPEN_xx / close : CLOSE_xxx)
         */
        public virtual void onMenu (string iItem,
                                    CATDialog iDialog)
        {
            // OPTIONS
            if (iItem.Equals(OPTIONS_ID))
            {
                // Opens the CATJadOptions dialog on the top document manager of the clicked
                // dialog.
                CATPrivate.getTopDocMgr(iDialog).stack("CATJadOptions", (string)null);
            }
        }
    }
}
