namespace com.quavanex.catjdialog.catjdgworkplace.tests
{
    using System.IO;
    using com.quavanex.catjsystem;
    using com.quavanex.catjsystem.catjsyenv;

    // A runtime view written into a temporary folder, and a session over it.
    public class RuntimeView
    {
        public readonly string Root = Directory.CreateTempSubdirectory("catjdg").FullName;
        public readonly CATEnvironment Env = new CATEnvironment();

        public RuntimeView()
        {
            Env.setValue("CATInstallPath", Root);
            Env.setValue("CATUserSettingPath", Path.Join(Root, "settings"));
            Env.setValue("CATHelpURL", null);
        }

        public string Output { get { return Path.Join(Root, "out"); } }

        public string Language = "English";

        public CATSession Session() { return new CATSession(Env, Language); }

        public RuntimeView EApp(string id, string native = "NO", string title = null)
        {
            Write("resources/eapplications/" + id + ".XMLeApp",
                "<eApplication><Properties><command>Cmd" + id + "</command><module>Mod" + id + "</module>" +
                "<document>Doc" + id + "</document><icon_n>" + id + ".gif</icon_n><native>" + native + "</native>" +
                "<iframe_width>500</iframe_width><iframe_height>300</iframe_height></Properties></eApplication>");
            if (title != null)
                Nls(id, "Title = \"" + title + "\";", "ShortHelp = \"Short " + title + "\";", "LongHelp = \"Long " + title + "\";");
            return this;
        }

        public RuntimeView Workplace(string id, string pagesXml, params string[] nls)
        {
            Write("resources/workplaces/" + id + ".XMLWkpLayout", "<Workplace>" + pagesXml + "</Workplace>");
            if (nls.Length > 0) Nls(id, nls);
            return this;
        }

        public RuntimeView Nls(string file, params string[] lines)
        {
            Write("resources/msgcatalog/English/" + file + ".CATNls", string.Join("\n", lines));
            return this;
        }

        public RuntimeView Write(string relpath, string content)
        {
            string path = Path.Join(Root, relpath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, content);
            return this;
        }

        public RuntimeView EmptyZip(string relpath)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.Join(Root, relpath)));
            System.IO.Compression.ZipFile.Open(Path.Join(Root, relpath), System.IO.Compression.ZipArchiveMode.Create).Dispose();
            return this;
        }

        // Two workplaces: Eng with a 2x2 page, Rev whose page stacks three apps; four eApps, Nat native.
        public static RuntimeView Sample()
        {
            return new RuntimeView()
                .EApp("Search", title: "Search").EApp("Edit", title: "Edit").EApp("Docs", title: "Docs")
                .EApp("Nat", "YES", "Native")
                .Workplace("Eng",
                    "<Pagegroup><Pageinst Name=\"Design\"/></Pagegroup>" +
                    "<Page Name=\"Design\" Type=\"Engineering\" Editor=\"Edit\">" +
                    "<App Name=\"Search\" X=\"0\" Y=\"0\"/><App Name=\"Edit\" X=\"1\" Y=\"0\"/>" +
                    "<App Name=\"Docs\" X=\"0\" Y=\"1\"/><App Name=\"Nat\" X=\"1\" Y=\"1\"/></Page>",
                    "Title = \"Engineering\";", "LongHelp = \"Design help\";", "Page.Design = \"Design page\";")
                .Workplace("Rev",
                    "<Pagegroup><Pageinst Name=\"Review\"/></Pagegroup>" +
                    "<Page Name=\"Review\"><App Name=\"Docs\"/><App Name=\"Search\"/><App Name=\"Edit\"/></Page>",
                    "Title = \"Review\";", "Page.Review = \"Review page\";")
                .EmptyZip("resources/WP/HTML/ENOVIA_theme_5.zip").EmptyZip("resources/WP/HTML/ENOVIA_skin_5.zip")
                .EmptyZip("docs/javaserver/CATJPortletRes.jar");
        }

        public CATWorkplaceServices Load(int iadmin = 1)
        {
            CATWorkplaceServices swp = new CATWorkplaceServices();
            swp.initConfig(Session(), "CATJServlet", iadmin);
            return swp;
        }
    }
}
