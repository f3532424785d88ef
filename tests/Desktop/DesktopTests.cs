/*
 * Builds the PLM data once per test class through EAPService, then runs the desktop host as a
 * separate mono process for each script and returns what it prints. DesktopData fills a temporary
 * folder while environment variables point the service at it, then clears those variables. Each
 * DesktopTests instance copies the data subfolder into its own run folder. Every test therefore
 * starts from the same stored state, and the runs within one test see each other's changes. Run
 * points the child process's environment at the run folder, writes the login lines and the
 * commands to its standard input, and collects standard output followed by standard error.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using SYDATO.A5.EAP.Common;
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;
using SYDATO.A5.EAP.Service;
using Xunit;

namespace SYDATO.Tests.Desktop
{
    /// <summary>
    /// Tests in this collection run one at a time, because DesktopData sets process-wide
    /// environment variables while it builds the data.
    /// </summary>
    [CollectionDefinition("Desktop", DisableParallelization = true)]
    public class DesktopCollection { }

    /// <summary>
    /// The PLM data the desktop's runs start from, stored once through the older line's EAPService:
    /// document folder 公共文档/图纸 with DZ-02.exb, product 支架产品 (ZJ) with part 支架 (ZJ-01) and its
    /// drawing ZJ-01.exb, and product 底板产品 (DB) with part 底板 (DB-01) and DB-01.exb. Each run works on a copy.
    /// </summary>
    public class DesktopData : IDisposable
    {
        /// <summary>
        /// A GUID makes this folder unique for each fixture instance. It is the parent of the data,
        /// work and eap folders the service uses and of the local folder that holds the drawing
        /// files.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "desktop-" + Guid.NewGuid().ToString("N"));

        public DesktopData()
        {
            // These variables are set before the EAPService is constructed and logged in, so
            // everything it stores ends up under Folder.
            Environment.SetEnvironmentVariable("PLMDataFolder", Path.Combine(Folder, "data"));
            Environment.SetEnvironmentVariable("EAPWorkDirectory", Path.Combine(Folder, "work"));
            Environment.SetEnvironmentVariable("EAPPath", Path.Combine(Folder, "eap"));
            IEAPService service = new EAPService();
            string user = "admin", password = "admin";
            // Login takes the user and password by ref. If it returns false, the assert throws in
            // the fixture constructor, and xUnit then fails every test of the class.
            Assert.True(service.Login(ref user, ref password, "127.0.0.1", 0));
            // A root folder named 图纸 is created, and DZ-02.exb is attached to it as a 2D drawing.
            IEAPFolderEntity folder = service.NewFolder(1006);
            folder.Name = "图纸";
            service.CreateRootFolder(folder);
            Assert.NotNull(folder.AttachFile(DrawingType.Drawing2D, Drawing("DZ-02", "底座"), false));
            // The linking below goes through the session's object store. Each entity is fetched
            // back by its ClassID and ObjectID as an IGalvazoObject, so LinkToRoleBObject can tie
            // the classification first to the library and then to each product.
            var store = EAPLibEngine.Instance.CurSession.ObjectStore;
            var classification = (IGalvazoObject)store.NewObject("ProductClassification");
            IEAPProductFolderEntity library = service.NewProductFolder();
            library.Name = "产品库";
            Assert.True(library.Insert());
            classification.LinkToRoleBObject(1060, (IGalvazoObject)store.RetrieveObject(library.ClassID, library.ObjectID), null);
            // Each triple holds a code, a product name and a part name. For example, ZJ gives
            // product ZJ named 支架产品, part ZJ-01 named 支架, and drawing ZJ-01.exb whose title block
            // carries 支架 and ZJ-01.
            foreach (var names in new[] { new[] { "ZJ", "支架产品", "支架" }, new[] { "DB", "底板产品", "底板" } })
            {
                IEAPProductEntity product = service.NewProduct(names[0]);
                product.Name = names[1];
                Assert.True(product.Insert());
                library.LinkProduct(product);
                classification.LinkToRoleBObject(1061, (IGalvazoObject)store.RetrieveObject(product.ClassID, product.ObjectID), null);
                IEAPPartEntity part = service.NewPart(names[0] + "-01");
                part.Name = names[2];
                Assert.True(part.Insert());
                // The product-to-part link entity is created first and passed by ref to
                // SaveLinkToObject.
                IEAPEntityBase link = service.NewPrd2Part();
                Assert.True(product.SaveLinkToObject(part, ref link));
                Assert.NotNull(part.AttachFile(DrawingType.Drawing2D, Drawing(names[0] + "-01", names[2]), false, false));
            }
            // After logout the variables are cleared, so the test process keeps none of these
            // locations. Run sets its own copies only for the child process.
            service.Logout();
            foreach (var name in new[] { "PLMDataFolder", "EAPWorkDirectory", "EAPPath" })
                Environment.SetEnvironmentVariable(name, null);
        }

        /// <summary>
        /// Writes a small drawing XML into Folder/local, with the given name and code in its title
        /// block, and returns the full path. A second call with the same code overwrites the file.
        /// </summary>
        private string Drawing(string code, string name)
        {
            string file = Path.Combine(Directory.CreateDirectory(Path.Combine(Folder, "local")).FullName, code + ".exb");
            File.WriteAllText(file, "<EBDrawing version='16'><Title><Att Tag='图纸名称' Value='" + name + "'/><Att Tag='图纸编号' Value='" + code + "'/></Title><Frame/></EBDrawing>");
            return file;
        }

        public void Dispose()
        {
            // Only an IOException during deletion is swallowed. Any other exception propagates.
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }

    /// <summary>
    /// The desktop panel (012/013) as the older add-on's start docks it in the EB host stand-in, over
    /// the 2D facade and the PLM stand-in: each run logs in and works the panel's tabs and menus.
    /// </summary>
    [Collection("Desktop")]
    public partial class DesktopTests : IClassFixture<DesktopData>, IDisposable
    {
        /// <summary>
        /// These are tree paths as the host prints them: the node labels joined by slashes, then
        /// four spaces and the iteration number, which goes from 1 to 2 after a check-in.
        /// </summary>
        private const string Drawing = "[ZJ] 支架产品/[ZJ-01]支架/ZJ-01.exb    1";
        private const string FolderDrawing = "公共文档/图纸/DZ-02.exb    1";
        /// <summary>
        /// These two lines go before every script: the login command, then its dialog answer with
        /// user and password separated by a semicolon.
        /// </summary>
        private static readonly string[] Login = { "CX_SYDATO_LOGIN", "answer OK admin;admin" };
        /// <summary>
        /// xUnit builds a new class instance for each test, so each test gets its own randomly
        /// named run folder.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "desktoprun-" + Path.GetRandomFileName());

        public DesktopTests(DesktopData data)
        {
            // Only the data subfolder is copied. Work, eap and the other folders the host uses
            // start empty in each run folder.
            Copy(Path.Combine(data.Folder, "data"), Path.Combine(folder, "data"));
        }

        /// <summary>
        /// Copies recursively: files first, then each subdirectory under the same name. File.Copy
        /// throws if a target file already exists, and the new run folder has none.
        /// </summary>
        private static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (var file in Directory.GetFiles(from)) File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            foreach (var dir in Directory.GetDirectories(from)) Copy(dir, Path.Combine(to, Path.GetFileName(dir)));
        }

        /// <summary>The older add-on's CAD side, in 002's output folder beside its commands and the desktop panel.</summary>
        private static string AddOn
        {
            // The path is resolved from the test output folder three levels up, then down into the
            // actions project's Debug output.
            get { return Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../SYDATO.A5.CADIntegration.EB.Actions/bin/Debug/SYDATO.A5.CADIntegration.EB.Implement.dll")); }
        }

        /// <summary>
        /// Each call starts a fresh host process. Whatever one call leaves for the next is
        /// therefore only what the host writes under the run folder.
        /// </summary>
        private string Run(params string[] commands)
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            string addon = AddOn;
            // The host runs under mono, with --plm pointing at the run folder's eap/Config and
            // --addon at the add-on assembly. Each path is quoted because temp paths may contain
            // spaces.
            var start = new ProcessStartInfo("mono", $"\"{Path.Combine(bin, "EBHost.exe")}\" --plm \"{Path.Combine(folder, "eap", "Config")}\" --addon \"{addon}\"")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                StandardOutputEncoding = Encoding.UTF8,
                WorkingDirectory = folder,
            };
            // MONO_IOMAP=all lets Mono resolve paths case-insensitively and with backslashes. The
            // tests expect paths such as Config\temp~~ to work.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            start.EnvironmentVariables["PLMDataFolder"] = Path.Combine(folder, "data");
            start.EnvironmentVariables["EAPWorkDirectory"] = Path.Combine(folder, "work");
            start.EnvironmentVariables["EAPPath"] = Path.Combine(folder, "eap");
            // The all-users profile, the temp folder and Mono's registry all move into the run
            // folder, so settings written by one test cannot leak into another.
            // OptionsAreStoredAndReadBack reads its file from allusers.
            start.EnvironmentVariables["ALLUSERSPROFILE"] = Path.Combine(folder, "allusers");
            start.EnvironmentVariables["TMPDIR"] = Directory.CreateDirectory(Path.Combine(folder, "tmp")).FullName;
            start.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(folder, "registry");
            // A home of its own: Mono's file dialogs start in the folder the last run on this machine left in ~/.mono.
            start.EnvironmentVariables["HOME"] = Directory.CreateDirectory(Path.Combine(folder, "home")).FullName;
            using (var host = Process.Start(start))
            {
                // The writer uses UTF-8 without a byte order mark. With a BOM, the first command
                // line would start with extra bytes.
                var input = new StreamWriter(host.StandardInput.BaseStream, new UTF8Encoding(false));
                foreach (var line in Login.Concat(commands)) input.WriteLine(line);
                // Closing standard input ends the script, so the host reads end of input after the
                // last command.
                input.Close();
                // Standard error is read asynchronously while standard output is read to its end.
                // Reading the two streams synchronously one after the other can deadlock once the
                // host fills the unread pipe.
                var error = host.StandardError.ReadToEndAsync();
                string output = host.StandardOutput.ReadToEnd();
                // The wait lasts 180000 ms, which is three minutes, and then the host is killed.
                // Output read up to that point is still returned.
                if (!host.WaitForExit(180000)) host.Kill();
                // Error text is appended after the output. Carriage returns are removed so that
                // assertions can use "\n" alone.
                return (output + error.Result).Replace("\r", "");
            }
        }

        public void Dispose()
        {
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        [Fact]
        public void TreeMenusCheckOutCheckInAndCancelTheirDrawings()
        {
            string output = Run("click 产品结构", "select " + Drawing, "menu 文件出库", "menu 文件入库",
                "select [ZJ] 支架产品/[ZJ-01]支架", "menu 添加子零件", "answer OK 底座", "look",
                "click 文档树", "select " + FolderDrawing, "menu 文件出库", "menu 取消出库", "answer OK", "look", "quit");

            // The add-on's start docks the desktop control. This line shows the add-on loaded
            // before any menu ran.
            Assert.Contains("panel docked DesktopControl", output);
            // Checking out opens the file from the checkout~~ area of the run's eap/Config folder.
            Assert.Contains("opened " + Path.Combine(folder, "eap", "Config", "checkout~~"), output);
            // Checked in as the next iteration; the new part is stored under the part; the cancelled
            // check-out leaves iteration 1.
            Assert.Contains("node [ZJ] 支架产品/[ZJ-01]支架/ZJ-01.exb    2", output);
            Assert.Contains("node [ZJ] 支架产品/[ZJ-01]支架/[]底座", output);
            Assert.Contains("node 公共文档/图纸/DZ-02.exb    1\n> quit\nadd-on unloaded\n", output);
        }

        [Fact]
        public void CurrentDrawingOpenedFromTheTreeIsCheckedOutByTheHostCommand()
        {
            // "click " with an empty name selects the home tab, where the checked-out list 检出 is
            // shown.
            string output = Run("click 产品结构", "select " + Drawing, "menu 打开图档", "CX_SYDATO_CHECKOUT", "click ", "look", "quit");

            // The viewed copy closes and the checked-out copy opens in its place.
            Assert.Contains("closed " + Path.Combine(folder, "eap", "Config") + "\\temp~~", output);
            Assert.Contains("opened " + Path.Combine(folder, "eap", "Config", "checkout~~"), output);
            Assert.Contains("node 检出/ZJ-01.exb    1", output);
        }

        [Fact]
        public void HomeTabListsOpenedDrawingsCheckOutsAndFavouritesKeptForTheNextRun()
        {
            // A favourite and a check-out come from the document tree, and an opened drawing from
            // the product tree. All three should show on the home tab after "click ".
            string output = Run("click 文档树", "select " + FolderDrawing, "menu 收藏", "menu 文件出库",
                "click 产品结构", "select " + Drawing, "menu 打开图档", "click ", "look", "quit");

            Assert.Contains("node 我的共享/DZ-02.exb    1", output);
            Assert.Contains("node 历史打开资料/ZJ [支架产品]/ZJ-01.exb    1", output);
            Assert.Contains("node 检出/DZ-02.exb    1", output);

            // A second run in the same folder still lists the favourite, so it was stored between
            // runs.
            string again = Run("click ", "look", "quit");
            Assert.Contains("node 我的共享/DZ-02.exb    1", again);
        }

        [Fact]
        public void NewDrawingIsSavedThroughTheSaveDialogIntoTheChosenFolder()
        {
            // The script opens a new drawing and the save command, picks the target folder in the
            // save dialog with select, and gives the file name 新图 with answer OK.
            string output = Run("new", "CX_SYDATO_SAVE", "select 文档/公共文档/图纸", "answer OK 新图",
                "click 文档树", "select 公共文档/图纸/x", "look", "quit");

            Assert.Contains("dialog [保存到服务器]", output);
            Assert.Contains("node 公共文档/图纸/新图.exb    1", output);
        }

        [Fact]
        public void SearchListsTheDrawingsWhoseTextHoldsTheKeyAndOpensAResult()
        {
            string output = Run("type cmbSearch=ZJ", "press Enter", "click 搜索结果", "look",
                "select ZJ-01.exb", "menu 打开文件", "quit");

            Assert.Contains("item ZJ-01.exb | 支架 | admin", output);
            // DZ-02.exb does not contain the key ZJ in its text, so the search must not list it.
            Assert.DoesNotContain("item DZ-02.exb", output);
            Assert.Matches(@"opened .*ZJ-01\.exb", output);
        }

        [Fact]
        public void NodeMenusSaveTheCurrentDrawingIntoAPartDeleteADrawingAndPaste()
        {
            // The slash in the menu argument names an item of a submenu. The item's text carries
            // the current drawing's name, Drawing1.
            string output = Run("new", "click 产品结构", "select [ZJ] 支架产品/[ZJ-01]支架", "menu 添加文件/当前打开：Drawing1",
                "select " + Drawing, "menu 删除", "answer Yes",
                "click 文档树", "select " + FolderDrawing, "menu 复制", "select 公共文档", "menu 粘贴", "quit");
            // An "error:" prefix would mean one of the menu actions failed. The stored effects are
            // checked in the next run.
            Assert.DoesNotContain("error:", output);

            // The next run reads the stored data: the current drawing under the part, ZJ-01.exb
            // deleted, DZ-02 pasted to the root as well.
            string stored = Run("click 产品结构", "select [ZJ] 支架产品/[ZJ-01]支架/x", "look", "click 文档树", "select 公共文档/x", "look", "quit");
            Assert.Contains("node [ZJ] 支架产品/[ZJ-01]支架/Drawing1.exb    1", stored);
            Assert.DoesNotContain("ZJ-01.exb", stored);
            Assert.Contains("node 公共文档/DZ-02.exb    1", stored);
        }

        [Fact]
        public void OptionsAreStoredAndReadBack()
        {
            // The answer fields are server, port and format, separated by semicolons. Only server
            // and port are checked below.
            Run("CX_SYDATO_OPTION", "answer OK localhost;7001;dwg", "quit");

            // Read back as the panel reads it (012's DesktopConfigurationSerialize), from the add-on's folder.
            string file = Path.Combine(folder, "allusers", "SYDATO", "New SYDATO EB AddOn", "ConfigFile", "A5DesktopManagerConfiguration.data");
            // The panel's own serializer type is loaded by reflection from the add-on's folder, so
            // the file is read the way the panel reads it rather than parsed here.
            var desktop = System.Reflection.Assembly.LoadFrom(Path.Combine(Path.GetDirectoryName(AddOn), "SYDATO.A5.DesktopManager.dll"));
            object serializer = Activator.CreateInstance(desktop.GetType("SYDATO.A5.DesktopManager.Helper.DesktopConfigurationSerialize"), file);
            object stored = serializer.GetType().GetMethod("DeSerialize").Invoke(serializer, null);
            Assert.Equal("localhost", stored.GetType().GetProperty("ServerIP").GetValue(stored));
            // Both values are compared as boxed objects, so this passes only if ServerPort holds
            // an int equal to 7001.
            Assert.Equal(7001, stored.GetType().GetProperty("ServerPort").GetValue(stored));
        }
    }
}
