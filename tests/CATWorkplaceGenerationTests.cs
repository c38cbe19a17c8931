/*
 * Generates workplaces from the sample runtime view and checks the written output. This covers the
 * V5 .xwb workbench files, the WPS deployment (scripts, .war and config builder XML) and its
 * nested page layout, column-one and empty-cell layouts, an encoded language, portlet-only mode,
 * and failures that stop a deployment. Prepare loads the services in mode 0 and sets the ENOVIA
 * app server to localhost:8080 before any generation, so those values appear in the output. WPS
 * supplies the server and admin credentials that the install script embeds.
 */
namespace com.quavanex.catjdialog.catjdgworkplace.tests
{
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
    using System.Xml.Linq;
    using Xunit;

    public class CATWorkplaceGenerationTests
    {
        private static CATWorkplaceServices Prepare(RuntimeView view)
        {
            CATWorkplaceServices swp = view.Load(0);
            CATConfigEAppServer eac = new CATConfigEAppServer(view.Session(), "ENOVIA");
            eac.Server = "localhost";
            eac.Port = 8080;
            // updateAppConfig takes the output folder, which a later load gives back as
            // getTempRepPath.
            swp.updateAppConfig(eac, view.Output);
            return swp;
        }

        private static CATWorkplaceWPS WPS(RuntimeView view)
        {
            CATWorkplaceWPS wps = new CATWorkplaceWPS(view.Session());
            CATConfigWPSServer wpsc = new CATConfigWPSServer();
            wpsc.Server = "localhost:9081";
            wpsc.UsrAdmin = "admin";
            wpsc.PwdAdmin = "secret";
            wps.setWPSConfig(wpsc);
            return wps;
        }

        [Fact]
        public void V5WorkbenchHasAToolbarPerPageAndEachEApp()
        {
            RuntimeView view = RuntimeView.Sample();
            CATWorkplaceServices swp = Prepare(view);
            new CATWorkplaceV5().generateV5Workplaces(swp);

            XElement wb = XElement.Load(Path.Join(view.Output, "CATIA", "Eng.xwb"));
            Assert.Equal("Engineering", (string)wb.Element("title"));
            XElement toolbar = wb.Element("toolbar");
            Assert.Equal(new[] { "Design page", "Engineering" }, new[] { (string)toolbar.Element("title"), (string)toolbar.Element("type") });
            // The toolbar lists Edit, Docs and Nat but not Search, which still comes first among
            // the mini_app commands.
            Assert.Equal(new[] { "Edit", "Docs", "Nat" }, toolbar.Elements("command_id").Select(e => e.Value).ToArray());
            XElement[] apps = wb.Element("commands").Elements("mini_app").ToArray();
            Assert.Equal(new[] { "Search", "Edit", "Docs", "Nat" }, apps.Select(a => (string)a.Element("command_id")).ToArray());
            // Search carries the app server set in Prepare: document DocSearch, rooturl
            // ENOVIA/xml, port 8080, server localhost.
            Assert.Equal(new[] { "DocSearch", "ENOVIA/xml", "8080", "localhost" },
                new[] { "document", "rooturl", "port", "server" }.Select(t => (string)apps[0].Element(t)).ToArray());
            Assert.Equal("ModNat", (string)apps[3].Element("module"));
            // Nat carries a module instead and has no server element.
            Assert.Null(apps[3].Element("server"));
            // Results report each workbench file written; Rev.xwb comes from the second workplace.
            Assert.Contains("  -> done: .xwb is available in " + Path.Join(view.Output, "CATIA", "Rev.xwb"), swp.getResults().ToString());
        }

        [Fact]
        public void WPSDeploymentHoldsEveryFileAndNestsPagesAsLaidOut()
        {
            RuntimeView view = RuntimeView.Sample();
            CATWorkplaceServices swp = Prepare(view);
            WPS(view).generateWPSWorkplaces(swp, 0);

            string app = Path.Join(view.Output, "ENOVIA_app");
            // The config eraser, portlet jar and theme and skin zips go in ENOVIA_app; the .bat
            // scripts sit one folder up, in Output itself.
            foreach (string f in new[] { "ENOVIA_Config_Eraser.xml", "CATJPortletRes.jar", "Themes_and_skins/ENOVIA_theme.zip",
                                         "Themes_and_skins/ENOVIA_skin.zip", "../ENOVIA_install.bat", "../ENOVIA_deinstall.bat" })
                Assert.True(File.Exists(Path.Join(app, f)), f);
            foreach (string sh in new[] { "ENOVIA_install.sh", "ENOVIA_deinstall.sh" })
                Assert.True((File.GetUnixFileMode(Path.Join(view.Output, sh)) & UnixFileMode.UserExecute) != 0, sh);
            // The install script runs xmlaccess on the builder XML with the WPS admin user and
            // password and a URL made of the WPS server plus /wps/config.
            Assert.Contains("./xmlaccess.sh -in ENOVIA_app/ENOVIA_Config_Builder.xml -user admin -pwd secret -url http://localhost:9081/wps/config",
                File.ReadAllText(Path.Join(view.Output, "ENOVIA_install.sh")));

            using (ZipArchive war = ZipFile.OpenRead(Path.Join(app, "ENOVIA_App.war")))
            {
                // The entries must come in exactly this order, with the portlet jar copied into
                // WEB-INF/lib.
                Assert.Equal(new[] { "META-INF/MANIFEST.MF", "WEB-INF/lib/CATJPortletRes.jar", "WEB-INF/portlet.xml", "WEB-INF/web.xml" },
                    war.Entries.Select(e => e.FullName).ToArray());
                string portlets = new StreamReader(war.GetEntry("WEB-INF/portlet.xml").Open()).ReadToEnd();
                Assert.Contains("<portlet-name>Search</portlet-name>", portlets);
                // Nat, which the .xwb lists with a module and no server, gets no portlet.
                Assert.DoesNotContain("<portlet-name>Nat</portlet-name>", portlets);
            }

            XElement builder = XElement.Load(Path.Join(app, "ENOVIA_Config_Builder.xml"));
            XElement[] nodes = builder.Descendants("content-node").ToArray();
            // Only ids starting with wps.WP or wps.PG are kept; each workplace node comes right
            // before its page node.
            Assert.Equal(new[] { "wps.WP_ENOVIA_Eng", "wps.PG_Design", "wps.WP_ENOVIA_Rev", "wps.PG_Review" },
                nodes.Select(n => (string)n.Attribute("objectid")).Where(id => id.StartsWith("wps.WP") || id.StartsWith("wps.PG")).ToArray());
            XElement page = nodes.Single(n => (string)n.Attribute("objectid") == "wps.PG_Design").Element("component");
            // Design's layout gives a V component of two H rows holding Search, Edit, Docs and Nat
            // in reading order, with no parameter elements, while each of Review's three portlets
            // gets a parameter of 100.
            Assert.Equal("V", (string)page.Attribute("orientation"));
            XElement[] rows = page.Elements("component").ToArray();
            Assert.Equal(new[] { "H", "H" }, rows.Select(r => (string)r.Attribute("orientation")).ToArray());
            Assert.Equal(new[] { "Search", "Edit", "Docs", "Nat" },
                rows.SelectMany(r => r.Descendants("portletinstance")).Select(p => ((string)p.Attribute("portletref")).Split('.').Last()).ToArray());
            Assert.Empty(page.Descendants("parameter"));
            XElement review = nodes.Single(n => (string)n.Attribute("objectid") == "wps.PG_Review");
            Assert.Equal(new[] { "100", "100", "100" }, review.Descendants("parameter").Select(p => p.Value).ToArray());
        }

        [Fact]
        public void PageLaidOutFromColumnOneWithAnUnknownAppBecomesOneColumn()
        {
            // All three apps sit in column 1 with nothing in column 0, and Ghost is not an eApp.
            RuntimeView view = RuntimeView.Sample().Workplace("Qual",
                "<Pagegroup><Pageinst Name=\"QualPage\"/></Pagegroup><Page Name=\"QualPage\" Type=\"Review\">" +
                "<App Name=\"Docs\" X=\"1\" Y=\"0\"/><App Name=\"Ghost\" X=\"1\" Y=\"1\"/><App Name=\"Search\" X=\"1\" Y=\"2\"/></Page>");
            CATWorkplaceServices swp = Prepare(view);
            WPS(view).generateWPSWorkplaces(swp, 0);

            XElement page = XElement.Load(Path.Join(view.Output, "ENOVIA_app", "ENOVIA_Config_Builder.xml")).Descendants("content-node")
                .Single(n => (string)n.Attribute("objectid") == "wps.PG_QualPage").Element("component");
            Assert.Equal("V", (string)page.Attribute("orientation"));
            // Ghost is dropped; the single remaining column becomes a V component, and both
            // portlets get a parameter of 100.
            Assert.Equal(new[] { "Docs", "Search" },
                page.Descendants("portletinstance").Select(p => ((string)p.Attribute("portletref")).Split('.').Last()).ToArray());
            Assert.Equal(new[] { "100", "100" }, page.Descendants("parameter").Select(p => p.Value).ToArray());
        }

        [Fact]
        public void WorkplaceWithoutAppsUnderAnEncodedLanguageGivesAChineseBuilder()
        {
            RuntimeView view = RuntimeView.Sample();
            // Removing the sample workplaces leaves only Empty, whose one page holds no apps.
            Directory.Delete(Path.Join(view.Root, "resources", "workplaces"), true);
            view.Workplace("Empty", "<Pagegroup><Pageinst Name=\"Blank\"/></Pagegroup><Page Name=\"Blank\"></Page>");
            // The language carries an encoding suffix, yet both localized content nodes get the
            // locale zh.
            view.Language = "Simplified_Chinese-GB2312";
            WPS(view).generateWPSWorkplaces(Prepare(view), 0);

            XElement builder = XElement.Load(Path.Join(view.Output, "ENOVIA_app", "ENOVIA_Config_Builder.xml"));
            Assert.Equal(new[] { "zh", "zh" }, builder.Descendants("content-node").Elements("localedata")
                .Select(l => (string)l.Attribute("locale")).ToArray());
        }

        [Fact]
        public void SingleColumnGridFromColumnOneWithAnEmptyCellGetsFullWidth()
        {
            CATAppInstanceProfile top = new CATAppInstanceProfile(), bottom = new CATAppInstanceProfile();
            CATGrid grid = new CATGrid();
            // Row 1 of column 1 stays empty, and column 0 is never set.
            grid.setComponent(1, 0, top);
            grid.setComponent(1, 2, bottom);
            // Both portlets get 100 despite the gap and the grid starting at column 1.
            new CATWorkplaceServices().adaptPortletWidth(grid);
            Assert.Equal(new[] { "100", "100" }, new[] { top.WidthPercent, bottom.WidthPercent });
        }

        [Fact]
        public void PortletOnlyWritesTheWarAlone()
        {
            RuntimeView view = RuntimeView.Sample();
            // Mode 1 writes the .war alone, with no folder, scripts or builder, searching all
            // subfolders of Output.
            WPS(view).generateWPSWorkplaces(Prepare(view), 1);

            Assert.Equal(new[] { "ENOVIA_App.war" },
                Directory.GetFiles(view.Output, "*", SearchOption.AllDirectories).Select(Path.GetFileName).ToArray());
        }

        [Fact]
        public void MissingPortletJarOrWorkplaceStopsTheDeployment()
        {
            RuntimeView view = RuntimeView.Sample();
            // Without the portlet jar the .war build fails and the deployment stops there.
            File.Delete(Path.Join(view.Root, "docs", "javaserver", "CATJPortletRes.jar"));
            CATWorkplaceServices swp = Prepare(view);
            WPS(view).generateWPSWorkplaces(swp, 0);

            string results = swp.getResults().ToString();
            Assert.Contains("WARNING: No file in: " + view.Root, results);
            Assert.Contains("An error occurs in .war generation, no deployment will be done, check .war generation", results);
            // No builder is written, and the .war holds only its manifest.
            Assert.False(File.Exists(Path.Join(view.Output, "ENOVIA_app", "ENOVIA_Config_Builder.xml")));
            using (ZipArchive war = ZipFile.OpenRead(Path.Join(view.Output, "ENOVIA_app", "ENOVIA_App.war")))
                Assert.Equal("META-INF/MANIFEST.MF", war.Entries.Single().FullName);

            // A runtime view with nothing in it gives no workplace; each of the two generators
            // warns once.
            CATWorkplaceServices empty = Prepare(new RuntimeView());
            WPS(view).generateWPSWorkplaces(empty, 0);
            new CATWorkplaceV5().generateV5Workplaces(empty);
            Assert.Equal(2, empty.getResults().ToString().Split("WARNING: No workplace to be processed!!!").Length - 1);
        }
    }
}
