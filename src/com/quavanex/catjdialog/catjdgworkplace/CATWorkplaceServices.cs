/*
 * Builds an in-memory catalogue of applications and workplaces by scanning XML resource files
 * under an install path, and serves lookups, layout sizing and configuration updates from it.
 * initConfig is the entry point: it stores the session, takes server settings, then fills the
 * application dictionary (cmdDICO) before the workplace profiles (WP_Profiles), so every other
 * query depends on it having run. Applications are found by id through getAppFromId, which
 * getAppList, getAppInstances, getSize and adaptPortletWidth all use to resolve page references.
 * Diagnostics are not thrown but appended as text lines to a shared buffer through POUT, PERR and
 * PWAR, which callers read with getResults and clear with flushOutput.
 */
namespace com.quavanex.catjdialog.catjdgworkplace;
using System;
using ObjectImpl = com.ms.vjsharp.lang.ObjectImpl;
using Integer = java.lang.Integer;
using StringBuffer = java.lang.StringBuffer;
using File = java.io.File;
using Enumeration = java.util.Enumeration;
using Vector = java.util.Vector;
using CATMessageCatalog = com.quavanex.catjsystem.CATMessageCatalog;
using CATSetting = com.quavanex.catjsystem.CATSetting;
using CATTrace = com.quavanex.catjsystem.CATTrace;
using CATUtilities = com.quavanex.catjsystem.CATUtilities;
using CATXMLNode = com.quavanex.catjsystem.CATXMLNode;
using CATSortServices = com.quavanex.catjsystem.CATSortServices;
using CATIComparator = com.quavanex.catjsystem.CATIComparator;
using CATSystemException = com.quavanex.catjsystem.CATSystemException;
using CATSession = com.quavanex.catjsystem.CATSession;
using CATEnvironment = com.quavanex.catjsystem.catjsyenv.CATEnvironment;
using CATXmlDefaultNode = com.quavanex.catjsystem.catjsyxmlapp.CATXmlDefaultNode;
using CATSize = com.quavanex.catjdialog.CATSize;
using CATIDialogSizer = com.quavanex.catjdialog.CATIDialogSizer;
/// <summary>
/// Also acts as a CATIDialogSizer, so a dialog layout can ask it for the iframe size of an
/// application instance through getSize.
/// </summary>
public class CATWorkplaceServices: CATIDialogSizer
{
    /// <summary>
    /// Sets the capacity limits and default paths; nothing is loaded until initConfig is called
    /// with a session.
    /// </summary>
    public CATWorkplaceServices()
    {
        this.curSession = null;
        this.WP_Profiles = null;
        // Upper bound on workplace layout files kept by buildWorkplaces; any file beyond it is
        // dropped with an error.
        this.nbMaxWkps = 200;
        this.cmdDICO = null;
        // Upper bound on application files kept by readDictionnary, and the size of its scratch
        // array.
        this.nbMaxCmds = 300;
        // Upper bound on application references, duplicates included, that getAppList collects
        // across all pages before it gives up and returns null.
        this.nbMaxInstCmds = 600;
        this.appServerConf = null;
        this.servletName = null;
        this.msgResults = null;
        this.settings = null;
        this.rootWS = null;
        this.rootURL = null;
        // Default output folder, replaced by the OutputResult setting when initConfig reads
        // settings or by updateAppConfig.
        this.TempRepPath = "C:\\tmp";
        this.suffixeApp = ".XMLeApp";
        this.suffixeWkp = ".XMLWkp";
        this.suffixeWkpLayout = ".XMLWkpLayout";
        this.currentAWP = null;
        // Class name handed out as-is by getGenerativePortletClass.
        this.genPortletClass = ("com.quavanex.catjdialogwps.catjportletres.CATGenerativePortlet");
    }
    private CATSession curSession;
    private CATWorkplaceProfile[] WP_Profiles;
    private int nbMaxWkps;
    private CATAppProfile[] cmdDICO;
    private int nbMaxCmds;
    private int nbMaxInstCmds;
    private CATConfigEAppServer appServerConf;
    private System.String servletName;
    /// <summary>
    /// Log buffer shared by POUT, PERR and PWAR; stays null until the first message and is reset to
    /// null by initConfig and flushOutput.
    /// </summary>
    private StringBuffer msgResults;
    private static CATTrace _trace = new CATTrace("CATJDgWorkplace");
    /// <summary>
    /// Created on demand by initConfig or updateAppConfig and then reused, so both read and write
    /// the same settings object.
    /// </summary>
    private CATSetting settings;
    private static System.String SettingsName = "CATJDgWorkplace";
    public System.String rootWS;
    public System.String rootURL;
    public System.String TempRepPath;
    public System.String suffixeApp;
    public System.String suffixeWkp;
    public System.String suffixeWkpLayout;
    public System.String currentAWP;
    public System.String genPortletClass;
    /// <summary>
    /// Must run before any lookup: it needs a non-null session, since getEnv is called on it at
    /// once. The order matters: appServerConf is created before readDictionnary so each loaded
    /// application takes its server, port and URL root, and rootWS is read before both scans
    /// because they search under it. A non-zero iadmin skips the settings, leaving the
    /// CATConfigEAppServer values and TempRepPath unchanged.
    /// </summary>
    public virtual void  initConfig(CATSession ses, System.String iServlet, int iadmin)
    {
        this.curSession = ses;
        this.servletName = iServlet;
        CATEnvironment env = this.curSession.getEnv();
        // Discards messages from any earlier run so getResults reports only this initialisation.
        if (this.msgResults != null)
            this.msgResults = null;
        this.appServerConf = new CATConfigEAppServer(ses, iServlet);
        if (iadmin == 0)
        {
            // Each setting falls back to the current value when absent; if CATSystemException is
            // raised, the values read before it are kept and the rest stay at their defaults.
            try
            {
                if (this.settings == null)
                    this.settings = new CATSetting(env, true);
                this.appServerConf.Server = this.settings.getString(SettingsName, "AppHostName", this.appServerConf.Server);
                this.appServerConf.Port = this.settings.getInt(SettingsName, "AppPort", this.appServerConf.Port);
                this.appServerConf.URLRoot = this.settings.getString(SettingsName, "AppURLRoot", this.appServerConf.URLRoot);
                this.TempRepPath = this.settings.getString(SettingsName, "OutputResult", this.TempRepPath);
            }
            catch (CATSystemException e)
            {
                e.printStackTrace();
            }
        }
        // Install root under which both resource scans look; the scans are rooted at this value
        // even when it is null.
        this.rootWS = env.getValue("CATInstallPath", null);
        System.String lng = this.getCurrentLanguage();
        // The message catalogue in the session locale supplies titles, help texts and page names
        // for both scans.
        CATMessageCatalog msgc = new CATMessageCatalog(env, lng);
        this.readDictionnary(msgc);
        this.buildWorkplaces(msgc);
    }
    virtual public CATWorkplaceProfile[] getWorkplaceProfile()
    {
        return this.WP_Profiles;
    }
    /// <summary>
    /// Finds a workplace by comparing its getId(0) with wpId by ordinal comparison, so the match is
    /// case-sensitive; returns the first match, or null when none matches or no workplaces are
    /// loaded.
    /// </summary>
    virtual public CATWorkplaceProfile getWorkplaceProfile(System.String wpId)
    {
        CATWorkplaceProfile[] wpp = this.getWorkplaceProfile();
        if (wpp == null)
            return null;
        System.Int32 nb = wpp.Length;
        System.Int32 index = -1;
        for (System.Int32 Nw = 0; Nw < nb; Nw++)
            if (System.String.CompareOrdinal(wpp[Nw].getId(0), wpId) == 0)
            {
                index = Nw;
                break;
            }
        if (index == - 1)
            return null;
        return this.WP_Profiles[index];
    }
    /// <summary>
    /// Returns the whole application dictionary, or null when no application file was loaded.
    /// </summary>
    virtual public CATAppProfile[] geteApps()
    {
        return this.cmdDICO;
    }
    virtual public System.String getCurrentWorkplace()
    {
        return this.currentAWP;
    }
    /// <summary>
    /// Loads one CATAppProfile per XMLeApp file under resources/eapplications, walking the file
    /// list from last to first. A file is kept only if it parses and its first element has at least
    /// one child; otherwise its slot is reused by the next file. Kept entries are copied into an
    /// array of the exact count; when none are kept, cmdDICO is left as it was.
    /// </summary>
    private void  readDictionnary(CATMessageCatalog msgc)
    {
        System.String relpath = File.separator + "resources" + File.separator + "eapplications";
        System.String suffixe = "XMLeApp";
        File[] files = CATUtilities.searchFiles(this.rootWS, relpath, suffixe);
        if (files == null)
        {
            this.PWAR("No available eapplication in the runtimeview");
            return ;
        }
        CATAppProfile[] l_cmdDICO = new CATAppProfile[this.nbMaxCmds];
        System.Int32 nbFICS = 0;
        System.Int32 sz = files.Length;
        File file = null;
        for (System.Int32 fic = 0; fic < sz; fic++)
        {
            // Reverse traversal: with three files A, B, C the order of reading is C, B, A.
            file = files[sz - fic - 1];
            CATXMLNode node = CATXMLNode.createNode(file);
            System.String tag = null;
            l_cmdDICO[nbFICS] = new CATAppProfile();
            System.String sFname = file.getName();
            // The id is the file name up to its first dot, made id-safe; for "My App.XMLeApp" the
            // id is "My_App" while NLS lookups below still use "My App".
            System.Int32 pos = sFname.IndexOf('.');
            if (pos != - 1)
                sFname = sFname.Substring(0, pos);
            System.String id = this.formatForId(sFname);
            l_cmdDICO[nbFICS].Id = id;
            if (node != null)
            {
                CATXMLNode firstChild = node.getFirstChild();
                // Each child of the root's first element is a property tag; tags outside this list
                // are ignored, and a repeated tag keeps its last value.
                Enumeration en = ((CATXmlDefaultNode) firstChild).getChildren();
                System.Int32 first = 0;
                for (; en.hasMoreElements(); )
                {
                    CATXMLNode item =  ((CATXMLNode) en.nextElement());
                    {
                        tag = ((CATXmlDefaultNode) item).getTag();
                        System.String theValue = ((CATXmlDefaultNode) item).getContent();
                        System.Int32 comparedTo = System.String.CompareOrdinal(tag, "document");
                        if (comparedTo == 0)
                            l_cmdDICO[nbFICS].Document = theValue;
                        else
                        {
                            comparedTo = System.String.CompareOrdinal(tag, "server");
                            if (comparedTo == 0)
                                l_cmdDICO[nbFICS].Server = theValue;
                            else
                            {
                                comparedTo = System.String.CompareOrdinal(tag, "port");
                                if (comparedTo == 0)
                                    l_cmdDICO[nbFICS].Port = theValue;
                                else
                                {
                                    comparedTo = System.String.CompareOrdinal(tag, "urlroot");
                                    if (comparedTo == 0)
                                        l_cmdDICO[nbFICS].URLRoot = theValue;
                                    else
                                    {
                                        comparedTo = System.String.CompareOrdinal(tag, "command");
                                        if (comparedTo == 0)
                                            l_cmdDICO[nbFICS].Command = theValue;
                                        else
                                        {
                                            comparedTo = System.String.CompareOrdinal(tag, "module");
                                            if (comparedTo == 0)
                                                l_cmdDICO[nbFICS].Module = theValue;
                                            else
                                            {
                                                comparedTo = System.String.CompareOrdinal(tag, "icon_n");
                                                if (comparedTo == 0)
                                                    l_cmdDICO[nbFICS].IconN = theValue;
                                                else
                                                {
                                                    comparedTo = System.String.CompareOrdinal(tag, "native");
                                                    if (comparedTo == 0)
                                                        l_cmdDICO[nbFICS].Native = theValue;
                                                    else
                                                    {
                                                        comparedTo = System.String.CompareOrdinal(tag, "iframe_width");
                                                        if (comparedTo == 0)
                                                            l_cmdDICO[nbFICS].IframeWidth = theValue;
                                                        else
                                                        {
                                                            comparedTo = System.String.CompareOrdinal(tag, "iframe_height");
                                                            if (comparedTo == 0)
                                                                l_cmdDICO[nbFICS].IframeHeight = theValue;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Marks that the file had at least one property, which is the condition
                        // for counting it below.
                        if (first == 0)
                            first = 1;
                    }
                }
                // Server, port and URL root from the file are replaced by the shared server
                // configuration; port 0 becomes an empty string, for example 8080 becomes "8080".
                if (this.appServerConf != null)
                {
                    l_cmdDICO[nbFICS].Server = this.appServerConf.Server;
                    if (this.appServerConf.Port == 0)
                        l_cmdDICO[nbFICS].Port = "";
                    else
                        l_cmdDICO[nbFICS].Port = System.Convert.ToString(this.appServerConf.Port);
                    l_cmdDICO[nbFICS].URLRoot = this.appServerConf.URLRoot;
                }
                id = sFname;
                System.String nls = this.getNLS(msgc, id, "Title");
                if (nls != null)
                    l_cmdDICO[nbFICS].Title = nls;
                else
                {
                    // Without a Title entry the id plus "_no_NLS" is used, for example
                    // "My_App_no_NLS", and a warning is logged.
                    l_cmdDICO[nbFICS].Title = (l_cmdDICO[nbFICS].Id + "_no_NLS");
                    this.PWAR("No NLS name for eapplication:" + l_cmdDICO[nbFICS].Id + ", this name will be replaced by: " + l_cmdDICO[nbFICS].Title);
                }
                nls = this.getNLS(msgc, id, "ShortHelp");
                if (nls != null)
                    l_cmdDICO[nbFICS].ShortHelp = nls;
                nls = this.getNLS(msgc, id, "LongHelp");
                if (nls != null)
                    l_cmdDICO[nbFICS].LongHelp = nls;
                if (first == 1)
                    nbFICS++;
                // Stops only when the array is full and files remain, so exactly 300 files load
                // without error while a 301st triggers it.
                if (nbFICS == this.nbMaxCmds && fic + 1 < sz)
                {
                    this.PERR("Too many eapplications (max=" + System.Convert.ToString(this.nbMaxCmds) + ")");
                    break;
                }
            }
        }
        if (nbFICS != 0)
        {
            this.cmdDICO = new CATAppProfile[nbFICS];
            for (System.Int32 I = 0; I < nbFICS; I++)
                this.cmdDICO[I] = l_cmdDICO[I];
        }
    }
    /// <summary>
    /// Loads one CATWorkplaceProfile per XMLWkpLayout file under resources/workplaces. The files
    /// are sorted with CATJComparator and read from the end of that order. A file without a
    /// Pagegroup element is reported as a bad format and skipped; each other file gives a profile
    /// with its pages, title, help text and the application instances placed on each page. When no
    /// profile is built, WP_Profiles is left unchanged.
    /// </summary>
    private void  buildWorkplaces(CATMessageCatalog msgc)
    {
        System.String relpath = File.separator + "resources" + File.separator + "workplaces";
        System.String suffixe = "XMLWkpLayout";
        File[] files = CATUtilities.searchFiles(this.rootWS, relpath, suffixe);
        if (files == null)
        {
            this.PWAR("No available workplace in the runtimeview");
            return ;
        }
        CATWorkplaceProfile[] l_WprofProp = new CATWorkplaceProfile[this.nbMaxWkps];
        System.Int32 nbFICS = 0;
        System.Int32 sz = files.Length;
        CATSortServices.sort(files, new CATJComparator(), false);
        File file = null;
        for (System.Int32 fic = 0; fic < sz; fic++)
        {
            file = files[sz - fic - 1];
            // Checked before the file is read, so at most nbMaxWkps profiles are built and the
            // rest are dropped with one error.
            if (nbFICS == this.nbMaxWkps)
            {
                this.PERR("Too many workplaces");
                break;
            }
            System.String sFname = file.getName();
            System.Int32 pos = sFname.IndexOf('.');
            if (pos != - 1)
                sFname = sFname.Substring(0, pos);
            CATXMLNode node = CATXMLNode.createNode(file);
            System.String tag = null;
            if (node != null)
            {
                CATXMLNode subnode = null;
                // Pageinst children of Pagegroup declare the pages; the Page elements read further
                // down fill them, and they can refer only to pages declared here.
                subnode = this.getFirstChildWithTag(node, "Pagegroup");
                if (subnode != null)
                {
                    l_WprofProp[nbFICS] = new CATWorkplaceProfile();
                    Enumeration pages = ((CATXmlDefaultNode) subnode).getChildren();
                    while (pages.hasMoreElements())
                    {
                        CATXMLNode instance =  ((CATXMLNode) pages.nextElement());
                        {
                            tag = ((CATXmlDefaultNode) instance).getTag();
                            System.Int32 comparedTo = System.String.CompareOrdinal(tag, "Pageinst");
                            if (comparedTo == 0)
                            {
                                System.String Name = null;
                                System.String nls2 = null;
                                Name =  instance.getAttr("Name", null);
                                // Page labels use the key "Page." plus the page name in the
                                // catalogue entry named after the file; an empty or missing label
                                // becomes the name plus "_no_NLS".
                                nls2 = this.getNLS(msgc, sFname, "Page." + Name);
                                if (nls2 == null || nls2.Length == 0)
                                {
                                    nls2 = (Name + "_no_NLS");
                                    this.PWAR("No NLS name for page:" + Name + ", this name will be replace by: " + nls2);
                                }
                                l_WprofProp[nbFICS].createNewPage(Name, nls2);
                            }
                        }
                    }
                    // Title is looked up first, then the older Workplace key with a warning; the
                    // profile name and id are set only when one of them exists, and the id is the
                    // file name up to its first dot.
                    System.String Title = this.getNLS(msgc, sFname, "Title");
                    if (Title == null)
                    {
                        Title = this.getNLS(msgc, sFname, "Workplace");
                        if (Title != null)
                            this.PWAR("Deprecated argument in NLS file: use 'Title' attribute instead of 'Workplace' for workplace: " + sFname);
                    }
                    if (Title != null)
                    {
                        l_WprofProp[nbFICS].setName(Title);
                        Title = this.formatForId(Title);
                        l_WprofProp[nbFICS].setId(sFname);
                    }
                    System.String LongHelp = this.getNLS(msgc, sFname, "LongHelp");
                    if (LongHelp != null)
                        l_WprofProp[nbFICS].setLongHelp(LongHelp);
                    //
                    // add the contents of pages
                    //
                    Enumeration pageconts = this.getChildrenWithTag(node, "Page");
                    if (pageconts != null)
                    {
                        for (; pageconts.hasMoreElements(); )
                        {
                            CATXMLNode pagecont =  ((CATXMLNode) pageconts.nextElement());
                            System.String Name = pagecont.getAttr("Name", null);
                            System.String Type = pagecont.getAttr("Type", null);
                            System.String Editor = pagecont.getAttr("Editor", null);
                            // Editor and Type are applied only to a page already declared in
                            // Pagegroup; an unknown page name leaves them unset.
                            if (Editor != null)
                            {
                                CATPageProfile defpage = l_WprofProp[nbFICS].getPage(Name);
                                if (defpage != null)
                                    defpage.setEditor(Editor);
                            }
                            // Running row counter for elements on this page that carry no position
                            // attributes, so such elements stack down the first column.
                            System.Int32 y = 0;
                            Enumeration appcont = ((CATXmlDefaultNode) pagecont).getChildren();
                            for (; appcont.hasMoreElements(); )
                            {
                                CATXMLNode appcontel =  ((CATXMLNode) appcont.nextElement());
                                System.String elname = ((CATXmlDefaultNode) appcontel).getTag();
                                if (System.String.CompareOrdinal(elname, "App") == 0 || System.String.CompareOrdinal(elname, "GC") == 0)
                                {
                                    // Holds X, Y, W, H, then two trailing values that stay 0;
                                    // width and height default to 1. For example, an App element
                                    // with only X="2" gives (2,0,1,1,0,0), and three bare App
                                    // elements get rows 0, 1 and 2 in column 0.
                                    System.Int32[] gcxyhv = new System.Int32[6];
                                    for (System.Int32 p = 0; p < 6; p++)
                                        gcxyhv[p] = 0;
                                    gcxyhv[2] = 1;
                                    gcxyhv[3] = 1;
                                    System.String[] props = new System.String[]{"X", "Y", "W", "H"};
                                    System.Int32 hasset = 0;
                                    for (System.Int32 p = 0; p < props.Length; p++)
                                    {
                                        System.String xyval = appcontel.getAttr(props[p], null);
                                        if (xyval != null)
                                        {
                                            // A non-numeric attribute makes Integer.parseInt
                                            // throw, and nothing here catches it, so the whole
                                            // build stops.
                                            gcxyhv[p] = Integer.parseInt(xyval);
                                            hasset = 1;
                                        }
                                    }
                                    if (hasset == 0)
                                    {
                                        // Only elements with no X, Y, W or H attribute at all
                                        // advance the counter; one with any position attribute
                                        // keeps its given values.
                                        gcxyhv[1] = y++;
                                    }
                                    GC gc = new GC(gcxyhv[0], gcxyhv[1], gcxyhv[2], gcxyhv[3], gcxyhv[4], gcxyhv[5]);
                                    System.String refId = appcontel.getAttr("Name", null);
                                    // Registers the instance on the page named by the enclosing
                                    // Page element, with the application id from the element's
                                    // Name attribute.
                                    l_WprofProp[nbFICS].addAppInstance(Name, refId, gc);
                                }
                            }
                            if (Type != null)
                            {
                                CATPageProfile newpage = l_WprofProp[nbFICS].getPage(Name);
                                if (newpage != null)
                                    newpage.setType(Type);
                            }
                        }
                    }
                    nbFICS++;
                }
                else
                {
                    this.PERR("bad file format");
                }
            }
        }
        if (nbFICS != 0)
        {
            this.WP_Profiles = new CATWorkplaceProfile[nbFICS];
            for (System.Int32 I = 0; I < nbFICS; I++)
                this.WP_Profiles[I] = l_WprofProp[I];
        }
    }
    /// <summary>
    /// Gets the page's instances for the given stack mode, passing this object as the sizer, then
    /// drops those whose application id is not in the dictionary. It returns the same array when
    /// nothing is dropped, null when everything is dropped, and otherwise a new compacted array in
    /// the original order. Dropped slots are set to null in the array returned by
    /// getAppInstanceList.
    /// </summary>
    virtual public CATAppInstanceProfile[] getAppInstances(CATPageProfile pg, System.Int32 stack_mode)
    {
        if (pg == null)
            return null;
        CATAppInstanceProfile[] List = pg.getAppInstanceList(stack_mode, this);
        if (List == null)
            return null;
        System.Int32 no_of_instances = List.Length;
        System.Int32 count = 0;
        for (System.Int32 I = 0; I < no_of_instances; I++)
        {
            CATAppProfile appprof = this.getAppFromId(List[I].RefAppId);
            if (appprof == null)
            {
                this.PWAR("Application \"" + List[I].RefAppId + "\" has no reference in the ap dictionary");
                List[I] = null;
                count++;
            }
        }
        if (count == 0)
            return List;
        if (no_of_instances - count == 0)
            return null;
        CATAppInstanceProfile[] resultset = new CATAppInstanceProfile[no_of_instances - count];
        System.Int32 cnt = 0;
        for (System.Int32 I = 0; I < no_of_instances; I++)
        {
            if (List[I] != null)
            {
                resultset[cnt] = List[I];
                cnt++;
            }
        }
        return resultset;
    }
    /// <summary>
    /// Gathers the distinct applications referenced by the pages of the given workplaces, in order
    /// of first appearance. only_show 0 takes every workplace, 1 only those with ShowFlg set, and
    /// any other value takes none, which yields null. Exceeding nbMaxInstCmds references returns
    /// null with an error.
    /// </summary>
    virtual public CATAppProfile[] getAppList(CATWorkplaceProfile[] wpp, System.Int32 only_show)
    {
        System.String[] instCmd;
        CATAppProfile[] l_cmdDICO;
        System.Int32 Nve, Nss;
        if (wpp == null)
            return null;
        System.Int32 No_WP = wpp.Length;
        instCmd = new System.String[this.nbMaxInstCmds];
        Nve = 0;
        for (Nss = 0; Nss < No_WP; Nss++)
        {
            if (only_show == 0 || (only_show == 1 && wpp[Nss].ShowFlg))
            {
                CATPageProfile[] l_profiles = wpp[Nss].getPages();
                if (l_profiles != null)
                {
                    for (System.Int32 j = 0; j < l_profiles.Length; j++)
                    {
                        System.String[] l_appList = l_profiles[j].getAppList();
                        if (l_appList != null)
                        {
                            for (System.Int32 k = 0; k < l_appList.Length; k++)
                            {
                                if (Nve == this.nbMaxInstCmds)
                                {
                                    this.PERR("Too many commands are implemented!!!");
                                    return null;
                                }
                                instCmd[Nve] = l_appList[k];
                                Nve++;
                            }
                        }
                    }
                }
            }
        }
        if (Nve == 0)
            return null;
        // In-place de-duplication keeping the first occurrence: references [a, b, a, c] become [a,
        // b, c] with Ni = 3.
        System.Int32 Ni = 0;
        for (System.Int32 i = 0; i < Nve; i++)
        {
            System.Boolean egalite = false;
            for (System.Int32 j = 0; j < Ni; j++)
            {
                if (System.String.CompareOrdinal(instCmd[j], instCmd[i]) == 0)
                {
                    egalite = true;
                    break;
                }
            }
            if (! egalite)
            {
                instCmd[Ni] = instCmd[i];
                Ni++;
            }
        }
        l_cmdDICO = new CATAppProfile[Ni];
        System.Int32 Nj = 0;
        // Ids missing from the dictionary are skipped, each logging an error through getAppFromId,
        // and the array is shrunk to the ones found.
        for (System.Int32 j = 0; j < Ni; j++)
        {
            CATAppProfile appProf = this.getAppFromId(instCmd[j]);
            if (appProf != null)
            {
                l_cmdDICO[Nj] = this.getAppFromId(instCmd[j]);
                Nj++;
            }
        }
        if (Nj != Ni)
        {
            CATAppProfile[] tabRed = new CATAppProfile[Nj];
            for (System.Int32 Nt = 0; Nt < Nj; Nt++)
                tabRed[Nt] = l_cmdDICO[Nt];
            l_cmdDICO = tabRed;
        }
        return l_cmdDICO;
    }
    /// <summary>
    /// Linear, case-sensitive search of the dictionary by id, returning the first match. A null id,
    /// an empty dictionary or an unknown id logs an error and returns null, so callers that only
    /// test for existence still leave an error line in the log.
    /// </summary>
    virtual public CATAppProfile getAppFromId(System.String str)
    {
        if (str == null || this.cmdDICO == null)
        {
            this.PERR("Wrong application string");
            return null;
        }
        System.Int32 totCmd = this.cmdDICO.Length;
        for (System.Int32 i = 0; i < totCmd; i++)
        {
            if (System.String.CompareOrdinal(str, this.cmdDICO[i].Id) == 0)
            {
                return this.cmdDICO[i];
            }
        }
        this.PERR("Application \"" + str + "\" not found in the app repository!!!");
        return null;
    }
    /// <summary>
    /// Fills in width percentages for a grid of application instances. Only a grid with a single
    /// column gets a value: each non-empty cell in it gets WidthPercent "100". With several
    /// columns, the iframe widths of each row's instances are read but no instance is changed.
    /// </summary>
    virtual public void  adaptPortletWidth(CATGrid _g)
    {
        if (_g == null)
            return ;
        System.Int32 _firstColumn = _g.getFirstColumn();
        System.Int32 _lastColumn = _g.getLastColumn();
        System.Int32 _firstRow = _g.getFirstRow();
        System.Int32 _lastRow = _g.getLastRow();
        // Column count is inclusive of both ends; for columns 2 to 4 it is 3.
        System.Int32 _numberOfColumns = _lastColumn - _firstColumn + 1;
        // La taille des iframes etait sur-evaluee : les nouvelles valeurs de dimension par defaut des
        // applications dans l'AP dictionnary faisait que le calcul etait faux.
        // On ne prendra plus en compte une largeur de colonne, mais un pourcentage de la largeur de la portlet.
        // De plus, seul le cas d'une page a une seule colonne sera etudie.
        //
        System.String[] columnWidth = new System.String[_numberOfColumns];
        if (_numberOfColumns == 1)
        {
            for (System.Int32 currentRow = _firstRow; currentRow < _lastRow + 1; currentRow++)
            {
                CATAppInstanceProfile appins =  ((CATAppInstanceProfile) _g.getComponent(_firstColumn, currentRow));
                if (appins != null)
                    appins.WidthPercent = "100";
            }
        }
        else
        {
            for (System.Int32 currentRow = _firstRow; currentRow < _lastRow + 1; currentRow++)
            {
                System.Int32 uix = 0;
                for (System.Int32 currentColumn = _firstColumn; currentColumn < _lastColumn + 1; currentColumn++)
                {
                    CATAppInstanceProfile appins =  ((CATAppInstanceProfile) _g.getComponent(currentColumn, currentRow));
                    if (appins != null)
                    {
                        CATAppProfile cmdProfile = this.getAppFromId(appins.RefAppId);
                        columnWidth[uix] = cmdProfile.IframeWidth;
                        uix++;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Drops the log buffer; the next POUT starts a new one and getResults returns null until then.
    /// </summary>
    virtual public void  flushOutput()
    {
        if (this.msgResults != null)
        {
            this.msgResults = null;
        }
    }
    /// <summary>
    /// Writes a text summary of the dictionary, the workplaces and the distinct application list
    /// into the log buffer, and does nothing unless the CATJDgWorkplace trace is active. The POUT
    /// calls before the workplace loop guarantee msgResults exists when it is handed to each
    /// profile's Dump. Building the application list can itself add error lines for unresolved ids.
    /// </summary>
    virtual public void  Dump()
    {
        if (!_trace.isActivated())
        {
            return ;
        }
        this.POUT("========== Beginning of dump ================");
        // dump the App Repository
        this.POUT("- App Repository -------------------------------");
        {
            if (this.cmdDICO == null)
            {
                this.POUT("No app repository!!!");
            }
            else
            {
                System.Int32 nbCmd = this.cmdDICO.Length;
                this.POUT("Number of apps: " + nbCmd);
                for (System.Int32 Nc = 0; Nc < nbCmd; Nc++)
                {
                    this.POUT("--- app #" + System.Convert.ToString(Nc) + "=" + this.cmdDICO[Nc].Id);
                }
            }
        }
        // dump the workplace repository
        this.POUT("- Workplace Dump -------------------------------");
        {
            if (this.WP_Profiles == null)
            {
                this.POUT("No workplace");
            }
            else
            {
                System.Int32 nbWP = this.WP_Profiles.Length;
                this.POUT("Number of WP: " + System.Convert.ToString(nbWP));
                for (System.Int32 Nwp = 0; Nwp < nbWP; Nwp++)
                {
                    this.POUT("--- WP #" + System.Convert.ToString(Nwp) + ":");
                    this.WP_Profiles[Nwp].Dump(this.msgResults);
                }
            }
        }
        // dump the list of concrete appliations
        this.POUT("- Concrete Application List -------------------------------");
        {
            CATAppProfile[] eapps = this.getAppList(this.WP_Profiles, 0);
            if (eapps == null)
                this.PERR("No concrete application!!!");
            else
            {
                System.Int32 nbCmds = eapps.Length;
                for (System.Int32 Nc = 0; Nc < nbCmds; Nc++)
                {
                    this.POUT("Id App# " + eapps[Nc].Id);
                }
            }
        }
        this.POUT("============== End of dump ==================");
    }
    /// <summary>
    /// Returns the application at the given position in the dictionary, or null when no dictionary
    /// is loaded or the index is past its end.
    /// </summary>
    virtual public CATAppProfile getApplicationProfile(System.Int32 index)
    {
        if (this.cmdDICO == null || index >= this.cmdDICO.Length)
        {
            return null;
        }
        return this.cmdDICO[index];
    }
    virtual public System.String getRTVPath()
    {
        return this.rootWS;
    }
    public static System.String getSettingsName()
    {
        return SettingsName;
    }
    virtual public CATConfigEAppServer geteAppServerProfile()
    {
        return this.appServerConf;
    }
    /// <summary>
    /// Returns null before initConfig has stored a session; otherwise it returns the session
    /// locale, which chooses the message catalogue.
    /// </summary>
    virtual public System.String getCurrentLanguage()
    {
        if (this.curSession == null)
            return null;
        return this.curSession.getLocale();
    }
    virtual public System.String getTempRepPath()
    {
        return this.TempRepPath;
    }
    /// <summary>
    /// Saves server host, port, URL root and, when given, the output folder into the settings
    /// repository, then applies them in memory. Returns 1 when eac is null, when no settings object
    /// exists and no session is available to create one, or when saving raises CATSystemException.
    /// In the last case the new values are still applied in memory.
    /// </summary>
    virtual public System.Int32 updateAppConfig(CATConfigEAppServer eac, System.String temppath)
    {
        if (eac == null)
            return 1;
        if (this.settings == null)
        {
            if (this.curSession == null)
                return 1;
            CATEnvironment env = this.curSession.getEnv();
            this.settings = new CATSetting(env, true);
        }
        System.Int32 ret = 0;
        try
        {
            this.settings.setString(SettingsName, "AppHostName", eac.Server, 0);
            System.Int32 valeur = eac.Port;
            this.settings.setInt(SettingsName, "AppPort", valeur, 0);
            this.settings.setString(SettingsName, "AppURLRoot", eac.URLRoot, 0);
            if (temppath != null)
                this.settings.setString(SettingsName, "OutputResult", temppath, 0);
            System.String aut = SettingsName;
            this.settings.saveRepo(aut);
        }
        catch (CATSystemException e)
        {
            e.printStackTrace();
            ret = 1;
        }
        this.appServerConf = eac;
        if (temppath != null)
            this.TempRepPath = temppath;
        // Updates every loaded application to the new server in place, with the same port rule as
        // readDictionnary: port 0 becomes "", otherwise its decimal text.
        if (this.cmdDICO != null)
        {
            System.Int32 nbCmd = this.cmdDICO.Length;
            for (System.Int32 Nc = 0; Nc < nbCmd; Nc++)
            {
                this.cmdDICO[Nc].Server = this.appServerConf.Server;
                if (this.appServerConf.Port == 0)
                    this.cmdDICO[Nc].Port = "";
                else
                    this.cmdDICO[Nc].Port = System.Convert.ToString(this.appServerConf.Port);
                this.cmdDICO[Nc].URLRoot = this.appServerConf.URLRoot;
            }
        }
        return ret;
    }
    /// <summary>
    /// Returns 0 when the directory already exists or mkdirs creates it with any missing parents,
    /// and 1 with an error line otherwise.
    /// </summary>
    virtual public System.Int32 createDirectory(System.String path)
    {
        File dir = new File(path);
        if (dir.exists() || dir.mkdirs())
            return 0;
        this.PERR("Impossible to create directory: " + path);
        return 1;
    }
    virtual public System.String getGenerativePortletClass()
    {
        return this.genPortletClass;
    }
    //---------------------------------------------------------------
    // Interface CATIDialogSizer
    //---------------------------------------------------------------
    virtual public CATSize getSize(System.Object obj)
    {
        // A null object gets a zero size and an error rather than an exception.
        if (obj == null)
        {
            this.PERR("CATWorkplaceServices.getSize(NULL)!");
            return new CATSize(0, 0);
        }
        // The object must be a CATAppInstanceProfile, otherwise the cast throws.
        CATAppInstanceProfile app = (CATAppInstanceProfile) obj;
        CATAppProfile cmdProfile = this.getAppFromId(app.RefAppId);
        if (cmdProfile == null)
        {
            this.PERR("CATWorkplaceServices.getSize(" + app.RefAppId + ") --> application profile not found!");
            return new CATSize(0, 0);
        }
        // The iframe dimensions are stored as text; for example "400" and "300" give CATSize(400,
        // 300). Text that is not a number makes Integer.parseInt throw.
        return new CATSize(Integer.parseInt(cmdProfile.IframeWidth), Integer.parseInt(cmdProfile.IframeHeight));
    }
    //---------------------------------------------------------------
    // Utilities
    //---------------------------------------------------------------
    virtual public System.String getNLS(CATMessageCatalog msgc, System.String file, System.String path)
    {
        return msgc.get(file, path);
    }
    /// <summary>
    /// Replaces slashes, ampersands and spaces with underscores, so "My App/Tools &amp; X" becomes
    /// "My_App_Tools___X"; a null argument throws.
    /// </summary>
    virtual public System.String formatForId(System.String ch)
    {
        System.String newch = ch.Replace('/', '_');
        newch = newch.Replace('&', '_');
        newch = newch.Replace(' ', '_');
        return newch;
    }
    /// <summary>
    /// Returns the first direct child whose tag matches, in document order, or null; deeper
    /// descendants are not searched.
    /// </summary>
    virtual public CATXMLNode getFirstChildWithTag(CATXMLNode iNode, System.String iTag)
    {
        Enumeration e = ((CATXmlDefaultNode) iNode).getChildren();
        if (e == null)
            return null;
        for (; e.hasMoreElements(); )
        {
            CATXMLNode node =  ((CATXMLNode) e.nextElement());
            if (node.tagIs(iTag))
                return node;
        }
        return null;
    }
    /// <summary>
    /// Never returns null: when there are no children or no match, the enumeration is simply empty.
    /// </summary>
    virtual public Enumeration getChildrenWithTag(CATXMLNode iNode, System.String iTag)
    {
        Enumeration children = ((CATXmlDefaultNode) iNode).getChildren();
        Vector subList = new Vector();
        if (children != null)
        {
            for (; children.hasMoreElements(); )
            {
                CATXMLNode node =  ((CATXMLNode) children.nextElement());
                if (node.tagIs(iTag))
                    subList.addElement(node);
            }
        }
        return subList.elements();
    }
    /// <summary>
    /// Requires exactly one match: none or several both log a warning and return null.
    /// </summary>
    virtual public File getFile(System.String concat, System.String subpath, System.String file)
    {
        File[] files = CATUtilities.searchFiles(concat, subpath, file);
        if (files == null || files.Length == 0)
        {
            this.PWAR("No file in: " + concat + "=> " + subpath + file);
            return null;
        }
        if (files.Length > 1)
        {
            this.PWAR("More than one file occurrence in: " + concat + "=> " + subpath + file);
            return null;
        }
        return files[0];
    }
    /// <summary>
    /// Lazily creates the buffer with room for 1000 characters; every message becomes one
    /// newline-terminated line.
    /// </summary>
    virtual public void  POUT(System.String str)
    {
        if (this.msgResults == null)
        {
            this.msgResults = new StringBuffer();
            this.msgResults.ensureCapacity(1000);
        }
        this.msgResults.append(str).append("\n");
    }
    /// <summary>
    /// Errors and warnings differ from plain output only by their prefix and share the same buffer.
    /// </summary>
    virtual public void  PERR(System.String str)
    {
        this.POUT("ERROR: " + str);
    }
    virtual public void  PWAR(System.String str)
    {
        this.POUT("WARNING: " + str);
    }
    /// <summary>
    /// Returns the live buffer, not a copy, so later messages show up in it until flushOutput
    /// replaces it.
    /// </summary>
    virtual public StringBuffer getResults()
    {
        return this.msgResults;
    }
    // ---------------------------------
    // Overload methods
    // ----------------------------
    //----------------------------------
    // Method: clone
    // ------------------------
    public virtual object MemberwiseClone()
    {
        ObjectImpl.clone(this);
        return base.MemberwiseClone();
    }
    //--------------------------------
    // Method: toString
    // --------------------------
    public override System.String ToString()
    {
        return ObjectImpl.jloToString(this);
    }
}
