/*
 * Tests the signage mode of the main form against the shared App fixture. The fixture supplies a
 * form that has already started, a local web server on port 8080, a slides folder filled by the
 * start-up sync, and a folder that stands in for the server. Most tests either read what that
 * start-up produced or change the shared form's settings and save them back in finally, so later
 * tests see the same state. Others point XDG_CONFIG_HOME elsewhere or reset UpdateHelper's static
 * tokens, and they restore these afterwards because the collection shares them.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Digital_Signage;
using Digital_Signage.DAL;
using Digital_Signage.DigitalSignageWebService;
using Xunit;

namespace Digital_Signage.Tests
{
    [Collection("App")]
    public class SignageTests
    {
        private readonly AppFixture app;

        public SignageTests(AppFixture app)
        {
            this.app = app;
        }

        private string Local(string path)
        {
            // Slide paths are resolved against the fixture's local slides folder, where the app
            // writes what it downloads.
            return Path.Combine(app.SlidesFolder, path);
        }

        [Fact]
        public void StartOpensTheSettingsTabWithTheStoredSettingsAndStartsTheLocalServer()
        {
            // In signage mode the form opens on the settings tab, index 1, and its header reads
            // "Settings".
            Assert.Equal(1, app.Ui(() => ((TabControl)AppFixture.Private(app.Form, "MainTabs")).SelectedIndex));
            Assert.Equal("Settings", app.Text(app.Form, "lblLogs"));
            // The URL box shows only the site; the web-service path of the stored ApiUrl is
            // stripped off.
            Assert.Equal(app.ApiUrl.Replace("/modules/digitalsignage/webservice/digitalsignage.asmx", ""), app.Text(app.Form, "txtApiUrl"));
            Assert.Equal("loc1", app.Text(app.Form, "txtApiAuthCode"));
            Assert.Contains("Window App Loaded - v4.0.0, 20-09-2024", app.SlideLog);
            Assert.Contains("Webserver started on http://localhost:8080/", app.SlideLog);
        }

        [Fact]
        public void FirstStartWithoutASettingsFileOpensWithDefaults()
        {
            var config = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            // Pointing the config folder at a directory with no settings file makes this form
            // start on defaults: an empty URL and 5 minutes between syncs.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(app.Root, "no-settings"));
            try
            {
                var form = app.Ui(() => new MainProgram());
                Assert.Equal("", app.Text(form, "txtApiUrl"));
                Assert.Equal("5", app.Text(form, "txtMinutesBetweenSyncs"));
                app.Ui(() => form.Dispose());
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
                // A new MainProgram takes over these static references, so they are pointed back
                // at the shared form.
                UpdateHelper.mainProgram = app.Form;
                SendDataHelper.mainProgram = app.Form;
            }
        }

        [Fact]
        public void SavingTheSettingsTabStoresItAndAChangedAuthCodeClearsTheLogin()
        {
            var typed = new KeyPressEventArgs('a');
            AppFixture.Call(app.Form, "txtMinutesBetweenSyncs_KeyPress", null, typed);
            // A letter typed in the minutes box is marked handled, so it never reaches the text.
            Assert.True(typed.Handled);

            var original = SettingsHelper.LoadSettings();
            try
            {
                app.Form.settings.ApiUsername = "stored user";
                app.Ui(() =>
                {
                    ((TextBox)AppFixture.Private(app.Form, "txtApiUrl")).Text = " signage.example.org ";
                    ((TextBox)AppFixture.Private(app.Form, "txtApiAuthCode")).Text = "other";
                    ((TextBox)AppFixture.Private(app.Form, "txtMinutesBetweenSyncs")).Text = "";
                    ((TextBox)AppFixture.Private(app.Form, "txtSecondsBetweenInformationBarSyncs")).Text = "12";
                    ((MyCheckbox)AppFixture.Private(app.Form, "chkLoadChromeOnLaunch")).Checked = true;
                    // Saving trims the host and adds the https scheme and web-service path. An
                    // empty minutes box falls back to 5, and the changed auth code clears the
                    // stored username.
                    AppFixture.Call(app.Form, "btnSaveSettings_Click", null, null);
                });

                var saved = SettingsHelper.LoadSettings();
                Assert.Equal("https://signage.example.org/modules/digitalsignage/webservice/digitalsignage.asmx", saved.ApiUrl);
                Assert.Equal("other", saved.ApiAuthCode);
                Assert.Equal("", saved.ApiUsername);
                Assert.Equal(5, saved.MinutesBetweenSyncs);
                Assert.Equal(12, saved.SecondsBetweenInformationBarSyncs);
                Assert.True(saved.LoadChromeOnLaunch);
                Assert.Contains("Saved settings", app.SlideLog);
            }
            finally
            {
                // The original values are typed back and saved through the same button, so the
                // shared form and the settings file match the fixture again.
                app.Ui(() =>
                {
                    ((TextBox)AppFixture.Private(app.Form, "txtApiUrl")).Text = original.ApiUrl.Replace("/modules/digitalsignage/webservice/digitalsignage.asmx", "");
                    ((TextBox)AppFixture.Private(app.Form, "txtApiAuthCode")).Text = original.ApiAuthCode;
                    ((TextBox)AppFixture.Private(app.Form, "txtMinutesBetweenSyncs")).Text = "5";
                    ((TextBox)AppFixture.Private(app.Form, "txtSecondsBetweenInformationBarSyncs")).Text = "30";
                    ((MyCheckbox)AppFixture.Private(app.Form, "chkLoadChromeOnLaunch")).Checked = false;
                    AppFixture.Call(app.Form, "btnSaveSettings_Click", null, null);
                });
            }
        }

        [Fact]
        public void StartSyncDownloadsBothSlidesAndWritesSlidesXmlAndIndex()
        {
            // These files come from the sync the fixture ran at start-up and not from a call in
            // this test.
            Assert.StartsWith("first slide", File.ReadAllText(Local("1/index.html")));
            Assert.Equal("second slide", File.ReadAllText(Local("2/index.html")));
            var slidesXml = File.ReadAllText(Local("slides.xml"));
            Assert.Contains("<SlideId>1</SlideId>", slidesXml);
            Assert.Contains("<SlideId>2</SlideId>", slidesXml);
            // The generated index page loads the slide list from slides.xml.
            Assert.Contains("slides.xml", File.ReadAllText(Local("index.htm")));
            Assert.Contains("2 slides downloaded", app.SlideLog);
        }

        [Fact]
        public void LaterSyncFetchesOnlyTheChangesOfASlideAlreadyThere()
        {
            // The pause makes the edits below happen at a later time than the previous sync.
            System.Threading.Thread.Sleep(2000);
            // On the server side the slide folders are named by id and title, while the local
            // copies are named by id only.
            AppFixture.Write(Path.Combine(app.Location, "slides", "1 First", "index.html"), "first slide, changed");
            File.Delete(Path.Combine(app.Location, "slides", "2 Second", "img", "old.txt"));

            UpdateHelper.DoUpdate(app.Form.settings, DateTime.Now);

            // Slide 1 already exists locally, so only its changed files are fetched. The file
            // deleted on the server is removed locally too.
            Assert.Contains("Downloading First (partial download)", app.SlideLog);
            Assert.Equal("first slide, changed", File.ReadAllText(Local("1/index.html")));
            Assert.False(File.Exists(Local("2/img/old.txt")));
            Assert.Contains("2 slides updated", app.SlideLog);
        }

        [Fact]
        public void UnknownAuthCodeIsLoggedAndNothingIsDownloaded()
        {
            var settings = new DigitalSignageSettings { ApiUrl = app.ApiUrl, ApiAuthCode = "unknown", UniqueDeviceId = "win_test", SlidesFolder = Path.Combine(app.Root, "unknown") };
            Directory.CreateDirectory(settings.SlidesFolder);
            // The cached token and the stored auth error are cleared so that this sync really asks
            // the server, and they are cleared again in finally for the tests that follow.
            UpdateHelper.ResetToken(UpdateHelper.SyncType.DigitalSignage);
            UpdateHelper.ResetGetAuthTokenErrorMessageAndTime(UpdateHelper.SyncType.DigitalSignage);
            try
            {
                UpdateHelper.DoUpdate(settings, DateTime.Now);
                Assert.Contains("Cannot get an auth token - Invalid auth code", app.SlideLog);
                // A failed token request stops the sync before any slide folder is created.
                Assert.Empty(Directory.GetDirectories(settings.SlidesFolder));
            }
            finally
            {
                UpdateHelper.ResetToken(UpdateHelper.SyncType.DigitalSignage);
                UpdateHelper.ResetGetAuthTokenErrorMessageAndTime(UpdateHelper.SyncType.DigitalSignage);
            }
        }

        [Fact]
        public void FoldersNoLongerScheduledAreFlaggedAndDeletedThirtyMinutesLater()
        {
            var config = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            // A separate config folder keeps this sync with the loc2 auth code from touching the
            // shared settings file.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(app.Root, "loc2-config"));
            var settings = new DigitalSignageSettings { ApiUrl = app.ApiUrl, ApiAuthCode = "loc2", SlidesFolder = Path.Combine(app.Root, "slides2") };
            // Folder 99 is not in loc2's slide list, so the sync treats it as left over.
            Directory.CreateDirectory(Path.Combine(settings.SlidesFolder, "99"));
            UpdateHelper.ResetToken(UpdateHelper.SyncType.DigitalSignage);
            try
            {
                UpdateHelper.DoUpdate(settings, DateTime.Now);
                Assert.True(File.Exists(Path.Combine(settings.SlidesFolder, "5", "index.html")));
                // The first sync does not delete the unscheduled folder at once; it only records
                // it in the flagged list with the current time.
                Assert.True(Directory.Exists(Path.Combine(settings.SlidesFolder, "99")));
                var flagged = (System.Collections.Generic.Dictionary<string, DateTime>)AppFixture.Private(typeof(UpdateHelper), "foldersToDeleteAndDateFlaggedToDelete");

                // A failed slide list request flags no slide folder.
                var tokens = (System.Collections.Generic.Dictionary<UpdateHelper.SyncType, AuthToken>)AppFixture.Private(typeof(UpdateHelper), "_authTokens");
                // A token the server rejects makes the slide list request fail. A failed request
                // must not be read as an empty schedule, so folder 5 must not be flagged.
                tokens[UpdateHelper.SyncType.DigitalSignage] = new AuthToken { token = "unknown", expiryDate = DateTime.Now.AddHours(1) };
                UpdateHelper.DoUpdate(settings, DateTime.Now);
                Assert.DoesNotContain(flagged.Keys, k => k.EndsWith("\\5\\"));
                UpdateHelper.ResetToken(UpdateHelper.SyncType.DigitalSignage);

                var key = flagged.Keys.Single(k => k.Contains("99"));
                // Backdating the flag by 30 minutes makes the next sync delete folder 99 while it
                // keeps the scheduled folder 5.
                flagged[key] = DateTime.Now.AddMinutes(-30);
                UpdateHelper.DoUpdate(settings, DateTime.Now);
                Assert.False(Directory.Exists(Path.Combine(settings.SlidesFolder, "99")));
                Assert.True(Directory.Exists(Path.Combine(settings.SlidesFolder, "5")));
                Assert.Contains("1 folder deleted", app.SlideLog);
            }
            finally
            {
                UpdateHelper.ResetToken(UpdateHelper.SyncType.DigitalSignage);
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
            }
        }

        [Fact]
        public void InformationBarIsWrittenWithLocalImagesAndEmptiedWhenDisabled()
        {
            var xml = File.ReadAllText(Local("informationBar.xml"));
            // Information bar images are downloaded into the slides folder, and the XML points
            // them at the local web server.
            Assert.Contains("<ImageSrc>http://localhost:8080/informationBar/bar.png</ImageSrc>", xml);
            Assert.Contains("<Text>World</Text>", xml);
            Assert.True(File.Exists(Local("informationBar/bar.png")));
            Assert.Contains("Information bar updated", app.InfoBarLog);

            try
            {
                app.Ui(() =>
                {
                    ((MyCheckbox)AppFixture.Private(app.Form, "chkDisableInfoBar")).Checked = true;
                    // Saving with the bar disabled replaces the XML with an empty item list and
                    // hides the bar's log box.
                    AppFixture.Call(app.Form, "btnSaveSettings_Click", null, null);
                });
                Assert.Equal("<InformationBarItems><Items /></InformationBarItems>", File.ReadAllText(Local("informationBar.xml")));
                Assert.False(app.Ui(() => ((TextBox)AppFixture.Private(app.Form, "txtInfoBarLog")).Visible));
            }
            finally
            {
                app.Ui(() =>
                {
                    ((MyCheckbox)AppFixture.Private(app.Form, "chkDisableInfoBar")).Checked = false;
                    // The bar is enabled and saved again so the shared form and settings are back
                    // to what the fixture started with.
                    AppFixture.Call(app.Form, "btnSaveSettings_Click", null, null);
                });
            }
        }

        [Fact]
        public void DeviceReportReachesTheServerAndAQueuedUpdateSettingsCommandIsSaved()
        {
            var settings = app.Form.settings;
            // The file queues an update_settings command on the server side, setting 7 minutes
            // between syncs, which the device receives when it sends its report.
            AppFixture.Write(Path.Combine(app.Location, "commands", "update_settings.json"),
                "{\"ApiUrl\":\"" + settings.ApiUrl + "\",\"ApiAuthCode\":\"loc1\",\"SlidesFolder\":\"" + settings.SlidesFolder
                + "\",\"MinutesBetweenSyncs\":7,\"SecondsBetweenInformationBarSyncs\":30,\"LoadChromeOnLaunch\":false,\"DisableInformationBar\":false}");
            try
            {
                // One call sends the device data, with the slide log lines, and picks up the
                // queued command.
                SendDataHelper.SendDataToServer(settings, new System.Collections.Generic.List<string> { "slide log line" }, new System.Collections.Generic.List<string>());

                var deviceData = File.ReadAllText(Path.Combine(app.Location, "devices", settings.UniqueDeviceId, "deviceData.json"));
                Assert.Contains("\"AppVersion\":\"v4.0.0\"", deviceData);
                Assert.Contains("slide log line", deviceData);
                Assert.Contains("update_settings", File.ReadAllText(Path.Combine(app.Location, "devices", settings.UniqueDeviceId, "availableCommands.json")));
                // The command is applied to the form later, not in the send call, so the test
                // waits for the minutes box to show 7.
                AppFixture.WaitFor(() => app.Text(app.Form, "txtMinutesBetweenSyncs") == "7", 10);
                Assert.Equal(7, SettingsHelper.LoadSettings().MinutesBetweenSyncs);
                // A command that has been fetched is removed from the server's queue.
                Assert.False(File.Exists(Path.Combine(app.Location, "commands", "update_settings.json")));
            }
            finally
            {
                app.Ui(() =>
                {
                    ((TextBox)AppFixture.Private(app.Form, "txtMinutesBetweenSyncs")).Text = "5";
                    // The minutes are set back to 5 through the save button, which also rewrites
                    // the settings file.
                    AppFixture.Call(app.Form, "btnSaveSettings_Click", null, null);
                });
            }
        }

        [Fact]
        public void LocalServerServesTheSlidesFolderOnly()
        {
            AppFixture.Write(Local("my file.txt"), "hello");
            AppFixture.Write(Path.Combine(app.Root, "secret.txt"), "secret");
            var video = Enumerable.Range(0, 200000).Select(i => (byte)i).ToArray();
            File.WriteAllBytes(Local("clip.mp4"), video);
            var client = new WebClient();

            // The server decodes %20 and ignores the query and fragment when it maps the URL to a
            // file.
            Assert.Equal("hello", client.DownloadString("http://localhost:8080/my%20file.txt?v=2#top"));
            // An encoded path that climbs out of the slides folder gets an empty body instead of
            // the file above it.
            Assert.Equal("", client.DownloadString("http://localhost:8080/..%2Fsecret.txt"));
            // The keep-alive path answers with a single dot and serves no file.
            Assert.Equal(".", client.DownloadString("http://localhost:8080/keepLocalConnectionAlive"));
            // A 200000-byte file whose bytes cycle through 0 to 255 must come back byte for byte.
            Assert.Equal(video, client.DownloadData("http://localhost:8080/clip.mp4"));
        }

        [Fact]
        public void SecondsSinceLastRequestAreWholeSeconds()
        {
            WebServer.LastRequestTime = DateTime.Now.AddSeconds(-42);
            // The result is in whole seconds; the range allows for a tick passing between the set
            // and the read.
            Assert.InRange(WebServer.GetSecondsSinceLastRequest(), 42, 43);
            WebServer.LastRequestTime = DateTime.MinValue;
            // With no request recorded, the result is int.MaxValue.
            Assert.Equal(int.MaxValue, WebServer.GetSecondsSinceLastRequest());
        }

        [Fact]
        public void LaunchBrowserStartsChromeInKioskModeOnTheLocalIndex()
        {
            var bin = Path.Combine(app.Root, "bin");
            var record = Path.Combine(app.Root, "chrome-args.txt");
            // The fake chrome.exe is a shell script that writes the arguments it receives to a
            // file, so the launch can be checked.
            AppFixture.Write(Path.Combine(bin, "chrome.exe"), "#!/bin/sh\necho \"$@\" > '" + record + "'\n");
            System.Diagnostics.Process.Start("chmod", "+x \"" + Path.Combine(bin, "chrome.exe") + "\"").WaitForExit();
            var path = Environment.GetEnvironmentVariable("PATH");
            // The fake binary's folder goes first on a colon-separated PATH, so it is found before
            // any other chrome.
            Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            try
            {
                UpdateHelper.LaunchBrowser();
                // The browser is started as a separate process, so the test waits for its argument
                // file.
                AppFixture.WaitFor(() => File.Exists(record) && File.ReadAllText(record).Length > 0, 10);
                var args = File.ReadAllText(record);
                Assert.Contains("--kiosk", args);
                Assert.Contains("http://localhost:8080/index.htm", args);
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }

        [Fact]
        public void HeaderDragAndTrayMinimiseAndRestoreWork()
        {
            app.Ui(() =>
            {
                // A mouse move with the left button held runs the header's drag handler.
                AppFixture.Call(app.Form, "pnlHeader_MouseMove", null, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                // Minimising hides the form and shows the tray icon. A double-click on the icon
                // restores a normal window and hides the icon again.
                AppFixture.Call(app.Form, "MinimizeToTray");
                Assert.False(app.Form.Visible);
                Assert.True(((NotifyIcon)AppFixture.Private(app.Form, "trayIcon")).Visible);
                AppFixture.Call(app.Form, "trayIcon_MouseDoubleClick", null, null);
                Assert.True(app.Form.Visible);
                Assert.Equal(FormWindowState.Normal, app.Form.WindowState);
                Assert.False(((NotifyIcon)AppFixture.Private(app.Form, "trayIcon")).Visible);
            });
        }
    }
}
