using System;

namespace com.quavanex.catjdialog.catjdgworkplace
{
	public class CATWorkplaceV5
	{
		public CATWorkplaceV5()
		{
		}
		
		/**
		* generates CATIA V5 configuration file for all of the workplace profiles.
		* @param swp : a Workplace Services object to be used to generate the profiles.<BR>
		*/
        public virtual void generateV5Workplaces(CATWorkplaceServices swp)
        {
            CATWorkplaceProfile[] wprofiles = swp.getWorkplaceProfile();
            
            if (wprofiles == null)
            { swp.PWAR("No workplace to be processed!!!"); return; }

            /* current language */
            String language = swp.getCurrentLanguage();

            /* path to be used for output file (for the moment TEMPREP) */
            String pathV5 = swp.getTempRepPath() + java.io.File.separator + "CATIA";
            if (language == null)
            { swp.PWAR("No current language!!!"); return; }

            swp.POUT(" ");
            swp.POUT("Workplaces generation for CATIA V5:");
            swp.POUT("-----------------------------------");
            for (int i = 0; i < wprofiles.Length; i++)
                if (wprofiles[i].ShowFlg)
                    generateV5Workplace(swp, wprofiles[i], pathV5);
        }

        private int generateV5Workplace(CATWorkplaceServices swp, CATWorkplaceProfile wpprof, String pathOutput)
        {
            String wps;
            java.io.File f;

            if (swp.createDirectory(pathOutput) != 0) return 1;

            /* generated the wb file in the output directory */
            wps = wpprof.getName(0);
            swp.POUT("    Workplace " + wps + " generation...");
            wps = wpprof.getId(0);
            java.io.PrintWriter pw = null;
            java.io.FileOutputStream fo = null;
            f = new java.io.File(pathOutput + java.io.File.separator + wps + ".xwb");
            if (f.exists()) f.delete();
            
            try { fo = new java.io.FileOutputStream(f); }
            catch (java.io.IOException e) { swp.PERR("ERROR while creating V5 output file:" + e); return 1; }

            pw = new java.io.PrintWriter(fo);

            // xwb generation
            pw.println("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
            pw.println("<workbench>");
            pw.println("  <title>" + wpprof.getName(0) + "</title>");

            CATWorkplaceProfile[] wps2 = new CATWorkplaceProfile[1];
            wps2[0] = wpprof;

            CATAppProfile[] appLst = swp.getAppList(wps2, 0);
            if (appLst == null) swp.PERR("No portlet in the current application!!!");
            int nbApp = appLst == null ? 0 : appLst.Length;

            CATPageProfile[] pgList = wpprof.getPages();
            CATAppInstanceProfile[] appInstList;
            if (pgList == null)
            { swp.PWAR("No page in workplace " + wpprof.getId(0)); return 1; }

            for (int i = 0; i < pgList.Length; i++)
            {
                appInstList = swp.getAppInstances(pgList[i], CATPageProfile.WITHOUT_GENERATIVE_APP);
                if (appInstList != null)
                {
                    pw.println("  <toolbar>");
                    pw.println("     <title>" + pgList[i].getName() + "</title>");
                    String ty = pgList[i].getType();
                    if (ty == null) ty = "";
                    pw.println("     <type>" + ty + "</type>");
                    pw.println("     <position>Right</position>");
                    for (int j = 0; j < appInstList.Length; j++)
                    {
                        CATAppProfile appInst = swp.getAppFromId(appInstList[j].RefAppId);
                        pw.println("     <command_id>" + appInst.Id + "</command_id>");
                    }
                    pw.println("  </toolbar>");
                }
            }
            pw.println("");
            pw.println("  <commands>");

            for (int i = 0; i < nbApp; i++)
            {
                pw.println("       <mini_app>");
                pw.println("          <command_id>" + appLst[i].Id + "</command_id>");
                pw.println("          <command>" + appLst[i].Command + "</command>");
                if (String.CompareOrdinal(appLst[i].Native, "NO") == 0)
                {
                    String doc = appLst[i].Document;
                    if (doc != null && String.CompareOrdinal(doc, "null") != 0)
                        pw.println("          <document>" + appLst[i].Document + "</document>");
                    pw.println("          <rooturl>" + appLst[i].URLRoot + "/xml</rooturl>");
                    pw.println("          <port>" + appLst[i].Port + "</port>");
                    pw.println("          <server>" + appLst[i].Server + "</server>");
                }
                else pw.println("          <module>" + appLst[i].Module + "</module>");
                pw.println("          <icon_n>" + appLst[i].IconN + "</icon_n>");
                pw.println("          <title>" + appLst[i].Title + "</title>");
                pw.println("          <short_help>" + appLst[i].ShortHelp + "</short_help>");
                pw.println("          <long_help>" + appLst[i].LongHelp + "</long_help>");
                pw.println("          <native>" + appLst[i].Native + "</native>");
                pw.println("       </mini_app>");
            }

            pw.println("  </commands>");
            pw.println("");
            pw.println("</workbench>");
            /* closes the open files */
            try { pw.close(); fo.close(); }
            catch (java.io.IOException e) { swp.PERR("while closing file:" + e); }

            swp.POUT("  -> done: .xwb is available in " + pathOutput + java.io.File.separator + wps + ".xwb");
            return 0;
        }
	}
	}
