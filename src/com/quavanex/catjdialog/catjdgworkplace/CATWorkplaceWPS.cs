/*
 * Turns a set of workplace profiles into a deployable portal package under a temporary folder. The
 * package holds a .war with portlet and web descriptors and a resource jar, an XML access file
 * that builds skins, themes, portlets and pages, a matching eraser file, install and deinstall
 * scripts for cmd and sh, and copies of theme, skin and jar resources. generateWPSWorkplaces
 * drives the run, building the .war first and stopping there if it fails or when only portlets are
 * wanted. Every generator branches on a version index to emit the tags of that portal level, and
 * all of them read paths and admin credentials from WPSConfig.
 */
using System;
using System.Text;
using java.io;
using java.util;
using java.util.zip;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsyenv;

namespace com.quavanex.catjdialog.catjdgworkplace
{

public partial class CATWorkplaceWPS
{
   /// <summary>
   /// Index values selecting the portal level; each generator compares its wp_version_idx against
   /// these three constants and emits the matching XML vocabulary, so another level would need a
   /// branch in every such comparison.
   /// </summary>
   public static int V412_IDX=0;
   public static int V420_IDX=1;
   public static int V50_IDX=2;
   /// <summary>
   /// Display names in index order, so VERSION_NAMES[V412_IDX] is "4.1.2" and
   /// VERSION_NAMES[V50_IDX] is "5.0.1"; the array order must stay in step with the index
   /// constants.
   /// </summary>
   public static String[] VERSION_NAMES={"4.1.2", "4.2.0", "5.0.1"};
   /// <summary>
   /// Points at index 0, the "4.1.2" entry; generateWPSWorkplaces does not read it and fixes its
   /// own index to V50_IDX.
   /// </summary>
   public static int DEFAULT_VERSION_IDX=0;

   /// <summary>
   /// Object id of the parent node under which V50_IDX output hangs each workplace node; the
   /// builder first locates this node and then names it in every workplace's content-parentref.
   /// </summary>
   private static String WP5_MyPortalID = "ROOT.wps.My_Portal";

   /// <summary>
   /// Indentation unit of five spaces; the builder stacks it into spcp1 to spcp4, giving 5, 10, 15
   /// and 20 spaces, and generateComponents adds one more unit per nesting level.
   /// </summary>
   private String spcRef = "     ";

   /// <summary>
   /// Server address, bin path, admin user and password, plus the folder and file names every
   /// generator builds its paths from; set by the constructor and replaced wholesale by
   /// setWPSConfig.
   /// </summary>
   private CATConfigWPSServer WPSConfig = null;
   /// <summary>
   /// Settings repository that the four WPSConfig values are read from in the constructor and
   /// written back to by setWPSConfig.
   /// </summary>
   private CATSetting settings = null;
   private static CATTrace _trace;
    
    public CATWorkplaceWPS(CATSession ses)
    {

       // Settings are looked up under the workplace settings name; each getString call passes the
       // value already held as fallback, so a key that is missing leaves the default in place.
       String catwksplocsettingsname = CATWorkplaceServices.getSettingsName(); 
       //get the service settings repository
       CATEnvironment env = ses.getEnv();
       settings = new CATSetting(env,true);

       try
       {
          // Created before the lookups so each call has a default to pass; if a lookup throws,
          // fields read before it keep the stored value and the later ones keep their defaults.
          WPSConfig = new CATConfigWPSServer();
          WPSConfig.Server = settings.getString(catwksplocsettingsname,
              "WPSServer",WPSConfig.Server);
          WPSConfig.setBinPath(settings.getString(catwksplocsettingsname,
              "WPSPath",WPSConfig.getBinPath()));
          WPSConfig.UsrAdmin =  settings.getString(catwksplocsettingsname,
              "WPSAdminUsr",WPSConfig.UsrAdmin);
          WPSConfig.PwdAdmin =  settings.getString(catwksplocsettingsname,
              "WPSAdminPwd",WPSConfig.PwdAdmin);
      }catch (CATSystemException e)
	    {	
        // The failure is only printed, so construction still completes and WPSConfig is non-null.
        e.printStackTrace();
      }
    }

    //------------------------------------------------
    // For tuning
    //------------------------------------------------
    public virtual CATConfigWPSServer getWPSConfig()
    {
      // Returns the live object, so a caller's changes reach later generation runs at once but are
      // not stored until setWPSConfig is called.
      return WPSConfig;
    }
    public virtual int setWPSConfig(CATConfigWPSServer wpsc)
    {
	    // The in-memory swap happens before saving, so even when a settings call fails and 1 is
	    // returned, the new values drive later generation.
	    WPSConfig = wpsc;
	    String catwksplocsettingsname = CATWorkplaceServices.getSettingsName(); 
        try{
          settings.setString(catwksplocsettingsname,"WPSServer",
              WPSConfig.Server,0);
          settings.setString(catwksplocsettingsname,"WPSPath",
              WPSConfig.getBinPath(),0);
          settings.setString(catwksplocsettingsname,"WPSAdminUsr",
	          WPSConfig.UsrAdmin,0);
          settings.setString(catwksplocsettingsname,"WPSAdminPwd",
              WPSConfig.PwdAdmin,0);
          // The save runs only after all four setString calls succeed; a throw in any of them
          // skips it and the method returns 1 instead of 0.
          settings.saveRepo(catwksplocsettingsname);
        }catch (CATSystemException e)
	    {	
        e.printStackTrace();
        return 1;
      }
      return 0;
    }


	//------------------------------------------------
	// Function to generate the skeleton using 
	// the indicated workplaces sets
	//------------------------------------------------
	public virtual void generateWPSWorkplaces(CATWorkplaceServices swp, long portlet_only)
	{
      // Entry point of a run, with the level fixed to V50_IDX. Order matters: the .war is built
      // first and a failure there suppresses every other output, and a non-zero portlet_only also
      // stops after the .war. Otherwise the builder XML, eraser XML, install and deinstall
      // scripts, theme and skin copies and resource jar follow, each reporting its own errors
      // without stopping the rest. Scripts land in the temp root, XML, .war and jar in its AppDir
      // folder, zips in AppDir's ThemeDir folder.
      int wp_version_idx=V50_IDX;  

	    Console.WriteLine("Generating setup for WP5");

	    CATWorkplaceProfile[] wpprof = swp.getWorkplaceProfile();
	    // A null profile list ends the run before any folder is created.
	    if (wpprof == null)
	    {
	       swp.PWAR("No workplace to be processed!!!");
	       return;
	    }

	    //WP Languages
	    String language = swp.getCurrentLanguage();

	    // Separators are switched to the running platform's, so the File.separator parts appended
	    // below form one consistent path.
	    String wps_root = normalizePath(swp.getTempRepPath());
	    String wps_root_wps = wps_root + File.separator + WPSConfig.AppDir;
	    String wps_root_theme = wps_root_wps + File.separator + WPSConfig.ThemeDir;

	    // A non-zero return from createDirectory aborts the run; each generator repeats this check
	    // for its own target folder.
	    if (swp.createDirectory(wps_root)!=0)
	       return;
	    // The language supplies the locale code of every title in the builder XML, so without it
	    // the run stops.
	    if (language==null)
	    {
	       swp.PWAR("No current language!!!");
	       return;
	    }

	    swp.POUT(" ");
	    swp.POUT("Workplaces generation in WPS:");
	    swp.POUT("-----------------------------");

	    swp.POUT(".war files generation...");

	int nbErrors = 0;

	// The id names the .war file, the package or web-app in both XML files and prefixes every
	// portlet template id, so all outputs must be generated with the same value.
	String wpsAppliName="ENOVIA_Application";
	String wpsAppliId="ENOVIA_App";

    // Portlet definitions gathered from all profiles; the builder repeats the same call and refers
    // to portlets by these Ids, so both must see the same list.
    CATAppProfile[] cmdDICO=swp.getAppList(wpprof,1);
	
    int ret = generateWPSWar(wp_version_idx, 
		                           swp,
		                           cmdDICO,
		                           wpsAppliName,
		                           wpsAppliId,
		                           this.WPSConfig,wps_root_wps);
	    // Only the .war result is checked; the later generators return nothing and report their
	    // own problems.
	    if (ret != 0)
	       nbErrors = 1;

	    if (nbErrors==1)
	       swp.POUT("An error occurs in .war generation, no deployment will be done, check .war generation");
        else if(portlet_only==0)
	    {
	       swp.POUT("Portal configuration file generation...");
	       // Both XML files go into the AppDir folder, where the install and deinstall scripts
	       // reference them through paths relative to the temp root.
	       generateWPSConfigBuilder(wp_version_idx, 
			                                swp,
			                                wpprof,
			                                wpsAppliId,
			                                this.WPSConfig,
                                     language,  
			                                wps_root_wps);
	       swp.POUT("Portal configuration eraser file generation...");
	       generateWPSConfigEraser(wp_version_idx, 
			                               swp,
			                               wpprof,
			                               wpsAppliId,
			                               this.WPSConfig,
                                    language,
			                               wps_root_wps);

	       swp.POUT("Generation of .bat & .sh for installation...");
	       // Scripts go into the temp root, one level above AppDir, since every path they contain
	       // is built relative to that root.
	       generateWPSInstall (wp_version_idx, 
			                           swp,
			                           this.WPSConfig,
			                           wps_root,
			                           wps_root_theme);
	       swp.POUT("Generation of .bat & .sh for deinstallation...");
	       generateWPSDeinstall (wp_version_idx, 
			                              swp,
			                              this.WPSConfig,
			                              wps_root);
	       swp.POUT("Themes and skins copy...");
	       // Zips are copied into the ThemeDir folder under AppDir, the location the install
	       // scripts pass to the unzip step.
	       copyThemesAndSkins(wp_version_idx, 
			                          swp,
			                          this.WPSConfig,
			                          wps_root_theme);
	       swp.POUT("Java lib copy...");
	       // The resource jar is placed beside the XML files, where the install scripts put it on
	       // the java class path.
	       createInstallWizard(wp_version_idx,
			                           swp,
			                           this.WPSConfig,
			                           wps_root_wps);
	    }
	}


	//------------------------------------------------
	// Functions to generate the skeleton using 
	// the indicated workplaces sets
	//------------------------------------------------
	private void generateWPSConfigBuilder(int wp_version_idx, 
			                              CATWorkplaceServices swp,
			                              CATWorkplaceProfile[] wpprof, 
			                              String appId,
			                              CATConfigWPSServer wpsc, 
			                              String lang,                                    
			                              String pathOutput)
	{
	   // Writes the builder XML: header, a located portal, skin and theme updates, the portlet
	   // package or web-app with its templates and concrete portlets, then one node or page group
	   // per visible workplace with its pages, each page filled from its grid layout. Any return
	   // after the file opens still goes through closeFile, keeping what was written so far. A
	   // null profile list or an uncreatable folder returns before any file is touched.
	   if (wpprof == null)
	   {
	      return;
	   }

	   int cpt = wpprof.Length;
	   int rt = swp.createDirectory(pathOutput);
	   if (rt != 0)
	   {
	      return;
	   }

       PrintWriter wps_pw = null;
	   FileOutputStream fos = null;
	   // An older file of the same name is deleted first, so a failure to open below leaves no old
	   // copy in place.
	   File fe = new File(pathOutput + File.separator + 
                                  wpsc.ConfigBuilderXMLAccess);
      if (fe.exists())
         fe.delete();
      
      try
      {
          fos = new FileOutputStream(fe);
      }catch(IOException e)
      {
	      swp.PERR("ERROR while creating output file:"+e);
	      return;
      }

      wps_pw = new PrintWriter(fos);

      // The header goes out before the credential checks, so a missing user or password still
      // leaves a file holding just the header.
      generateXMLAccessHeader(wp_version_idx,wps_pw);

	  String spcp1 = spcRef;
	  String spcp2 = spcp1+spcRef;
	  String spcp3 = spcp2+spcRef;
	  String spcp4 = spcp3+spcRef;

	  // Both credentials are required here even though only the admin user appears in this file,
	  // as owner and as subject of access rights.
	  if (wpsc.UsrAdmin == null)
	  {
	     swp.PERR("Unknown admin user id");
	     closeFile(swp,wps_pw,fos);
	     return;
	  }
	  if (wpsc.PwdAdmin == null)
	  {
	     swp.PERR("Unknown admin pwd");
	     closeFile(swp,wps_pw,fos);
	     return;
	  }

    // Parallel arrays where entry k of perm, subjectid and subjecttype forms one access right,
    // e.g. k=2 gives view for the admin user of type user. generateAccessTags indexes all three up
    // to the length of the first, so they must stay equally long; the application and each
    // concrete portlet get these six rights.
    String[] perm= { "view","edit",
	           "view","delegate", "manage","edit" };
	 String[] subjectid = { "any","any", wpsc.UsrAdmin,wpsc.UsrAdmin, wpsc.UsrAdmin,wpsc.UsrAdmin };
    String[] subjecttype = { "anonymous-user","anonymous-user", "user","user", "user","user" }; 

    // access rights testing
    String[] permpg = { "view","edit","manage" };
    // Three rights for pages, workplaces, skin and theme: view and edit for any, manage for the
    // admin user.
    String[] subjectidpg = { "any","any",wpsc.UsrAdmin};
    String[] subjecttypepg = {"user","user","user"};

    // access rights on skins and themes
    String[] permpt = permpg;
	 String[] subjectidpt = subjectidpg;
    String[] subjecttypept = subjecttypepg;


	 // Everything written until the closing tag at the end of this method sits inside this located
	 // portal element.
	 wps_pw.println(spcp1+"<portal action=\"locate\">");

	 // generation of the skin def
	 String skin_name = wpprof[0].getSkinRef("English");	// English is used as default locale for the skin
     // Ids come from the English names with spaces turned to underscores, e.g. skin "Blue Sky"
     // gives wps.Blue_Sky_skin_ref. Only the first profile is read, so its skin and theme serve
     // every workplace, and wpprof must hold at least one entry.
     String skin_id = "wps."+skin_name.Replace(' ', '_')+"_skin_ref";
     String theme_name = wpprof[0].getThemeRef("English");	// English is used as default locale for the theme
	 String theme_id = "wps."+theme_name.Replace(' ', '_')+"_theme_ref";

     // The 4.x levels key the skin by handle and name; V50_IDX uses uniquename and objectid, both
     // set to the derived id.
     if (wp_version_idx == V412_IDX ||
		   wp_version_idx == V420_IDX )
      wps_pw.println(spcp1+"<skin action=\"update\" active=\"true\" handle=\""+skin_id+"\" name=\""+skin_name+"\" resourceroot=\""+wpprof[0].getSkinPath()+"\">") ;
     else
     if (wp_version_idx == V50_IDX)
      wps_pw.println(spcp1+"<skin action=\"update\" active=\"true\" uniquename=\""+skin_id+"\" objectid=\""+skin_id+"\" resourceroot=\""+wpprof[0].getSkinPath()+"\">") ;

	 wps_pw.println(spcp2+"<localedata locale=\""+"en"+"\">") ;
	 wps_pw.println(spcp3+"<title>"+ skin_name+"</title>");
	 wps_pw.println(spcp2+"</localedata>");
	 // Access rights inside skin and theme are written only for the 4.x levels; V50_IDX output
	 // carries none here.
	 if (wp_version_idx == V412_IDX ||
		   wp_version_idx == V420_IDX)
	   generateAccessTags(wp_version_idx,wps_pw,spcp2,permpt,subjectidpt,subjecttypept);
     wps_pw.println(spcp1+"</skin>");
	 if (wp_version_idx == V412_IDX ||
		   wp_version_idx == V420_IDX )
      wps_pw.println(spcp1+"<theme action=\"update\" active=\"true\" defaultskinref=\""+skin_id+ "\" handle=\""+theme_id+ "\" name=\""+theme_name+ "\" resourceroot=\""+wpprof[0].getThemePath()+"\">");
     else
     if (wp_version_idx == V50_IDX)
      wps_pw.println(spcp1+"<theme action=\"update\" active=\"true\" defaultskinref=\""+skin_id+ "\" uniquename=\""+theme_id+ "\" objectid=\""+theme_id+ "\" resourceroot=\""+wpprof[0].getThemePath()+"\">");
    
	 wps_pw.println(spcp2+"<localedata locale=\""+"en"+"\">");
	 wps_pw.println(spcp3+"<title>"+theme_name+"</title>");
	 wps_pw.println(spcp2+"</localedata>");
	 if (wp_version_idx == V412_IDX ||
		   wp_version_idx == V420_IDX )
	   generateAccessTags(wp_version_idx,wps_pw,spcp2,permpt,subjectidpt,subjecttypept);
     wps_pw.println(spcp1+"</theme>");

	 // Generation of workplace data
	 String wsp_lang_idx = getWPSPrefixLang(lang);
	 // The locale code becomes the locale attribute of every workplace and page title written
	 // below.
	 if (wsp_lang_idx == null)
	 {
	     swp.PERR(lang+"is invalid language support in WPS");
	     closeFile(swp,wps_pw,fos);
	     return;
	 }
	
   // application portlet generation
   CATAppProfile[] cmdApps = swp.getAppList(wpprof,1);
   // Each application Id is keyed to the empty string; a repeated Id collapses into one key.
   int nbapps = cmdApps == null ? 0 : cmdApps.Length;
   // The table later maps each Id to its concrete portlet id, which generateComponents reads to
   // fill portletref; an empty value marks an Id whose concrete portlet is not yet written.
   Hashtable table = new Hashtable();
   for (int i=0;i<nbapps;i++)
      table.put(cmdApps[i].Id,"");

   if (wp_version_idx == V412_IDX ||
	     wp_version_idx == V420_IDX )
      wps_pw.println(spcp1+"<package action=\"update\" active=\"true\" globalid=\""+appId+"\" name=\""+appId+"\" remote=\"false\" removable=\"true\">");
   else
   if (wp_version_idx == V50_IDX)
      wps_pw.println(spcp1+"<web-app action=\"update\" active=\"true\" uid=\""+appId+"\" objectid=\""+appId+"\" removable=\"true\">");

	 // The .war is referenced as AppDir/appId.war under the bin folder of $server_root$, the same
	 // AppDir name under which generateWPSWar writes it.
	 wps_pw.println(spcp2+"<url>file:///$server_root$/bin/"+wpsc.AppDir+"/"+appId+ ".war</url>");
   CATAppProfile[] cmdDICO=swp.getAppList(wpprof,1);
	 int nbDICO = 0;
	 String idportlet = appId + ".";
	 if (cmdDICO == null)
	 {
	    swp.PWAR("No portlet available in any workplace");
	    nbDICO = 0;
	 }
	 else
	    nbDICO = cmdDICO.Length;
	 // Declares a template (4.x) or servlet (V50_IDX) for each listed application whose table
	 // entry is still empty; this loop leaves the table unchanged. Ids join the application id and
	 // the portlet Id, e.g. appId A and Id Search give A.Search, and referenceid names the portlet
	 // id from portlet.xml.
	 for (int i=0;i<nbDICO;i++)
	 {
	    if ((String.Compare((String)(table.get(cmdDICO[i].Id)),"") == 0))
	    {
	       if (wp_version_idx == V412_IDX ||
		         wp_version_idx == V420_IDX )
	         wps_pw.println(spcp2+"<portlettemplate action=\"update\" active=\"true\" handle=\"" +idportlet+cmdDICO[i].Id + "\" name=\"" + cmdDICO[i].Id + "\" referenceid=\"" + cmdDICO[i].Id + "\"/>");
	       else
	       if (wp_version_idx == V50_IDX)
	         wps_pw.println(spcp2+"<servlet action=\"update\" active=\"true\" objectid=\"" +idportlet+cmdDICO[i].Id + "\" referenceid=\"" + cmdDICO[i].Id + "\"/>");
	    }
	 }

	 // The concrete application id is the package id plus ".1", matching the concrete-portlet-app
	 // uid that generateWPSWar writes into portlet.xml.
	 String idApp = idportlet + "1";
	 if (wp_version_idx == V412_IDX ||
		   wp_version_idx == V420_IDX )
	   wps_pw.println(spcp2+"<application action=\"update\" active=\"true\" globalid=\""+ idApp + "\" handle=\""+ idApp + "\" name=\"Abstract "+appId+"\">");
   else
   if (wp_version_idx == V50_IDX)
	   wps_pw.println(spcp2+"<portlet-app action=\"update\" active=\"true\" uid=\""+ idApp + "\" objectid=\""+ idApp + "\" name=\"Abstract "+appId+"\">");
	 // Concrete portlet ids append the portlet Id to this prefix, e.g. A.1.Search, and point back
	 // at the template A.Search.
	 String idConPortlet = idportlet + "1.";

   generateAccessTags(wp_version_idx,wps_pw,spcp3,perm,subjectid,subjecttype);
   for (int i=0;i<nbDICO;i++)
   {
	   String conPortIdref = null;
	   // Writing a portlet stores its id in the table, so a repeated Id is written once here and
	   // every page instance of that application refers to this first concrete portlet.
	   if ((String.Compare((String)(table.get(cmdDICO[i].Id)),"") == 0))
	   {
		    conPortIdref = idConPortlet + cmdDICO[i].Id;
		    if (wp_version_idx == V412_IDX ||
		        wp_version_idx == V420_IDX )
		        wps_pw.println(spcp3+"<portlet action=\"update\" active=\"true\" handle=\"" + conPortIdref + "\" name=\"" + cmdDICO[i].Id + "\" parentref=\"" + idportlet+cmdDICO[i].Id + "\">");
		    else
		    if (wp_version_idx == V50_IDX)
		        wps_pw.println(spcp3+"<portlet action=\"update\" active=\"true\" objectid=\"" + conPortIdref + "\" name=\"" + cmdDICO[i].Id + "\" servletref=\"" + idportlet+cmdDICO[i].Id + "\">");
		    generateAccessTags(wp_version_idx,wps_pw,spcp4,perm,subjectid,subjecttype);
		    wps_pw.println(spcp3+"</portlet>");
		    table.put(cmdDICO[i].Id,conPortIdref);
	   }
   }
	 if (wp_version_idx == V412_IDX ||
		   wp_version_idx == V420_IDX )
   {
	   wps_pw.println(spcp2+"</application>");
	   wps_pw.println(spcp1+"</package>");
   }
   else
   if (wp_version_idx == V50_IDX)
   {
	   wps_pw.println(spcp2+"</portlet-app>");
	   wps_pw.println(spcp1+"</web-app>");
     // V50_IDX locates the content root and the node named by WP5_MyPortalID under it, so the
     // workplace nodes below can name that node as their parent.
     wps_pw.println("<content-node action=\"locate\" ordinal=\"0\" shareable=\"true\" objectid=\"ROOT\" uniquename=\"wps.content.root\" type=\"page\"/>");
     wps_pw.println("<content-node action=\"locate\" objectid=\""+ WP5_MyPortalID +"\" uniquename=\"wps.My Portal\" shareable=\"true\" content-parentref=\"ROOT\"/>");
   }

   // workplace pages generation
	 for (int i=0;i<cpt;i++)
	 {
	    // Profiles whose ShowFlg is false get no node, page or group; the eraser and the 4.2
	    // composition apply the same filter.
	    if (!wpprof[i].ShowFlg)
        {
	       continue;
	    }

	    // The workplace id is wps.WP_ followed by the profile id, e.g. wps.WP_12; it names the
	    // V50_IDX node, the 4.1.2 page group and the 4.2 component.
	    String pg_id = getWorkplaceId(wp_version_idx,wpprof[i]);

	    if (wp_version_idx == V50_IDX)
	    {
	       // Workplace ordinals are 100 plus the profile index counted over all profiles, so
	       // profile 2 gets 102 and hidden profiles leave gaps in the sequence.
	       wps_pw.println(spcp1+"<content-node action=\"update\" active=\"true\" ordinal=\"" + (100+i) + "\" shareable=\"true\" themeref=\""+theme_id+"\" skinref=\""+skin_id+"\" uniquename=\"" + pg_id + "\" objectid=\"" + pg_id + "\" create-type=\"explicit\" content-parentref=\""+ WP5_MyPortalID +"\" type=\"label\">");
       wps_pw.println(spcp1+"<supported-markup markup=\"html\" update=\"set\"/>");
	       wps_pw.println(spcp1+"<localedata locale=\""+wsp_lang_idx+"\">");
	       wps_pw.println(spcp2+"<title>"+encodeToXML(wpprof[i].getName(1))+"</title>");
	       wps_pw.println(spcp1+"</localedata>");
	       generateAccessTags(wp_version_idx,wps_pw,spcp1,permpg,subjectidpg,subjecttypepg);
	       wps_pw.println(spcp1+"</content-node>");
	    }

	    // A shown workplace without pages ends the whole file at this point, not just this
	    // workplace.
	    CATPageProfile[] wppg = wpprof[i].getPages();
	    if (wppg == null)
	    {
	       swp.PERR("No group page definition in "+wpprof[i].getName(1)+" page group!!!");
	       closeFile(swp,wps_pw,fos);
	       return;
	    }
	    for (int j=0;j<wppg.Length;j++)
	    {
	       // The page id is wps.PG_ followed by the page's id, e.g. wps.PG_7, and it also roots
	       // every component id on that page.
	       String page_id = getPageId(wp_version_idx,wppg[j]);
           // generation of each workplace page
           wps_pw.print(spcp1);

	       // 4.1.2 writes a page and 4.2 a composition, both owned by the admin user; V50_IDX
	       // writes a page node under the workplace node with ordinal j, counting from 0.
	       if (wp_version_idx == V412_IDX ||
		         wp_version_idx == V420_IDX )
	       {
	          if (wp_version_idx == V412_IDX)
	             wps_pw.print("<page");
	          else
	          if (wp_version_idx == V420_IDX)
	             wps_pw.print("<composition");
	          wps_pw.print(" action=\"update\" active=\"true\" name=\"" + page_id + "\" handle=\"" + page_id + "\" owner=\"" + wpsc.UsrAdmin +
	                   "\"");
	          wps_pw.println(" skinref=\""+skin_id+"\" system=\"false\">");
	       }
	       else
	       if (wp_version_idx == V50_IDX)
	          wps_pw.println("<content-node action=\"update\" active=\"true\" ordinal=\"" + j  + "\" shareable=\"true\" themeref=\""+theme_id+"\" skinref=\""+skin_id+"\" uniquename=\"" + page_id + "\" objectid=\"" + page_id + "\" create-type=\"explicit\" content-parentref=\"" + pg_id +"\" type=\"page\">");

           wps_pw.println(spcp2+"<supported-markup markup=\"html\" update=\"set\"/>");
           String title = null;
	       title = wppg[j].getName();
	       // An unnamed page gets a placeholder title numbered from 1, e.g. the third page gets
	       // page_name_TBD_3, plus a warning.
	       if (title == null)
	       {
	          title = "page_name_TBD_"+(j+1);
	          swp.PWAR("Group page #"+(j+1)+" of \""+wpprof[i].getName(1)+"\" workplace has no english name");
	       }
	       wps_pw.println(spcp2+"<localedata locale=\""+wsp_lang_idx+"\">");
         wps_pw.println(spcp4+"<title>"+ encodeToXML(title) +"</title>");
	       wps_pw.println(spcp2+"</localedata>");
	       generateAccessTags(wp_version_idx,wps_pw,spcp2,permpg,subjectidpg,subjecttypepg);
	       // A page with no application instances gets only its title and rights, with no
	       // components.
	       CATAppInstanceProfile[] layout = swp.getAppInstances(wppg[j],CATPageProfile.ALL_APPS);
	       if (layout != null)
	       {
		        int cpt2 = layout.Length;
		        // Each instance's Layout is gathered into an array parallel to layout for the grid
		        // builder.
		        GC[] gc = new GC[cpt2];
		        for (int w=0;w<cpt2;w++)
		           gc[w]=layout[w].Layout;
		        // The grid is computed for a fixed 1000 by 800 size, then swp adjusts its portlet
		        // widths, and its occupied column and row range seeds the root component.
		        CATSize size = new CATSize(1000,800);
		        Hashtable facetsize = new Hashtable();
		        Hashtable facetmode = new Hashtable();
		        CATGrid grid = CATGridLayout.buildGrid(size, layout, gc, facetsize, facetmode,
		            swp, 0,0,null);

		        swp.adaptPortletWidth(grid);

		        int firstnpColumn = grid.getFirstColumn();
		        int lastnpColumn = grid.getLastColumn();
		        int firstnpRow = grid.getFirstRow();
		        int lastnpRow = grid.getLastRow();
		          
		        CATComponent comp = new CATComponent();
		        comp.init(firstnpColumn,lastnpColumn,firstnpRow,lastnpRow,grid);
		        // Walks the component tree from level 0 with the page id as id root, writing
		        // nested containers and portlet instances.
		        generateComponents(wp_version_idx,wps_pw,comp,spcp1,page_id,idConPortlet,table,skin_id,0);
	       }
	       if (wp_version_idx == V412_IDX)
	          wps_pw.println(spcp1+"</page>");
	       else
	       if (wp_version_idx == V420_IDX)
	          wps_pw.println(spcp1+"</composition>");
	       else
	       if (wp_version_idx == V50_IDX)
	          wps_pw.println(spcp1+"</content-node>");
	    }
	    // Only 4.1.2 writes a separate page group that lists the pages by reference with ordinals
	    // 100, 200, 300 in page order; 4.2 groups them in the composition below, and V50_IDX
	    // parents each page to its workplace node.
	    if (wp_version_idx == V412_IDX)
	    {
	       wps_pw.println(spcp1+"<pagegroup action=\"update\" active=\"true\" default=\"false\" name=\"" + pg_id + "\" ordinal=\"" + (100+i) + "\" themeref=\""+theme_id+"\" skinref=\""+skin_id+"\">");
	       generateAccessTags(wp_version_idx,wps_pw,spcp2,permpg,subjectidpg,subjecttypepg);
           wps_pw.println(spcp2+"<supported-markup markup=\"html\" update=\"set\"/>");
	       wps_pw.println(spcp2+"<localedata locale=\"" +wsp_lang_idx+"\">");
	       wps_pw.println(spcp3+"<title>"+encodeToXML(wpprof[i].getName(1))+"</title>");
	       wps_pw.println(spcp2+"</localedata>");
	       for (int j=0;j<wppg.Length;j++)
	       {
	          String page_id = getPageId(wp_version_idx,wppg[j]);
	          wps_pw.println(spcp2+"<pageref page=\"" + page_id + "\" ordinal=\"" + ((j+1)*100) + "\" update=\"set\"/>");
	       }
	       wps_pw.println(spcp1+"</pagegroup>");
	    }
	 }

	 // wp composition generation
	 if (wp_version_idx == V420_IDX)
	 {
	    // For 4.2, inside the located root composition, each shown workplace becomes a layered
	    // component holding one component per page that refers to the page composition by id.
	    // Pages are non-null here because the loop above returned on any shown workplace without
	    // pages.
	    wps_pw.println(spcp1+"<composition action=\"locate\" name=\"Root.Composition\">");
	    wps_pw.println(spcp1+"<component ordinal=\"0\" action=\"locate\">");
	    for (int i=0;i<cpt;i++)
	    {
	       // generation of each wp group
	       if (!wpprof[i].ShowFlg)
	       {
	          continue;
	       }

	       String gp_id = getWorkplaceId(wp_version_idx,wpprof[i]);
	       CATPageProfile[] wppg = wpprof[i].getPages();
	       wps_pw.println(spcp2+"<component action=\"update\" type=\"layered\" orientation=\"V\" active=\"true\" name=\"" + gp_id + "\" ordinal=\"" + (100+i) + "\" themeref=\""+theme_id+"\" skinref=\""+skin_id+"\">");
         wps_pw.println(spcp3+"<supported-markup markup=\"html\" update=\"set\"/>");
	       wps_pw.println(spcp3+"<localedata locale=\""+wsp_lang_idx+"\">");
	       wps_pw.println(spcp4+"<title>"+encodeToXML(wpprof[i].getName(1))+"</title>");
	       wps_pw.println(spcp3+"</localedata>");
         generateAccessTags(wp_version_idx,wps_pw,spcp3,permpg,subjectidpg,subjecttypepg);
	       for (int j=0;j<wppg.Length;j++)
	       {
	          String page_id = getPageId(wp_version_idx,wppg[j]);
	          wps_pw.println(spcp3+"<component action=\"update\" type=\"layered\" orientation=\"V\" active=\"true\" compositionref=\"" + page_id + "\" ordinal=\"" + ((j+1)*100) + "\">");
            wps_pw.println(spcp4+"<supported-markup markup=\"html\" update=\"set\"/>");
	          wps_pw.println(spcp4+"<localedata locale=\"" + wsp_lang_idx + "\">");
	          wps_pw.println(spcp4+"<title>"+encodeToXML(wppg[j].getName())+"</title>");
	          wps_pw.println(spcp4+"</localedata>");
	          generateAccessTags(wp_version_idx,wps_pw,spcp4,permpg,subjectidpg,subjecttypepg);
	          wps_pw.println(spcp3+"</component>");
	       }
	       wps_pw.println(spcp2+"</component>");
	    }
	    wps_pw.println(spcp1+"</component>");
	    wps_pw.println(spcp1+"</composition>");
	 }
	 // Closes the portal element and the request element opened by generateXMLAccessHeader before
	 // the file is closed.
	 wps_pw.println(spcp1+"</portal>");
   wps_pw.println("</request>");
	 closeFile(swp,wps_pw,fos);
	 swp.POUT("  -> done: .xml is available in "+pathOutput + File.separator + wpsc.ConfigBuilderXMLAccess);

	 swp.POUT("WPS Portal configuration generation...");
  }

	//-------------------------------------------------------
	// Functions to generate xml config builder file using 
	// the indicated ToolBar instance: content tree
	//-------------------------------------------------------
	private void generateComponents(int wp_version_idx, 
			                              PrintWriter wps_pw,
									                  CATComponent _comp, 
								                    String spc,
			                              String rooth,
			                              String prefAppId,
			                              Hashtable refPortletId,
			                              String skref,
			                              int lvl)
	{
	   // Writes one component recursively: a container of child components when children exist,
	   // otherwise, if it has application instances, a container of one control per instance; a
	   // component with neither writes nothing. Ids chain from the parent id, e.g. page wps.PG_7
	   // at level 0 gives wps.PG_7.x-1, and its children at levels 0 and 1 give wps.PG_7.x-1.x-1
	   // and wps.PG_7.x-1.x-2.
	   int alt = _comp.getAlignType();

	   CATAppInstanceProfile[] _appinst = _comp.getAppInstance();
	   CATComponent[] _nextcomp = _comp.getChildComponent();

     String tp=null;
	   // A non-zero align type stacks children vertically (column for 4.1.2, orientation V later);
	   // zero gives row or orientation H.
	   if (wp_version_idx == V412_IDX)
	      tp = alt != 0 ? " type=\"column\"" : " type=\"row\"";
	   else
	   if (wp_version_idx == V420_IDX)
	      tp = alt != 0 ? " type=\"unlayered\" orientation=\"V\"" : " type=\"unlayered\" orientation=\"H\"";
	   else
	   if (wp_version_idx == V50_IDX)
	      tp = alt != 0 ? " type=\"container\" orientation=\"V\"" : " type=\"container\" orientation=\"H\"";

	   // Each recursion level indents one unit deeper than the spc it received.
	   String spcp1 = spc+spcRef;
	   String spcp2 = spcp1+spcRef;
	   String spcp3 = spcp2+spcRef;
	   String spcp4 = spcp3+spcRef;
	   String idref = rooth+".x-"+(lvl+1);
	   if (_nextcomp != null)
	   {
	       // deployment of each component found into the tree
	       int num_nextcomp = _nextcomp.Length;
	       wps_pw.print(spcp1);
	       wps_pw.print("<component");
	       wps_pw.print(" action=\"update\" active=\"true\" deletable=\"undefined\" maxsize=\"undefined\" modifiable=\"undefined\" movable=\"undefined\" nestable=\"undefined\" width=\"undefined\"");
	       if (wp_version_idx == V420_IDX ||
		         wp_version_idx == V412_IDX )
	       {
	           wps_pw.print(" handle=\""+ idref + "\"");
		       wps_pw.print(" editable=\"undefined\"");
	       }
	       else
	       if (wp_version_idx == V50_IDX)
		       wps_pw.print(" objectid=\""+ idref + "\"");

	       // The child container writes name only for 4.1.2 but ordinal for every level; the
	       // instance container below writes one or the other.
	       if (wp_version_idx == V412_IDX)
	          wps_pw.print(" name=\""+ (lvl+1) + "\"");
	          
	       wps_pw.print(" ordinal=\""+ (lvl+1) + "\"");
         wps_pw.print(" skinref=\""+ skref +"\"");
	       wps_pw.print(tp);
	       wps_pw.println(">");
	       // Child i is passed level lvl+i, so siblings get distinct suffixes and ordinals: with
	       // lvl 2 the children get x-3, x-4 and onward.
	       for(int i=0;i<num_nextcomp;i++)
	          generateComponents(wp_version_idx,wps_pw,_nextcomp[i],spcp1,idref,prefAppId,refPortletId,skref,lvl+i);
	       wps_pw.println(spcp1+"</component>");
	   }
	   else if(_appinst!=null)
	   {
	       wps_pw.print(spcp1);
	       wps_pw.print("<component");
	       wps_pw.print(" action=\"update\" active=\"true\" deletable=\"undefined\" maxsize=\"undefined\" modifiable=\"undefined\" movable=\"undefined\" nestable=\"undefined\" width=\"undefined\"");
	       if (wp_version_idx == V420_IDX ||
		         wp_version_idx == V412_IDX )
	       {
	           wps_pw.print(" handle=\""+ idref + "\"");
		       wps_pw.print(" editable=\"undefined\"");
	       }
	       else
	       if (wp_version_idx == V50_IDX)
		       wps_pw.print(" objectid=\""+ idref + "\"");

	       if (wp_version_idx == V412_IDX)
	           wps_pw.print(" name=\""+ (lvl+1) + "\"");
	       else
	       if (wp_version_idx == V420_IDX ||
		         wp_version_idx == V50_IDX )
	           wps_pw.print(" ordinal=\""+ (lvl+1) + "\"");

         wps_pw.print(" skinref=\""+ skref +"\"");
	       wps_pw.print(tp);
	       wps_pw.println(">");

	       // Controls are numbered in steps of 100, so the first is idref.x100 and the second
	       // idref.x200, and the same number goes into name (4.1.2) or ordinal.
	       int app_size = _appinst.Length;
	       for (int i= 0; i < app_size;i++)
	       {
	           // description of each portlet (with possible >1 instance)
	           String idinst = idref+".x" + ((i+1)*100);
   		     wps_pw.print(spcp2);
   		     wps_pw.print("<component");
   		     wps_pw.print(" action=\"update\" active=\"true\" deletable=\"undefined\" maxsize=\"undefined\" modifiable=\"undefined\" movable=\"undefined\" nestable=\"undefined\" width=\"undefined\" type=\"control\"");
   		     if (wp_version_idx == V420_IDX ||
   			       wp_version_idx == V412_IDX )
   		     {
 	             wps_pw.print(" handle=\""+ idinst + "\"");
 		         wps_pw.print(" editable=\"undefined\"");
   		     }
   		     else
 		         if (wp_version_idx == V50_IDX)
		             wps_pw.print(" objectid=\""+ idinst + "\"");

   		     if (wp_version_idx == V412_IDX)
 		            wps_pw.print(" name=\""+ ((i+1)*100) + "\"");
   		     else
 		         if (wp_version_idx == V420_IDX ||
   			         wp_version_idx == V50_IDX )
   		          wps_pw.print(" ordinal=\""+ ((i+1)*100) + "\"");

   		       wps_pw.print(" skinref=\""+ skref +"\"");
   		       wps_pw.println(">");

	             if (wp_version_idx == V412_IDX ||
		               wp_version_idx == V420_IDX )
	                 wps_pw.println(spcp3+"<portletinstance action=\"update\" handle=\""+idinst +".portletinstance\" portletref=\""+(String)(refPortletId.get(_appinst[i].RefAppId))+"\">");
	             else
	             if (wp_version_idx == V50_IDX)
	                 wps_pw.println(spcp3+"<portletinstance action=\"update\" objectid=\""+idinst +".portletinstance\" portletref=\""+(String)(refPortletId.get(_appinst[i].RefAppId))+"\">");

	           // The iframe width parameter is written only when the instance carries a
	           // WidthPercent value.
	           if(_appinst[i].WidthPercent!=null)
	               wps_pw.println(spcp4+"<parameter name=\"iframe.width\" type=\"string\" update=\"set\">" + _appinst[i].WidthPercent +"</parameter>");

	             wps_pw.println(spcp3+"</portletinstance>");
		           wps_pw.println(spcp2+"</component>");
	       }
         wps_pw.println(spcp1+"</component>");
	   }
	}

	//-------------------------------------------------------
	// Functions to generate xml config eraser file using 
	// the indicated ToolBar instance: content tree
	//-------------------------------------------------------
	private void generateWPSConfigEraser(int wp_version_idx, 
			                              CATWorkplaceServices swp,
			                              CATWorkplaceProfile[] wpprof, 
			                              String appId,
			                              CATConfigWPSServer wpsc, 
			                              String lang,
			                              String pathOutput)
	{
	    // Writes the eraser XML that removes what the builder created: a delete of the package or
	    // web-app, then for each shown workplace deletes of each 4.x page or composition and of
	    // the 4.1.2 page group or V50_IDX node, then for 4.2 deletes of the workplace components
	    // in the root composition. Opening, the header and the credential checks follow the same
	    // order as in the builder.
	    if (wpprof == null)
	    {
	       return;
	    }
	    int cpt = wpprof.Length;

	    int ret = swp.createDirectory(pathOutput);
	    if (ret != 0)
	    {
	       return;
	    }

        PrintWriter wps_pw = null;
        FileOutputStream fos = null;
        File fe = new File(pathOutput + File.separator + 
                                   wpsc.ConfigEraserXMLAccess);
      if (fe.exists())
        fe.delete();

      try
      {
          fos = new FileOutputStream(fe);
      }catch(IOException e)
      {
	     swp.PERR("ERROR while creating output file:"+e);
	     return;
      }
      wps_pw = new PrintWriter(fos);
      generateXMLAccessHeader(wp_version_idx,wps_pw);
	    // Uses a three-space indent, unlike the builder's five-space unit.
	    String spcp1 = "   ";

	  if (wpsc.UsrAdmin == null)
	  {
	     swp.PERR("Unknown admin user id");
	     closeFile(swp,wps_pw,fos);
	     return;
	  }
	  if (wpsc.PwdAdmin == null)
	  {
	     swp.PERR("Unknown admin pwd");
	     closeFile(swp,wps_pw,fos);
	     return;
	  }

	  wps_pw.println(spcp1+"<portal action=\"locate\">");
	  // Any level other than the two 4.x indexes gets the web-app form here.
	  if (wp_version_idx == V412_IDX ||
		    wp_version_idx == V420_IDX )
  	   wps_pw.println(spcp1+"<package action=\"delete\" globalid=\""+ appId +"\" name=\""+ appId +"\"/>");
	  else
	     wps_pw.println(spcp1+"<web-app action=\"delete\" uid=\""+ appId +"\" objectid=\""+ appId +"\"/>");

	  // WP groups
	  for (int i=0;i<cpt;i++)
	  {
	     if (!wpprof[i].ShowFlg)
	     {
	        continue;
	     }
	     // delete each page
		 String gp_id = getWorkplaceId(wp_version_idx,wpprof[i]);
	     CATPageProfile[] wppg = wpprof[i].getPages();
	     // As in the builder, a shown workplace without pages ends the whole file here.
	     if (wppg == null)
	     {
	        swp.PERR("No group page definition in "+wpprof[i].getName(1)+" page group!!!");
	        closeFile(swp,wps_pw,fos);
	        return;
	     }
	     for (int j=0;j<wppg.Length;j++)
	     {
	         String page_id = getPageId(wp_version_idx,wppg[j]);
	         // Only the 4.x levels delete pages one by one; V50_IDX writes no per-page delete.
	         if (wp_version_idx == V412_IDX)
	              wps_pw.println(spcp1+"<page action=\"delete\" name=\""+page_id+"\" owner=\""+wpsc.UsrAdmin+"\" system=\"false\"/>");
	         else
	         if (wp_version_idx == V420_IDX)
	              wps_pw.println(spcp1+"<composition action=\"delete\" name=\""+page_id+"\" owner=\""+wpsc.UsrAdmin+"\" system=\"false\"/>");
	      }
	     // delete the group
	      if (wp_version_idx == V412_IDX)
	        wps_pw.println("<pagegroup action=\"delete\" name=\""+wpprof[i].getName(1)+"\"/>");
	      else
	        if (wp_version_idx == V50_IDX)
	          wps_pw.println("<content-node action=\"delete\" uniquename=\""+ gp_id +"\"/>");
	  }

	  // erase the wp composition
	  if (wp_version_idx == V420_IDX)
	  {
	      wps_pw.println(spcp1+"<composition action=\"locate\" name=\"Root.Composition\">");
	      wps_pw.println(spcp1+"<component ordinal=\"0\" action=\"locate\">");
	      // Deletes are matched by the encoded workplace name and ordinal 100+i inside the located
	      // root composition.
	      for (int i=0;i<cpt;i++)
	      {
	         // generation of each wp group
	         if (!wpprof[i].ShowFlg)
	         {
	           continue;
	         }

	         String name = wpprof[i].getName(1);
	         wps_pw.println(spcp1+spcp1+"<component action=\"delete\" active=\"true\" name=\"" + encodeToXML(name) + "\" ordinal=\"" + (100+i) + "\"/>");
	      }
	      wps_pw.println(spcp1+"</component>");
	      wps_pw.println(spcp1+"</composition>");
	   }
         
	   // Closes the portal element and the request element opened by the header.
	   wps_pw.println(spcp1+"</portal>");
      wps_pw.println("</request>");
	   closeFile(swp,wps_pw,fos);
	   swp.POUT("  -> done: .xml is available in "+pathOutput + File.separator + wpsc.ConfigEraserXMLAccess);

	   swp.POUT("WPS Portal configuration eraser generation...");
	}
    



	//-------------------------------------------------------
	//-------------- GENERATION OF DEPLOYMENT SCRIPTS -------
	//-------------------------------------------------------
	private void generateWPSInstall(int wp_version_idx, 
			                          CATWorkplaceServices swp,
			                          CATConfigWPSServer wpsc, 
			                          String pathOutput,
			                          String pathThemeSkin)
	{
	  // Writes the install .bat and .sh into the temp root. Each script unpacks the theme and skin
	  // zips into the portal's theme and skin folders with the unzip class from the resource jar,
	  // stops if that java run fails, then feeds the builder XML to xmlaccess with the admin
	  // credentials and the server's config URL. Paths are relative to the folder the script runs
	  // from; the .sh gets the same paths with forward slashes.
	  if (wpsc.UsrAdmin == null)
	  {
	     swp.PERR("Unknown admin user id");
	     return;
	  }
	  if (wpsc.PwdAdmin == null)
	  {
	     swp.PERR("Unknown admin pwd");
	     return;
	  }

	   int ret = swp.createDirectory(pathOutput);
	   if (ret != 0)
	   {
	      return;
	   }

	   // Paths are relative to the temp root and point at files other generators place there: the
	   // resource jar, both zips and the builder XML.
	   String app_dir = wpsc.AppDir;
	   String catjPortletResPath = app_dir + "\\CATJPortletRes.jar";
	   String themeZipPath = app_dir + "\\" + wpsc.ThemeDir + "\\" + CATWorkplaceProfile.themePath + ".zip";
	   String skinZipPath = app_dir + "\\" + wpsc.ThemeDir + "\\" + CATWorkplaceProfile.skinPath + ".zip";
	   String configBuilderXMLAccessPath = app_dir + "\\" + wpsc.ConfigBuilderXMLAccess;
	   // Default unzip targets, relative to the script's working folder, serve the 4.x levels;
	   // V50_IDX replaces them with paths under the server node folder.
	   String themeResourcesPath = "..\\app\\wps.ear\\wps.war\\themes\\html\\" + CATWorkplaceProfile.themePath;
	   String skinResourcesPath = "..\\app\\wps.ear\\wps.war\\skins\\html\\" + CATWorkplaceProfile.skinPath;

	   // setup.bat
	   //  - CD
       PrintWriter wps_pw=null;
       FileOutputStream fos = null;
	   String filename = "ENOVIA_install.bat";

       File fe = new File(pathOutput + File.separator + 
                                  filename);
       if (fe.exists())
         fe.delete();
      
      try
      {
          fos = new FileOutputStream(fe);
      }catch(IOException e)
      {
	      swp.PERR("ERROR while creating "+filename+" file:"+e);
	      return;
      }

      wps_pw = new PrintWriter(fos);

	  // common
	  String lend = "\n";
      wps_pw.print("@echo off"+lend);
     	wps_pw.print("REM =============================================" + lend);
     	wps_pw.print("REM === batch file to install ENOVIA portlets ===" + lend);
     	wps_pw.print("REM =============================================" + lend);

	   // common commands between both types of portal
     	wps_pw.print("echo STEP 1: deploy ENOVIA Theme and Skin" + lend);
     	wps_pw.print("echo ------------------------------------" + lend);

    // For V50_IDX a node name comes from the server value, uppercased and cut at the first colon
    // and then the first dot, so a value shaped name.domain:port yields NAME; the script's first
    // argument overrides it, and the script exits if that node folder is missing.
    if (wp_version_idx == V50_IDX)
    {
       // find the active server
       String sn = wpsc.Server.ToUpper();
       int p = sn.IndexOf(':');
       if (p >= 0)
         sn = sn.Substring(0,p);
       int p2 = sn.IndexOf('.');
       if (p2 >= 0)
         sn = sn.Substring(0,p2);
	   String appRelDir = "..\\..\\AppServer\\installedApps";
	   String activeServerDir = appRelDir + "\\%SERVERNODE%";
	   wps_pw.print("set SERVERNODE="+sn+lend);
	   // The X prefix keeps the comparison well-formed when no argument is given.
	   wps_pw.print("if not X%1 == X set SERVERNODE=%1"+lend);

	   wps_pw.print("echo Using server node name: %SERVERNODE%"+lend);

	   // Store active server profile directory
	   wps_pw.print("set SERVERNODEDIR="+activeServerDir+lend);
	   // check if server directory exists
	   wps_pw.print("if not exist %SERVERNODEDIR% (" + lend);
	   wps_pw.print("  echo ERROR: the server node name is not: %SERVERNODE%" + lend);
	   wps_pw.print("  echo Check the server node name in directory " + appRelDir + lend);
	   wps_pw.print("  echo Then restart this command passing the node name as argument." + lend);
	   wps_pw.print("  exit /B" + lend);
	   wps_pw.print(")" +lend);

	   wps_pw.print(""+lend);

	   themeResourcesPath = "%SERVERNODEDIR%\\wps.ear\\wps.war\\themes\\html\\" + 
                             CATWorkplaceProfile.themePath;
	   skinResourcesPath = "%SERVERNODEDIR%\\wps.ear\\wps.war\\skins\\html\\" + 
                              CATWorkplaceProfile.skinPath;
	}
	
   // unzip both jar archives with catjportletres
	wps_pw.print("..\\..\\AppServer\\java\\bin\\java -cp \"" + catjPortletResPath + "\" com.quavanex.catjdialogwps.catjportletres.CATUnZip \"" + themeZipPath + "\" \"" + themeResourcesPath + "\" \"" + skinZipPath + "\" \"" + skinResourcesPath + "\"" +lend);
	// ERRORLEVEL is saved right after java so the checks read java's code; 9009 is what cmd
	// returns when the command cannot be found, 1 is reported as a java error, and any other
	// non-zero code exits without a message.
	wps_pw.print("set RC=%ERRORLEVEL%" + lend);
	wps_pw.print("if %RC% == 9009 (" + lend);
	wps_pw.print("  echo ERROR: Java not found." + lend);
	wps_pw.print("  echo Make sure a JDK is installed on this station and that \"java.exe\" can be called from a command prompt." + lend);
	wps_pw.print("  echo Then restart this command." + lend);
	wps_pw.print("  exit /B" + lend);
	wps_pw.print(")" + lend);						
	wps_pw.print("if %RC% == 1 (" + lend);
	wps_pw.print("  echo ERROR: Java error." + lend);
	wps_pw.print("  echo Make sure " + catjPortletResPath + " exists and is accessible." + lend);
	wps_pw.print("  echo Then restart this command." + lend);
	wps_pw.print("  exit /B" + lend);
	wps_pw.print(")" + lend);					
	wps_pw.print("if not %RC% == 0 (" + lend);
	wps_pw.print("  exit /B" + lend);
	wps_pw.print(")" + lend);
						

   // portlet deployment
   wps_pw.print("echo."+lend);
   wps_pw.print("echo STEP 2: deploy ENOVIA Portlets"+lend);
   wps_pw.print("echo ------------------------------"+lend);
	// 4.x xmlaccess takes the file, user:password and URL as positional arguments; V50_IDX uses
	// the -in, -user, -pwd and -url flags.
	if ( wp_version_idx == V412_IDX ||
		  wp_version_idx == V420_IDX )
     	wps_pw.print("xmlaccess.bat " + 
                      configBuilderXMLAccessPath +" "+ 
                      wpsc.UsrAdmin + ":" + wpsc.PwdAdmin + " " +
                     "http://"+ wpsc.Server + "/wps/config" +lend);
   else if (wp_version_idx == V50_IDX)
     	wps_pw.print("xmlaccess.bat -in " + 
                     configBuilderXMLAccessPath + " -user "+  
                     wpsc.UsrAdmin + " -pwd " + wpsc.PwdAdmin + 
                     " -url " + "http://" + wpsc.Server + "/wps/config" +lend);

   // The .bat is closed before the same variables are reused for the .sh.
   closeFile(swp,wps_pw,fos);
   wps_pw=null;
   fos = null;

	   // install_operator.sh
	   //  - cd
       filename = "ENOVIA_install.sh";
      fe = new File(pathOutput + File.separator + 
                                  filename);
      if (fe.exists())
         fe.delete();
      
      try
      {
          fos = new FileOutputStream(fe);
      }catch(IOException e)
      {
	     swp.PERR("ERROR while creating "+filename+" file:"+e);
	     return;
      }

      wps_pw = new PrintWriter(fos);

	  // common commands between all types of portals
      wps_pw.print("#!/bin/sh" +lend);
      wps_pw.print("# =============================================" + lend);
      wps_pw.print("# === batch file to install ENOVIA portlets ===" + lend);
      wps_pw.print("# =============================================" + lend);

        // common commands between all types of portals
        wps_pw.print("echo \"STEP 1: deploy ENOVIA Theme and Skin\"" +lend);
        wps_pw.print("echo \"------------------------------------\"" +lend);

        if (wp_version_idx == V50_IDX)
        {
          // find the active server
          String sn = wpsc.Server;
          int p = sn.IndexOf(':');
          if (p >= 0)
            sn = sn.Substring(0,p);
          int p2 = sn.IndexOf('.');
          if (p2 >= 0)
            sn = sn.Substring(0,p2);
		     String appRelDir = "../../AppServer/installedApps";
     	   wps_pw.print("SERVERNODE="+sn+lend);
  	       // [ $1 ] holds only for a non-empty first argument, which then replaces the derived
  	       // node name.
  	       wps_pw.print("if [ $1 ]"+lend);
  	       wps_pw.print("then"+lend);
  	       wps_pw.print("  SERVERNODE=$1"+lend);
  	       wps_pw.print("fi"+lend);
  	       wps_pw.print("echo \"Using server node name: $SERVERNODE\"" +lend);
		     String activeServerDir = appRelDir + "/$SERVERNODE";
             wps_pw.print("SERVERNODEDIR="+activeServerDir+lend);

             wps_pw.print("if [ ! -d $SERVERNODEDIR ]"+lend);
             wps_pw.print("then"+lend);
             wps_pw.print("  echo \"ERROR: the server node name is not: $SERVERNODE\""+lend);
             wps_pw.print("  echo \"Check the server node name in directory " + appRelDir + "\""+lend);
             wps_pw.print("  echo \"Then restart this command passing the node name as argument.\""+lend);
             wps_pw.print("  exit"+lend+"fi"+lend);
             wps_pw.print(""+lend);

		    // Reassigned to the shell variable form, replacing the %SERVERNODEDIR% form used by
		    // the .bat; for 4.x the backslash defaults stay and are converted with Replace below.
		    themeResourcesPath = "$SERVERNODEDIR/wps.ear/wps.war/themes/html/" 
                              + CATWorkplaceProfile.themePath;
		    skinResourcesPath = "$SERVERNODEDIR/wps.ear/wps.war/skins/html/"   
		                       + CATWorkplaceProfile.skinPath;
	 }

    // unzip both jars archives with catjportletres
	 wps_pw.print("../../AppServer/java/bin/java -cp \"" + catjPortletResPath.Replace('\\','/') 
               + "\" com.quavanex.catjdialogwps.catjportletres.CATUnZip \""+ themeZipPath.Replace('\\','/')+ "\" \"" + themeResourcesPath.Replace('\\','/') + 
                "\" \"" + skinZipPath.Replace('\\','/') + "\" \"" + skinResourcesPath.Replace('\\','/') + "\"" + lend);
	 // Exit status 127 is what the shell returns for a command it cannot find, the counterpart of
	 // the 9009 check in the .bat.
	 wps_pw.print("RC=$?" +lend);
	 wps_pw.print(""+lend);
	 wps_pw.print("if [ $RC -eq 127 ]" +lend);
	 wps_pw.print("then" +lend);
	 wps_pw.print("  echo \"ERROR: Java not found.\"" +lend);
	 wps_pw.print("  echo \"Make sure a JDK is installed on this station and that java can be called from a command prompt.\"" +lend);
	 wps_pw.print("  echo \"Then restart this command.\"" +lend);
	 wps_pw.print("  exit" +lend);
	 wps_pw.print("elif [ $RC -eq 1 ]" +lend);
	 wps_pw.print("then" +lend);
	 wps_pw.print("  echo \"ERROR: Java error.\"" +lend);
	 wps_pw.print("  echo \"Make sure " + catjPortletResPath.Replace('\\','/') + " exists and is accessible.\"" +lend);
	 wps_pw.print("  echo \"Then restart this command.\"" +lend);
	 wps_pw.print("  exit" +lend);
	 wps_pw.print("elif [ $RC -ne 0 ]" +lend);
	 wps_pw.print("then" +lend);
	 wps_pw.print("  exit" +lend);
	 wps_pw.print("fi" +lend);

   	wps_pw.print("echo"+lend);
   	wps_pw.print("echo \"STEP 2: deploy ENOVIA Portlets\""+lend);
   	wps_pw.print("echo \"------------------------------\""+lend);

	if ( wp_version_idx == V412_IDX ||
		    wp_version_idx == V420_IDX )
    	   wps_pw.print("./xmlaccess.sh "
                    + configBuilderXMLAccessPath.Replace('\\','/') + " " + 
          		    wpsc.UsrAdmin + ":" + wpsc.PwdAdmin + " " + 
                    "http://" + wpsc.Server + "/wps/config" + lend);
   	else if (wp_version_idx == V50_IDX)
     	   wps_pw.print("./xmlaccess.sh -in " 
                    + configBuilderXMLAccessPath.Replace('\\','/') + " -user " + 
         		   wpsc.UsrAdmin + " -pwd "+ wpsc.PwdAdmin + " -url " +
                "http://" + wpsc.Server + "/wps/config" + lend);

     // makeExecutable runs on the finished .sh after it is closed; the .bat gets no such step.
     closeFile(swp,wps_pw,fos);

     makeExecutable(pathOutput
        		   + File.separator 
		           + filename);
     swp.POUT("  -> done");
	}
	/// <summary>
	/// Writes the deinstall .bat and .sh into the temp root; each runs xmlaccess once on the eraser
	/// XML with the admin credentials, using the same argument form per level as the install
	/// scripts.
	/// </summary>
	private void generateWPSDeinstall(int wp_version_idx, 
                                      CATWorkplaceServices swp,
			                          CATConfigWPSServer wpsc, 
                                      String pathOutput)
	{
	   int ret = swp.createDirectory(pathOutput);
	   if (ret != 0)
        {
 	      return;
      }

	   String app_dir = wpsc.AppDir;
	   // Relative to the temp root, matching where generateWPSConfigEraser writes the file.
	   String configEraserXMLAccessPath = app_dir + "\\" + wpsc.ConfigEraserXMLAccess;

	   // Operator_uninstall.bat
	   //  - cd
       PrintWriter wps_pw = null;
       FileOutputStream fos = null; 
	   String filename = "ENOVIA_deinstall.bat";

       File fe = new File(pathOutput + File.separator + 
                                  filename);
       if (fe.exists())
         fe.delete();
      
      try
      {
          fos = new FileOutputStream(fe);
      }catch(IOException e)
      {
	     swp.PERR("ERROR while creating "+filename+" file:"+e);
	     return;
      }

      wps_pw = new PrintWriter(fos);

	  // common commands between all types of portals
	  String lend = "\n";
      wps_pw.print("@echo off"+lend);
      wps_pw.print("REM ===============================================" + lend);
      wps_pw.print("REM === batch file to deinstall ENOVIA portlets ===" + lend);
      wps_pw.print("REM ===============================================" + lend);

      if ( wp_version_idx == V412_IDX ||
	       wp_version_idx == V420_IDX )
     	    wps_pw.print("xmlaccess.bat " + 
                         configEraserXMLAccessPath + " " + 
                         wpsc.UsrAdmin + ":" + wpsc.PwdAdmin + " " +
                         "http://" + wpsc.Server + "/wps/config" +lend);
      else if ( wp_version_idx == V50_IDX)
        	wps_pw.print("xmlaccess.bat -in " + configEraserXMLAccessPath + 
                         " -user " + wpsc.UsrAdmin + " -pwd " + wpsc.PwdAdmin + 
                         " -url " + 
                         "http://" + wpsc.Server + "/wps/config" +lend);

      // The .bat is closed before the variables are reused for the .sh.
      closeFile(swp,wps_pw,fos);
      wps_pw = null;
      fos = null;

	   // Operator_uninstall.sh
	   //  - cd
	   filename = "ENOVIA_deinstall.sh";
       fe = new File(pathOutput + File.separator + 
                                  filename);
       if (fe.exists())
         fe.delete();
      
      try
      {
          fos = new FileOutputStream(fe);
      }catch(IOException e)
      {
	     swp.PERR("ERROR while creating "+filename+" file:"+e);
	     return;
      }

      wps_pw = new PrintWriter(fos);

      wps_pw.print("#!/bin/sh" +lend);
      wps_pw.print("# ===============================================" + lend);
      wps_pw.print("# === batch file to deinstall ENOVIA portlets ===" + lend);
      wps_pw.print("# ===============================================" + lend);
      if ( wp_version_idx == V412_IDX ||
 		    wp_version_idx == V420_IDX )
	        	wps_pw.print("./xmlaccess.sh " + 
                             configEraserXMLAccessPath.Replace('\\','/')+ " "  + 
                             wpsc.UsrAdmin + ":" + wpsc.PwdAdmin + " " +
                             "http://" + wpsc.Server + "/wps/config" +lend);
      else if (wp_version_idx == V50_IDX)
	        wps_pw.print("./xmlaccess.sh -in " + 
                        configEraserXMLAccessPath.Replace('\\','/')+ 
                        " -user " + wpsc.UsrAdmin + " -pwd " + wpsc.PwdAdmin + 
                        " -url " +
                        "http://" + wpsc.Server + "/wps/config" +lend);

      closeFile(swp,wps_pw,fos);

      // Only the .sh is made executable, after its file is closed.
      makeExecutable(pathOutput 
                     + File.separator 
		             + filename);
	  swp.POUT("  -> done");
     
	}

	/// <summary>
	/// Maps a language name to a portal locale code after cutting at the first hyphen, e.g.
	/// Traditional_Chinese-Big5 becomes Traditional_Chinese and then zh_TW. An unknown name comes
	/// back cut but otherwise unchanged, e.g. Dutch stays Dutch. Matching is case-sensitive, and
	/// lang must be non-null.
	/// </summary>
	private String getWPSPrefixLang(String lang)
	{
	   // for example Simplified_Chinese-GB2312
	   int i = lang.IndexOf("-");
	   if (i != -1)
	      lang = lang.Substring(0,i);

	   if (String.Compare(lang,"English")==0)
	      return "en";
	   if (String.Compare(lang,"Spanish")==0)
	      return "es";
	   if (String.Compare(lang,"German")==0)
	      return "de";
	   if (String.Compare(lang,"Korean")==0)
	      return "ko";
	   if (String.Compare(lang,"Japanese")==0)
	      return "ja";
	   if (String.Compare(lang,"French")==0)
	      return "fr";
	   if (String.Compare(lang,"Italian")==0)
	      return "it";
	   if (String.Compare(lang,"Simplified_Chinese")==0)
	      return "zh";
	   if (String.Compare(lang,"Traditional_Chinese")==0)
	      return "zh_TW";

	   // default if not found
	   return lang;
	}
    
	/// <summary>
	/// Writes the XML declaration and opens the request element: the 4.x levels add a DOCTYPE
	/// naming the 1.0 or 1.1 portal configuration DTD before a bare request tag, while V50_IDX
	/// opens a request of type update bound to the 1.2 schema. The builder and eraser each close it
	/// with &lt;/request&gt;.
	/// </summary>
	private void generateXMLAccessHeader(int wp_version_idx,
		                                 PrintWriter wps_pw)
	{
	  // ---------------------
	  // SECTION 1 : XML OPEN
	  // ---------------------
	   wps_pw.println("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
	   if (wp_version_idx == V412_IDX)
	   {
	      wps_pw.println("<!DOCTYPE request PUBLIC \"-//IBM//DTD Portal Configuration 1.0//EN\" \"PortalConfig.dtd\">");
	      wps_pw.println("<request>");
	   }
	   else
	   if (wp_version_idx == V420_IDX)
	   {
	      wps_pw.println("<!DOCTYPE request PUBLIC \"-//IBM//DTD Portal Configuration 1.1//EN\" \"PortalConfig_1.1.dtd\">");
	      wps_pw.println("<request>");
	   }
	   else if (wp_version_idx == V50_IDX)
	       wps_pw.println("<request type=\"update\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xsi:noNamespaceSchemaLocation=\"PortalConfig_1.2.xsd\">");
	}
	/// <summary>
	/// For 4.x, writes one access-right per index of subjectperm, reading the same index of
	/// subjectid and subjecttype, so those two must be at least as long. For V50_IDX the arrays are
	/// not read and a fixed access-control block maps the User role to all authenticated portal
	/// users.
	/// </summary>
	private void generateAccessTags(int wp_version_idx, 
			                              PrintWriter wps_pw,
			                              String spc,
		                                 String []subjectperm,
		                                 String []subjectid,
		                                 String []subjecttype)
	{
	  // section: PERMISSION
	   int numperm = subjectperm.Length;
	   if (wp_version_idx == V412_IDX ||
		     wp_version_idx == V420_IDX )
	   {
	      for (int i=0;i<numperm;i++)
	         wps_pw.println(spc+"<access-right permission=\"" + subjectperm[i] + "\" subjectid=\"" + subjectid[i] + "\" subjecttype=\"" + subjecttype[i] + "\" update=\"set\"/>");
	   }
	   else
	   if (wp_version_idx == V50_IDX)
	   {
	      wps_pw.println(spc+"<access-control>");
	      // Nested lines repeat spc instead of adding one unit, so a 10-space spc gives 20 and 30
	      // spaces inside.
	      wps_pw.println(spc+spc+"<role-block type=\"inheritance\" actionset=\"User\"/>");
	      wps_pw.println(spc+spc+"<role-block type=\"inheritance\" actionset=\"Privileged User\"/>");
	      wps_pw.println(spc+spc+"<role-block type=\"inheritance\" actionset=\"Editor\"/>");
	      wps_pw.println(spc+spc+"<role-block type=\"inheritance\" actionset=\"Manager\"/>");
	      wps_pw.println(spc+spc+"<role actionset=\"User\" update=\"set\">");
	      wps_pw.println(spc+spc+spc+"<mapping subjectid=\"all authenticated portal users\" subjecttype=\"user_group\" update=\"set\"/>");
	      wps_pw.println(spc+spc+"</role>");
	      wps_pw.println(spc+"</access-control>");
	   }
	}


	//-------------------------------------------------------
	// Functions to generate WPS war file
	//-------------------------------------------------------
	private int generateWPSWar(int wp_version_idx, 
			                   CATWorkplaceServices swp,
			                   CATAppProfile[] cmdDICO, 
			                   String appName, 
			                   String appId,
			                   CATConfigWPSServer wpsc, 
			                   String pathOutput)
	{
	   // Builds appId.war in pathOutput as a zip with a minimal manifest, the resource jar under
	   // WEB-INF/lib, portlet.xml and web.xml, in that order, since each putNextEntry ends the
	   // previous entry. Returns 0 once the archive is closed and 1 when the folder, the file or
	   // the jar is missing or the jar copy fails; failures adding an entry or the manifest are
	   // reported while writing goes on. With appId App the servlet id is GenServlet_App.
	   String servletid = "GenServlet_"+appId;

	   int ret = swp.createDirectory(pathOutput);
	   if (ret != 0)
	      return 1;

	   FileOutputStream fos = null;
	   String fileout = appId+".war";
	   try
	   {
	      fos = new FileOutputStream(pathOutput + File.separator + 
                               fileout);
		}
	   catch (IOException e)
	   {
	      swp.PERR("Impossible to create war file");
	      return 1;
	   }

	   ZipOutputStream zos = new ZipOutputStream(fos);

	   ZipEntry zep = new ZipEntry("META-INF/MANIFEST.MF");
	      try
	   {
	      zos.putNextEntry(zep);
	   }
	   catch (IOException e)
	   {
	      swp.PERR("Impossible to add MANIFEST.MF in war");
	   }

	   String man = "Manifest-Version: 1.0\n\n";
       // The writer is flushed but never closed, since closing it would close the zip stream
       // before the remaining entries are added.
       Writer zos2 = new OutputStreamWriter(zos);
	   try
	   {
	      zos2.write(man);
	      zos2.flush();
	   }
	   catch (IOException e)
	   {
	      swp.PERR("Impossible to complete manifest");
	   }

	   // adding jar in war
	   String runTimeDir = swp.getRTVPath();
	   String apiPortletDir = File.separator + "docs"
		    + File.separator + "javaserver" + File.separator;
	   
	   // swp resolves the jar from the runtime path and the docs/javaserver folder;
	   // createInstallWizard copies the same jar beside the XML files.
	   File f2 = swp.getFile(runTimeDir,apiPortletDir,"CATJPortletRes.jar");
	   if (f2 == null)
	   {
	      // Wrapping zos in a PrintWriter lets closeFile close the zip stream, finishing the
	      // archive, before it closes fos.
	      closeFile(swp,new PrintWriter(zos),fos);
	      return 1;
	   }

	   if (!f2.exists())
	   {
	      swp.PERR("File "+ runTimeDir+File.separator + "docs"+ File.separator + "javaserver" 
			     + File.separator + 
			       "CATJPortletRes.jar does not exist");
	      closeFile(swp,new PrintWriter(zos),fos);
	      return 1;
	   }

	   ZipEntry zep2 = new ZipEntry("WEB-INF/lib/CATJPortletRes.jar");
	   try
	   {
	      zos.putNextEntry(zep2);
	   }
	   catch (IOException e)
	   {
	      swp.PERR("Impossible to add CATJPortletRes.jar in war "+e);
	   }

	   try
	   {
	      FileInputStream fis = new FileInputStream(f2);
	      // The jar is copied in chunks of 50000 bytes until read returns no more bytes.
	      int size = 50000;
	      sbyte[] content = new sbyte[size];
	      int siz = fis.read(content);
	      if (siz > size)
	         swp.PERR("Wrong allocation parameter!");          
	      while (siz > 0)
	      {
	         zos.write(content,0,siz);
	         siz = fis.read(content);
	      }
	      fis.close();
	   }
	   catch (IOException e)
	   {
	      swp.PERR("Impossible to complete war with CATJPortletRes.jar");
	      closeFile(swp,new PrintWriter(zos),fos);
	      return 1;
	   }

	   // porlet.xml
	   ZipEntry zep3 = new ZipEntry("WEB-INF/portlet.xml");
	   try
	   {
	      zos.putNextEntry(zep3);
	   }
	   catch (IOException e)
	   {
	      swp.PERR("Impossible to add a portlet entry in jar");
	   }

	   // One writer serves both portlet.xml and web.xml; it is flushed before the next
	   // putNextEntry so no buffered portlet.xml text lands in web.xml.
	   PrintWriter or = new PrintWriter(zos);
	   or.println("<?xml version=\"1.0\" encoding=\"UTF-8\"?>"); 
	   or.println("<!DOCTYPE portlet-app-def PUBLIC \"-//IBM//DTD Portlet Application 1.1//EN\" \"portlet_1.1.dtd\">"); 
	   or.println("<portlet-app-def>");
	   or.println("  <portlet-app uid=\""+appId+"\" major-version=\"1\" minor-version=\"24\">");
	   or.println("    <portlet-app-name>"+appName+"</portlet-app-name>");

	   int cpt_dico =0;
	   if (cmdDICO == null)
	   {
	      swp.PERR("No portlet in the current application!!!");
	      cpt_dico = 0;
	   }
	   else
	      cpt_dico = cmdDICO.Length;
	   // Applications whose Native is YES get no portlet definition. Above 4.1.2 each portlet
	   // links to a servlet numbered by its position in cmdDICO, e.g. index 3 links to
	   // Servlet_GenServlet_App3, and web.xml declares a servlet for every index, so the numbers
	   // still match when native entries are skipped.
	   for (int jj=0;jj<cpt_dico;jj++)
	   {
	      if (String.Compare(cmdDICO[jj].Native,"YES")==0)
	         continue;

	      // 4.1.2 links every portlet to a single shared servlet.
	      if (wp_version_idx == V412_IDX)
	         or.println("    <portlet id=\""+cmdDICO[jj].Id+"\" href=\"WEB-INF/web.xml#Servlet_"+servletid+"\">");
           else
	         or.println("    <portlet id=\""+cmdDICO[jj].Id+"\" href=\"WEB-INF/web.xml#Servlet_"+servletid+jj+"\">");
	      or.println("        <portlet-name>"+cmdDICO[jj].Id+"</portlet-name>");
	      or.println("        <cache>");
	      or.println("          <expires>0</expires>");
	      or.println("          <shared>NO</shared>");
          or.println("\t      </cache>");
          or.println("\t      <allows>");
          or.println("\t\t    <maximized/>");
          or.println("\t\t    <minimized/>");
          or.println("\t      </allows>");
          
	      or.println("        <supports>");
	      or.println("          <markup name=\"html\">");
	      or.println("             <view output=\"fragment\"/>");
	      or.println("          </markup>");
	      or.println("        </supports>");
	      or.println("    </portlet>");
	   }
	   or.println("  </portlet-app>");
	   or.println(" ");
	   // The concrete application uid is appId plus ".1", the same id the builder XML gives the
	   // application.
	   or.println("  <concrete-portlet-app uid=\""+appId+".1\">");
	   or.println("    <portlet-app-name>Abstract "+appName+"</portlet-app-name>");
       or.println("    <context-param>");
       or.println("        <param-name>ApplicationId</param-name>");
       or.println("        <param-value>"+appId+"</param-value>");
       or.println("    </context-param>");
       or.println("    <context-param>");
       or.println("        <param-name>Contact</param-name>");
       or.println("        <param-value>www.portlet-vendor.example</param-value>");
       or.println("    </context-param>");
	   or.println(" ");

	   // Each concrete portlet points back to its abstract portlet by Id and carries the command,
	   // server, root URL, iframe size and, when set, document and port as config parameters.
	   // Title, ShortHelp, LongHelp and Keywords are XML-encoded and must be non-null; other
	   // values are written as they stand.
	   for (int jj=0;jj<cpt_dico;jj++)
	   {
	      if (String.Compare(cmdDICO[jj].Native,"YES")==0)
	         continue;

	      or.println("    <concrete-portlet href=\"#"+cmdDICO[jj].Id+"\">");
	      or.println("        <portlet-name>"+cmdDICO[jj].Id+"</portlet-name>");
	      or.println("        <default-locale>en</default-locale>");
	      or.println("        <language locale=\"en\">");
	      or.println("            <title>"+encodeToXML(cmdDICO[jj].Title)+"</title>");
	      or.println("            <title-short>"+encodeToXML(cmdDICO[jj].ShortHelp)+"</title-short>");
	      or.println("            <description>"+encodeToXML(cmdDICO[jj].LongHelp)+"</description>");
	      or.println("            <keywords>"+encodeToXML(cmdDICO[jj].Keywords)+"</keywords>");
		  or.println("\t      </language>");
	      or.println("\t      <config-param>");
	      or.println("\t      \t\t<param-name>command</param-name>");
	      or.println("\t      \t\t<param-value>"+cmdDICO[jj].Command+"</param-value>");
	      or.println("\t      </config-param>");

	      if (cmdDICO[jj].Document!=null)
	         {
	         or.println("\t      <config-param>");
	         or.println("\t      \t\t<param-name>document</param-name>");
	         or.println("\t      \t\t<param-value>"+cmdDICO[jj].Document+"</param-value>");
		     or.println("\t      </config-param>");
	         }
	      or.println("\t      <config-param>");
	      or.println("\t      \t\t<param-name>server</param-name>");
	      or.println("\t      \t\t<param-value>"+cmdDICO[jj].Server+"</param-value>");
		  or.println("\t      </config-param>");

	      if (cmdDICO[jj].Port != null)
             {
	         or.println("\t      <config-param>");
	         or.println("\t      \t\t<param-name>port</param-name>");
	         or.println("\t      \t\t<param-value>"+cmdDICO[jj].Port+"</param-value>");
		     or.println("\t      </config-param>");
	         }
	      or.println("\t      <config-param>");
	      or.println("\t      \t\t<param-name>rooturl</param-name>");
	      or.println("\t      \t\t<param-value>"+cmdDICO[jj].URLRoot+"</param-value>");
		  or.println("\t      </config-param>");
	      or.println("\t      <config-param>");
	      or.println("\t      \t\t<param-name>servlet</param-name>");
	      or.println("\t      \t\t<param-value>html</param-value>");
		  or.println("\t      </config-param>");
	      // use default value
	      or.println("\t      <config-param>");
	      or.println("\t      \t\t<param-name>iframew</param-name>");
	      or.println("\t      \t\t<param-value>"+cmdDICO[jj].IframeWidth+"</param-value>");
		  or.println("\t      </config-param>");
	      or.println("\t      <config-param>");
	      or.println("\t      \t\t<param-name>iframeh</param-name>");
	      or.println("\t      \t\t<param-value>"+cmdDICO[jj].IframeHeight+"</param-value>");
		  or.println("\t      </config-param>");

	      or.println("    </concrete-portlet>");
	      or.println(" ");
	   }
	   or.println("  </concrete-portlet-app>");
	   or.println(" ");
	   or.println("</portlet-app-def>");
	   or.flush();

	   // web.xml
	   ZipEntry zep4 = new ZipEntry("WEB-INF/web.xml");
	   try
	   {
	      zos.putNextEntry(zep4);
	   }
	   catch (IOException e)
	   {
	      swp.PERR("Impossible to add a web entry in jar:"+e);
	   }

	   or.println("<?xml version=\"1.0\" encoding=\"UTF-8\"?>"); 
	   or.println("<!DOCTYPE web-app");
	   or.println("    PUBLIC \"-//Sun Microsystems, Inc.//DTD Web Application 2.2//EN\"");
	   or.println("           \"http://java.sun.com/j2ee/dtds/web-app_2.2.dtd\">");
	   or.println("   <web-app id=\"WebApp_"+servletid+"\">");
	   or.println("      <display-name>Tellenix Systemes "+"Portlets</display-name>");
           or.println(" ");
	      // 4.1.2 declares one servlet and mapping; other levels declare one per cmdDICO index,
	      // native entries included, numbered from 0, all using the class from
	      // getGenerativePortletClass.
	      if (wp_version_idx == V412_IDX)
	      {
		 or.println("      <servlet id=\"Servlet_"+servletid+"\">");
		 or.println("         <servlet-name>"+servletid+"</servlet-name>");
		 or.println("         <servlet-class>"+swp.getGenerativePortletClass()+"</servlet-class>");
		 or.println("      </servlet>");
		 or.println(" ");
		 or.println("      <servlet-mapping id=\"ServletMapping_"+servletid+"\">");
		 or.println("         <servlet-name>"+servletid+"</servlet-name>");
		 or.println("         <url-pattern>/"+servletid+"/*</url-pattern>");
		 or.println("      </servlet-mapping>");
		 or.println(" ");
              }
		  else
		  {
		      for (int jj=0;jj<cpt_dico;jj++)
		      {
		         or.println("      <servlet id=\"Servlet_"+servletid+jj+"\">");
		         or.println("         <servlet-name>"+servletid+jj+"</servlet-name>");
		         or.println("         <servlet-class>"+swp.getGenerativePortletClass()+"</servlet-class>");
		         or.println("      </servlet>");
		         or.println(" ");
		      }

		      for (int jj=0;jj<cpt_dico;jj++)
		      {
		         or.println("      <servlet-mapping id=\"ServletMapping_"+servletid+jj+"\">");
		         or.println("         <servlet-name>"+servletid+jj+"</servlet-name>");
		         or.println("         <url-pattern>/"+servletid+jj+"/*</url-pattern>");
		         or.println("      </servlet-mapping>");
		         or.println(" ");
		      }

		  }
	    or.println("   </web-app>");

	   // Closing or closes the zip stream, which ends the last entry and writes the archive
	   // directory, and then fos is closed.
	   closeFile(swp,or,fos);
	   swp.POUT("  -> done");
	   return 0;
	}

	/// <summary>
	/// Splits a path list on the platform path separator, dropping empty parts, and returns the
	/// first existing iDir/iName file in list order, or null when none exists; e.g. with ':' and
	/// /a:/b, the file under /a is tried before the one under /b.
	/// </summary>
	private static File searchFile(String iConcatenation, 
		                               String iDir, 
                                       String iName)
	{
	   String[] splitCatPath = iConcatenation.Split(new char[] { File.pathSeparatorChar },
	                                                StringSplitOptions.RemoveEmptyEntries);   
	   foreach (string s in splitCatPath)
        {
           File fe = new File(s+File.separator+iDir+File.separator+iName);
          if (fe.exists())
           return fe;
        }
	   return null;
	}

	//copy of the themes and skin resources to be deployed
	private void copyThemesAndSkins(int wp_version_idx, 
			                        CATWorkplaceServices swp, 
			                        CATConfigWPSServer wpsc, 
                                    String pathOutput)
	{
	   // Copies the version's theme and skin zips, found under resources/WP/HTML of the runtime
	   // path, into pathOutput, renamed to the profile theme and skin path names the install
	   // scripts unzip. A missing theme returns before the skin is looked up; a failed copy is
	   // reported and the next step still runs.
	   int ret = swp.createDirectory(pathOutput);
	   if (ret != 0) return;

	   // -------------------
	   //      Theme
	   // -------------------
	   String catThemeName = "ENOVIA_theme.zip";
	   // V50_IDX has its own theme zip; the skin zip differs for each of the three levels.
	   if (wp_version_idx == V50_IDX)
	      catThemeName = "ENOVIA_theme_5.zip";
       File f = searchFile(swp.getRTVPath(),"resources"+File.separator+"WP"+File.separator+"HTML",
			 catThemeName);
	   if (f==null || !f.exists())
	   {
	      swp.POUT("  -> ERROR: "+catThemeName+" not found");
	      return;
	   }
	   try
	   {
            File dest2 = new File(pathOutput + File.separator + 
			 CATWorkplaceProfile.themePath + ".zip");
            CATUtilities.copyFile(f,dest2);
	   }
	   catch (IOException e)
	   {
	      swp.POUT("  -> ERROR while copying "+catThemeName);
	   }
	   
	   // -------------------
	   //      Skin
	   // -------------------
	   if (wp_version_idx == V412_IDX)
	      catThemeName = "ENOVIA_skin_4_1.zip";
	   else
	   if (wp_version_idx == V420_IDX)
	      catThemeName = "ENOVIA_skin_4_2.zip";
	   else
	   if (wp_version_idx == V50_IDX)
	      catThemeName = "ENOVIA_skin_5.zip";
	   f = searchFile(swp.getRTVPath(),"resources"+File.separator+"WP"+File.separator+"HTML",
			 catThemeName);
	   if (f==null || !f.exists())
	   {
	      swp.POUT("  -> ERROR: "+catThemeName+" not found");
	      return;
	   }
	   try
	   {
            File dest2 = new File(pathOutput + File.separator + 
			 CATWorkplaceProfile.skinPath + ".zip");
            CATUtilities.copyFile(f,dest2);
	   }
	   catch (IOException e)
	   {
	      swp.POUT("  -> ERROR while copying "+catThemeName);
	   }
	   swp.POUT("  -> done");
	}

	// 
    private void createInstallWizard(int wp_version_idx, 
			                         CATWorkplaceServices swp,
			                         CATConfigWPSServer wpsc, 
                                     String pathOutput)
 	{
       	// Copies the first CATJPortletRes.jar found under the runtime docs/javaserver folders into
       	// pathOutput, where the install scripts put it on the class path; when none is found an
       	// error is reported and nothing is copied.
       	int ret = swp.createDirectory(pathOutput);
       	if (ret != 0) return;

       // search for the CATJPortletRes.jar
       File[] f = CATUtilities.searchFiles(swp.getRTVPath(), File.separator + "docs"
		        + File.separator + "javaserver",
			    "CATJPortletRes.jar");
       if (f == null || f.Length == 0)
       {
          swp.PERR("No file in: " + swp.getRTVPath() + " ==> "
			    + File.separator + "docs"
		        + File.separator + "javaserver"
		        + File.separator + "CATJPortletRes.jar");
          return;
       }

       File dstjar = new File(pathOutput + File.separator + 
			   "CATJPortletRes.jar");
       try
       {
	        CATUtilities.copyFile(f[0],dstjar);
	        swp.POUT("  -> done");
       }
       catch (IOException e)
       {
	        swp.POUT("  -> KO: impossible to copy CATJPortletRes.jar");
       }
    }

    //-------------------------------------------------
    // function for XML encoding
    //-------------------------------------------------
    private static String encodeToXML(String iString)
    {
   	  // Escapes double quote, ampersand and both angle brackets and leaves every other character,
   	  // apostrophes included, as it is; e.g. A & "B" <C> becomes A &amp; &quot;B&quot; &lt;C&gt;.
   	  // iString must be non-null, since its Length is read first.
   	  StringBuilder aBuffer = new StringBuilder(iString.Length);
		
	   for (int i = 0; i < iString.Length; i++)
      {
         switch(iString[i])
         {
            case '"':
               aBuffer.Append("&quot;");
            break;
            case '&':
               aBuffer.Append("&amp;");
            break;
            case '>':
               aBuffer.Append("&gt;");
            break;
            case '<':
               aBuffer.Append("&lt;");
            break;
            default:
				   aBuffer.Append(iString[i]);
            break;
         }
      }
	   return aBuffer.ToString();
    }

 private void closeFile(CATWorkplaceServices swp,
                        PrintWriter ff, 
                        FileOutputStream fo)
 {
	    // Closes the writer first so its buffered text reaches the stream, then the stream itself;
	    // either may be null, and a close failure is reported rather than thrown.
	    try
	    {
           if (ff != null)
		 	  ff.close();
           if (fo != null)
		 	  fo.close();
		}
         catch (IOException e)
		{
		    swp.PERR("while closing file:"+e);
		}
	}

    /// <summary>
    /// The version index is not read; page ids are the same for every level.
    /// </summary>
    private String getPageId(int wp_version_idx, CATPageProfile page)
    {
         return "wps.PG_"+page.getId();
    }

    /// <summary>
    /// The version index is not read; the profile's getId(1) supplies the suffix.
    /// </summary>
    private String getWorkplaceId(int wp_version_idx, CATWorkplaceProfile wpp)
    {
         return "wps.WP_"+wpp.getId(1);
    }

    private String normalizePath(String iPath)
    {
       // With '/' as separator backslashes become slashes, e.g. tmp\wp becomes tmp/wp; otherwise
       // slashes become backslashes.
       if (File.separatorChar == '/') 
		  return iPath.Replace('\\','/');
       return iPath.Replace('/','\\');
    }
}
}
