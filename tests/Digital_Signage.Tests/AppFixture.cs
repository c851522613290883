using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Digital_Signage;
using Digital_Signage.DAL;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Digital_Signage.Tests
{
    [CollectionDefinition("App")]
    public class AppCollection : ICollectionFixture<AppFixture>
    {
    }

    /// <summary>
    /// One run of the program for all tests: ApplicationData in a temporary folder, the service
    /// stand-in started on a free port with data made here, and MainProgram running on a UI
    /// thread of its own, opened on stored settings for location "loc1", as Program.Main opens it.
    /// </summary>
    public class AppFixture : IDisposable
    {
        public readonly string Root = Path.Combine(Path.GetTempPath(), "ds-tests-" + Guid.NewGuid().ToString("N"));
        public string DataFolder { get { return Path.Combine(Root, "server-data"); } }
        public string Location { get { return Path.Combine(DataFolder, "loc1"); } }
        public string SlidesFolder { get { return Path.Combine(Root, "slides"); } }
        public string ApiUrl { get; private set; }
        public MainProgram Form { get; private set; }

        private Process server;

        public AppFixture()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Root, "config"));
            Environment.SetEnvironmentVariable("HOME", Root); // Mono's registry lives in ~/.mono
            MakeServerData();
            StartServer();

            Directory.CreateDirectory(SettingsHelper.EnsureAppDataFolder());
            new DigitalSignageSettings
            {
                ApiUrl = ApiUrl,
                ApiAuthCode = "loc1",
                SlidesFolder = SlidesFolder,
                MinutesBetweenSyncs = 5,
                SecondsBetweenInformationBarSyncs = 30,
                LoadChromeOnLaunch = false,
                AutoMinimiseToTray = true
            }.Save();

            var loaded = new ManualResetEvent(false);
            var uiThread = new Thread(() =>
            {
                Form = new MainProgram();
                Form.Load += (s, e) => loaded.Set();
                Application.Run(Form);
            });
            uiThread.SetApartmentState(ApartmentState.STA);
            uiThread.IsBackground = true;
            uiThread.Start();
            Assert.True(loaded.WaitOne(60000), "the form did not load");

            // The start syncs slides and information bar and reports to the server; then the timer
            // is stopped so that each test drives the jobs itself.
            WaitFor(() => SlideLog.Contains("Next slide sync time") && InfoBarLog.Contains("Next information bar sync time")
                && Directory.Exists(Path.Combine(Location, "devices")), 60);
            Thread.Sleep(1000);
            var timer = (System.Threading.Timer)Private(Form, "timer");
            timer.Change(Timeout.Infinite, Timeout.Infinite);
        }

        private void MakeServerData()
        {
            Write(Path.Combine(DataFolder, "index.htm"), "<html><script>load('slides.xml')</script></html>");
            Write(Path.Combine(Location, "slides", "1 First", "index.html"), "first slide");
            Write(Path.Combine(Location, "slides", "2 Second", "index.html"), "second slide");
            Write(Path.Combine(Location, "slides", "2 Second", "img", "old.txt"), "to be removed");
            Write(Path.Combine(Location, "informationBar.xml"), "<InformationBarItems xmlns=\"http://tempuri.org/\"><Items>"
                + "<InformationBarItem><Text>Hello</Text><ImageSrc>bar.png</ImageSrc></InformationBarItem>"
                + "<InformationBarItem><Text>World</Text></InformationBarItem></Items></InformationBarItems>");
            Write(Path.Combine(Location, "informationBar", "bar.png"), "png");
            Write(Path.Combine(Location, "images", "a.jpg"), "image a");
            Write(Path.Combine(Location, "images", "b.jpg"), "image b");
            Write(Path.Combine(DataFolder, "loc2", "slides", "5 Only", "index.html"), "only slide");
        }

        public static void Write(string path, string text)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
        }

        private void StartServer()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            string repo = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(repo, "Digital_Signage.sln")))
                repo = Path.GetDirectoryName(repo.TrimEnd('/'));
            string dll = Directory.GetFiles(Path.Combine(repo, "stubs", "DigitalSignageServer", "bin"), "DigitalSignageServer.dll", SearchOption.AllDirectories).First();
            server = Process.Start(new ProcessStartInfo("dotnet", "\"" + dll + "\" \"" + DataFolder + "\" " + port) { UseShellExecute = false });
            ApiUrl = "http://127.0.0.1:" + port + "/modules/digitalsignage/webservice/digitalsignage.asmx";
            WaitFor(() =>
            {
                try { new WebClient().DownloadString("http://127.0.0.1:" + port + "/Modules/DigitalSignage/DownloadIndex.ashx"); return true; }
                catch (WebException) { return false; }
            }, 60);
        }

        public string SlideLog { get { return Text(Form, "txtSlideLog"); } }
        public string InfoBarLog { get { return Text(Form, "txtInfoBarLog"); } }

        /// <summary>
        /// The text of a control of the form, read on the UI thread.
        /// </summary>
        public string Text(MainProgram form, string name)
        {
            return Ui(() => ((Control)Private(form, name)).Text);
        }

        public T Ui<T>(Func<T> func)
        {
            return (T)Form.Invoke(func);
        }

        public void Ui(Action action)
        {
            Form.Invoke(action);
        }

        public static object Private(object target, string name)
        {
            var type = target as Type ?? target.GetType();
            var field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static);
            return field.GetValue(target is Type ? null : target);
        }

        public static object Call(object target, string name, params object[] args)
        {
            var type = target as Type ?? target.GetType();
            return type.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
                .Invoke(target is Type ? null : target, args);
        }

        public static void WaitFor(Func<bool> condition, int seconds)
        {
            var end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out waiting");
                Thread.Sleep(200);
            }
        }

        public void Dispose()
        {
            try { server.Kill(); } catch (InvalidOperationException) { }
            try { Directory.Delete(Root, true); } catch (IOException) { }
        }
    }
}
