/*
 * Loads the sample runtime view and other small ones into CATWorkplaceServices and checks what is
 * read. This covers eApp fields and NLS texts, workplaces, pages and their app instances by mode,
 * sizes and lookups by index, and large counts of eApps and apps. It also checks saving and
 * reading back app server and WPS settings, the trace dump, and the warnings for missing names,
 * unknown apps, an empty view or no install path. getResults gives the text log, or null when
 * nothing was written.
 */
namespace com.quavanex.catjdialog.catjdgworkplace.tests
{
    using System.IO;
    using System.Linq;
    using Xunit;

    public class CATWorkplaceServicesTests
    {
        private static string[] Ids(CATAppInstanceProfile[] apps)
        {
            return apps.Select(a => a.RefAppId).ToArray();
        }

        [Fact]
        public void InitConfigLoadsEAppsAndWorkplaces()
        {
            CATWorkplaceServices swp = RuntimeView.Sample().Load();

            CATAppProfile search = swp.getAppFromId("Search");
            Assert.Equal(new[] { "CmdSearch", "ModSearch", "DocSearch", "Search.gif", "NO", "500", "300" },
                new[] { search.Command, search.Module, search.Document, search.IconN, search.Native, search.IframeWidth, search.IframeHeight });
            Assert.Equal(new[] { "Search", "Short Search", "Long Search" }, new[] { search.Title, search.ShortHelp, search.LongHelp });
            // Before any app server update, server and port are empty and URLRoot is CATJServlet.
            Assert.Equal(new[] { "", "", "CATJServlet" }, new[] { search.Server, search.Port, search.URLRoot });
            Assert.Equal(4, swp.geteApps().Length);

            // Workplaces come in the order Eng, Rev; an unknown id gives null below.
            Assert.Equal(new[] { "Eng", "Rev" }, swp.getWorkplaceProfile().Select(w => w.getId(0)).ToArray());
            CATWorkplaceProfile eng = swp.getWorkplaceProfile("Eng");
            Assert.Equal("Engineering", eng.getName(0));
            Assert.Equal("Design help", eng.getLongHelp());
            CATPageProfile design = eng.getPages().Single();
            Assert.Equal(new[] { "Design", "Design page", "Engineering", "Edit" },
                new[] { design.getId(), design.getName(), design.getType(), design.getEditor() });
            CATAppInstanceProfile[] apps = swp.getAppInstances(design, CATPageProfile.ALL_APPS);
            // ALL_APPS keeps Search, Edit, Docs and Nat in this order; Nat's layout is one cell at
            // column 1, row 1.
            Assert.Equal(new[] { "Search", "Edit", "Docs", "Nat" }, Ids(apps));
            Assert.Equal("x=1 y=1 w=1 h=1", apps[3].Layout.ToString());
            Assert.Null(swp.getWorkplaceProfile("Unknown"));
        }

        [Fact]
        public void QueriesGiveInstancesByModeAppsWithoutRepeatsAndSizes()
        {
            CATWorkplaceServices swp = RuntimeView.Sample().Load();
            CATPageProfile review = swp.getWorkplaceProfile("Rev").getPage("Review");

            // The two modes split Review's instances: Search and Edit without the generative app,
            // and Docs alone with only it, placed at 0,0 in that mode.
            Assert.Equal(new[] { "Search", "Edit" }, Ids(swp.getAppInstances(review, CATPageProfile.WITHOUT_GENERATIVE_APP)));
            CATAppInstanceProfile start = swp.getAppInstances(review, CATPageProfile.ONLY_GENERATIVE_APP).Single();
            Assert.Equal("Docs", start.RefAppId);
            Assert.Equal(new[] { 0, 0 }, new[] { start.Layout.x, start.Layout.y });
            // Under ALL_APPS the third instance sits at x=0 y=2, so positions depend on the mode
            // asked for.
            GC stacked = swp.getAppInstances(review, CATPageProfile.ALL_APPS)[2].Layout;
            Assert.Equal(new[] { 0, 2 }, new[] { stacked.x, stacked.y });

            // Each of the four apps appears once across both workplaces.
            Assert.Equal(new[] { "Search", "Edit", "Docs", "Nat" }, swp.getAppList(swp.getWorkplaceProfile(), 0).Select(a => a.Id).ToArray());
            CATSize size = swp.getSize(start);
            Assert.Equal(new[] { 500, 300 }, new[] { size.width, size.height });
            // getApplicationProfile indexes geteApps: index 0 is the same object, and index 4, one
            // past the four eApps, gives null.
            Assert.Same(swp.geteApps()[0], swp.getApplicationProfile(0));
            Assert.Null(swp.getApplicationProfile(4));

            Assert.Null(swp.getAppFromId("Unknown"));
            // An unknown id gives null and logs an ERROR line rather than a WARNING.
            Assert.Contains("ERROR: Application \"Unknown\" not found in the app repository!!!", swp.getResults().ToString());
        }

        [Fact]
        public void AsManyEAppsAsTheMaximumAndManyAppsOnAPageAreAllKept()
        {
            RuntimeView view = new RuntimeView();
            string page1 = "", page2 = "";
            // 300 eApps, 51 apps on P1 and 10 more on P2 are all kept with no Too many warning;
            // the workplace list counts 61 distinct apps.
            for (int i = 0; i < 300; i++)
                view.EApp("A" + i, title: "A" + i);
            for (int i = 0; i < 51; i++)
                page1 += "<App Name=\"A" + i + "\"/>";
            for (int i = 51; i < 61; i++)
                page2 += "<App Name=\"A" + i + "\"/>";
            view.Workplace("Big", "<Pagegroup><Pageinst Name=\"P1\"/><Pageinst Name=\"P2\"/></Pagegroup>" +
                "<Page Name=\"P1\">" + page1 + "</Page><Page Name=\"P2\">" + page2 + "</Page>", "Title = \"Big\";");
            CATWorkplaceServices swp = view.Load();

            Assert.Equal(300, swp.geteApps().Length);
            Assert.DoesNotContain("Too many", swp.getResults().ToString());
            Assert.Equal(51, swp.getWorkplaceProfile("Big").getPage("P1").getAppList().Length);
            Assert.Equal(61, swp.getWorkplaceProfile("Big").getAppList().Length);
        }

        [Fact]
        public void AppServerSettingsAreSavedAndReadBackUnlessAdmin()
        {
            RuntimeView view = RuntimeView.Sample();
            CATWorkplaceServices swp = view.Load(0);
            CATConfigWPSServer wpsc = new CATConfigWPSServer();
            wpsc.Server = "wpshost:10040";
            new CATWorkplaceWPS(view.Session()).setWPSConfig(wpsc);
            CATConfigEAppServer eac = new CATConfigEAppServer(view.Session(), "ENOVIA");
            eac.Server = "localhost";
            eac.Port = 8080;
            // The update sets Docs' port at once and saves the app host, together with the WPS
            // server set just before, in CATJDgWorkplace.CATSettings under Root/settings.
            swp.updateAppConfig(eac, view.Output);
            Assert.Equal("8080", swp.getAppFromId("Docs").Port);

            string saved = File.ReadAllText(Path.Join(view.Root, "settings", "CATJDgWorkplace.CATSettings"));
            Assert.Contains("AppHostName=localhost", saved);
            Assert.Contains("WPSServer=wpshost:10040", saved);
            Assert.Equal("wpshost:10040", new CATWorkplaceWPS(view.Session()).getWPSConfig().Server);
            // A new load in mode 0 reads back the saved server, port and URLRoot ENOVIA, with the
            // output folder as temporary repository path.
            CATWorkplaceServices again = view.Load(0);
            CATAppProfile docs = again.getAppFromId("Docs");
            Assert.Equal(new[] { "localhost", "8080", "ENOVIA" }, new[] { docs.Server, docs.Port, docs.URLRoot });
            Assert.Equal(view.Output, again.getTempRepPath());

            // Mode 1 ignores the saved settings and keeps the defaults.
            CATWorkplaceServices admin = view.Load(1);
            Assert.Equal(new[] { "", "", "CATJServlet" }, new[] { admin.getAppFromId("Docs").Server, admin.getAppFromId("Docs").Port, admin.getAppFromId("Docs").URLRoot });
        }

        [Fact]
        public void WPSSettingsAreSavedAndReadBack()
        {
            RuntimeView view = new RuntimeView();
            CATConfigWPSServer wpsc = new CATConfigWPSServer();
            wpsc.Server = "localhost:9081";
            wpsc.setBinPath("/opt/wps/bin");
            wpsc.UsrAdmin = "admin";
            wpsc.PwdAdmin = "secret";
            // Server, bin path, admin user and password survive a write and a read by a new
            // CATWorkplaceWPS on the same session.
            new CATWorkplaceWPS(view.Session()).setWPSConfig(wpsc);

            CATConfigWPSServer read = new CATWorkplaceWPS(view.Session()).getWPSConfig();
            Assert.Equal(new[] { "localhost:9081", "/opt/wps/bin", "admin", "secret" },
                new[] { read.Server, read.getBinPath(), read.UsrAdmin, read.PwdAdmin });
        }

        [Fact]
        public void DumpWritesTheRepositoryOnlyWhileTheTraceIsOn()
        {
            CATWorkplaceServices swp = RuntimeView.Sample().Load();
            // Without the CATJDgWorkplace environment variable, Dump writes nothing and the
            // results stay null.
            swp.Dump();
            Assert.Null(swp.getResults());

            // The variable is process-wide, so it is cleared in finally to keep other tests
            // untraced.
            System.Environment.SetEnvironmentVariable("CATJDgWorkplace", "1");
            try { swp.Dump(); }
            finally { System.Environment.SetEnvironmentVariable("CATJDgWorkplace", null); }
            string dump = swp.getResults().ToString();
            Assert.Contains("Number of apps: 4", dump);
            Assert.Contains("Number of WP: 2", dump);
            // Lines are tab-indented and end in \n, not the platform line end.
            Assert.Contains("\t\tName:Design page\n", dump);
            Assert.Contains("App_Id=Nat Id=EngDesignNat  Position=x=1 y=1 w=1 h=1", dump);
            Assert.Contains("Id App# Nat", dump);
        }

        [Fact]
        public void MissingNamesAndUnknownAppsGiveWarnings()
        {
            RuntimeView view = new RuntimeView().EApp("Search", title: "Search").EApp("NoTitle")
                .Workplace("Old", "<Pagegroup><Pageinst Name=\"Main\"/></Pagegroup>" +
                                  "<Page Name=\"Main\"><App Name=\"Search\"/><App Name=\"Ghost\"/><App Name=\"NoTitle\"/></Page>",
                           "Workplace = \"Old style\";");
            CATWorkplaceServices swp = view.Load();
            string results = swp.getResults().ToString();

            // An eApp without an NLS title gets its id plus _no_NLS and a warning; a page without
            // a name gets the same treatment.
            Assert.Equal("NoTitle_no_NLS", swp.getAppFromId("NoTitle").Title);
            Assert.Contains("WARNING: No NLS name for eapplication:NoTitle", results);
            CATWorkplaceProfile old = swp.getWorkplaceProfile("Old");
            // The old Workplace key still gives the name, with a deprecation warning.
            Assert.Equal("Old style", old.getName(0));
            Assert.Contains("WARNING: Deprecated argument in NLS file: use 'Title' attribute instead of 'Workplace' for workplace: Old", results);
            Assert.Equal("Main_no_NLS", old.getPage("Main").getName());
            Assert.Contains("WARNING: No NLS name for page:Main", results);

            // Only NoTitle is left: Ghost is not an eApp and is dropped with a warning, and Search
            // is not returned in this mode.
            Assert.Equal(new[] { "NoTitle" }, Ids(swp.getAppInstances(old.getPage("Main"), CATPageProfile.WITHOUT_GENERATIVE_APP)));
            Assert.Contains("WARNING: Application \"Ghost\" has no reference in the ap dictionary", swp.getResults().ToString());
        }

        [Fact]
        public void EmptyRuntimeViewOrNoInstallPathGivesWarnings()
        {
            RuntimeView view = new RuntimeView();
            CATWorkplaceServices swp = view.Load();
            Assert.Null(swp.getWorkplaceProfile());
            // An empty view gives exactly these two lines, each ending in \n.
            Assert.Equal("WARNING: No available eapplication in the runtimeview\nWARNING: No available workplace in the runtimeview\n",
                swp.getResults().ToString());

            // Without CATInstallPath no eApp list is built, so geteApps gives null, and the
            // workplace warning still appears.
            view.Env.setValue("CATInstallPath", null);
            swp = view.Load();
            Assert.Null(swp.geteApps());
            Assert.Contains("WARNING: No available workplace in the runtimeview", swp.getResults().ToString());
        }
    }
}
