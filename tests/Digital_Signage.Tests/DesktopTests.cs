/*
 * Runs the main form in desktop mode against a temporary program-data folder and checks the
 * desktop settings tab, the start to the tray, the tab chosen for an msi install, image sync,
 * wallpaper and login-screen rotation, and the screensaver redirect. The constructor uses
 * reflection to point three private static paths of LockScreenAndDesktopBackgroundHelper into that
 * folder, then switches the static app mode to Desktop. Dispose switches the mode back to
 * DigitalSignage and points the UpdateHelper and SendDataHelper statics at the fixture's shared
 * form again. Forms built here take those statics over, and the App collection shares them with
 * the other test classes.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Digital_Signage;
using Digital_Signage.DAL;
using Microsoft.Win32;
using Xunit;

namespace Digital_Signage.Tests
{
    /// <summary>
    /// Desktop mode (started with /desktop), its folders pointed at a temporary folder.
    /// </summary>
    [Collection("App")]
    public class DesktopTests : IDisposable
    {
        private readonly AppFixture app;
        private readonly string programData;

        public DesktopTests(AppFixture app)
        {
            this.app = app;
            // All three redirected paths live under this folder inside the fixture's root, so the
            // tests never touch the real machine-wide image folders.
            programData = Path.Combine(app.Root, "programdata");
            // Each entry is a private field name and, after the colon, a file or folder name that
            // is combined with programData.
            foreach (var path in new[] { "ImageFolderPath_DesktopBackground:DesktopBackground", "ImageFolderPath_LockScreen:LockScreen", "ImageFilePath_LoginScreen:LoginScreen.jpg" })
            {
                var field = typeof(LockScreenAndDesktopBackgroundHelper).GetField(path.Split(':')[0], System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
                field.SetValue(null, Path.Combine(programData, path.Split(':')[1]));
            }
            // The mode is static and is read when a MainProgram is built, so it must be set before
            // any form is created in these tests.
            SettingsHelper.APP_MODE = UpdateHelper.AppMode.Desktop;
        }

        public void Dispose()
        {
            SettingsHelper.APP_MODE = UpdateHelper.AppMode.DigitalSignage;
            // The forms built in this class replace these static references, so they are pointed
            // back at the shared fixture form for the tests that follow.
            UpdateHelper.mainProgram = app.Form;
            SendDataHelper.mainProgram = app.Form;
        }

        private MainProgram NewDesktopForm()
        {
            // The form is built on the fixture's UI thread because its controls must be created on
            // the thread that later reads them.
            return app.Ui(() => new MainProgram());
        }

        [Fact]
        public void DesktopSettingsTabMovesHiddenSectionsClampsUnitBoxesAndSaves()
        {
            var form = NewDesktopForm();
            app.Ui(() =>
            {
                // In desktop mode the form opens on tab index 2, the desktop settings tab, and not
                // on the signage settings tab.
                Assert.Equal(2, ((TabControl)AppFixture.Private(form, "MainTabs")).SelectedIndex);
                // These are the layout positions the form stored before it moved any section, so
                // they give the baseline for the label offsets checked below.
                var original = ((Dictionary<string, Dictionary<string, Point>>)AppFixture.Private(form, "originalDesktopSettingControlLocations"))["LockScreen"]["lblLockScreen"];
                ((MyCheckbox)AppFixture.Private(form, "chkDesktopBackground")).Checked = true;
                ((MyCheckbox)AppFixture.Private(form, "chkScreensaver")).Checked = false;
                // With the desktop background shown and the screensaver hidden, the lock screen
                // label sits 103 pixels above its stored position, and the random-start label
                // names the desktop background.
                Assert.Equal(original.Y - 103, ((Label)AppFixture.Private(form, "lblLockScreen")).Location.Y);
                Assert.Equal("Random start (Desktop background)", ((Label)AppFixture.Private(form, "lblRandomStart")).Text);
                ((MyCheckbox)AppFixture.Private(form, "chkDesktopBackground")).Checked = false;
                // Also hiding the desktop background section lifts the label another 108 pixels,
                // to 211 above its stored position.
                Assert.Equal(original.Y - 103 - 108, ((Label)AppFixture.Private(form, "lblLockScreen")).Location.Y);
                ((MyCheckbox)AppFixture.Private(form, "chkDesktopBackground")).Checked = true;

                ((TextBox)AppFixture.Private(form, "txtDesktopSiteUrl")).Text = "desktop.example.org";
                ((TextBox)AppFixture.Private(form, "txtDesktopBackgroundAuthCode")).Text = "loc1";
                ((TextBox)AppFixture.Private(form, "txtDesktopBackgroundSecondsBetweenImages")).Text = "3";
                // Each lost-focus handler is called directly, and it rewrites its box with a unit
                // and clamps the value: 3 seconds rises to 5 and 500 minutes falls to 300.
                AppFixture.Call(form, "txtDesktopBackgroundSecondsBetweenImagesLostFocus", null, null);
                ((TextBox)AppFixture.Private(form, "txtDesktopMinutesBetweenSyncs")).Text = "500";
                AppFixture.Call(form, "txtDesktopMinutesBetweenSyncsLostFocus", null, null);
                ((TextBox)AppFixture.Private(form, "txtScreensaverSecondsBetweenInformationBarSyncs")).Text = "x";
                // A value that is not a number becomes 10 seconds, which is checked after the
                // save.
                AppFixture.Call(form, "txtScreensaverSecondsBetweenInformationBarSyncsLostFocus", null, null);
                AppFixture.Call(form, "btnSaveSettings_Click", null, null);
                // The form is disposed inside the UI call, yet the texts checked below are still
                // read from its controls.
                form.Dispose();
            });
            Assert.Equal("5 seconds", app.Text(form, "txtDesktopBackgroundSecondsBetweenImages"));
            Assert.Equal("300 minutes", app.Text(form, "txtDesktopMinutesBetweenSyncs"));
            Assert.Equal("10 seconds", app.Text(form, "txtScreensaverSecondsBetweenInformationBarSyncs"));

            var saved = SettingsHelper.LoadSettings();
            // The bare host typed in the site box is saved as a full https web-service address.
            Assert.Equal("https://desktop.example.org/modules/digitalsignage/webservice/digitalsignage.asmx", saved.ApiUrl);
            Assert.True(saved.DesktopBackground);
            Assert.Equal("loc1", saved.DesktopBackgroundApiAuthCode);
            Assert.Equal(5, saved.DesktopBackgroundSecondsBetweenImages);
            Assert.Equal(300, saved.MinutesBetweenSyncs);
            // In desktop mode the saved slides folder is the screensaver slides path and not a
            // folder taken from the form.
            Assert.Equal(LockScreenAndDesktopBackgroundHelper.SlidesFolderPath_Screensaver, saved.SlidesFolder);
        }

        [Fact]
        public void DesktopStartGoesToTheTrayAndTheIconOpensTheSettings()
        {
            // AutoMinimiseToTray is what makes Load hide the form, so it must be saved before the
            // form is constructed.
            new DigitalSignageSettings { AutoMinimiseToTray = true }.Save(); // no sync job, no local server
            MainProgram form = null;
            var created = new ManualResetEvent(false);
            // The form gets its own STA thread and message loop because Load, and with it the move
            // to the tray, only runs once Application.Run shows the form.
            var uiThread = new Thread(() =>
            {
                form = new MainProgram();
                created.Set();
                Application.Run(form); // as Program.Main starts it: Load minimises to the tray
            });
            uiThread.SetApartmentState(ApartmentState.STA);
            // As a background thread it cannot keep the test process alive if the form never
            // closes.
            uiThread.IsBackground = true;
            uiThread.Start();
            Assert.True(created.WaitOne(30000), "the form was not created");

            // Posted, with a bounded wait: a UI thread hung in Load or in the tray's double-click
            // fails the test instead of hanging the run.
            Func<Func<object>, object> onUi = func =>
            {
                // BeginInvoke needs a window handle, so every call waits until the handle exists.
                AppFixture.WaitFor(() => form.IsHandleCreated, 30);
                var result = form.BeginInvoke(func);
                Assert.True(result.AsyncWaitHandle.WaitOne(10000), "the window thread hangs");
                return form.EndInvoke(result);
            };
            try
            {
                // The form is hidden and the tray icon visible only after Load has run, so this is
                // polled instead of checked once.
                AppFixture.WaitFor(() => (bool)onUi(() => !form.Visible && ((NotifyIcon)AppFixture.Private(form, "trayIcon")).Visible), 10);

                onUi(() => AppFixture.Call(form, "trayIcon_MouseDoubleClick", null, null));
                Assert.True((bool)onUi(() => form.Visible && form.WindowState == FormWindowState.Normal));
                // A double-click on the tray icon restores a normal-sized window on the desktop
                // settings tab, index 2.
                Assert.Equal(2, onUi(() => ((TabControl)AppFixture.Private(form, "MainTabs")).SelectedIndex));
            }
            finally
            {
                // Close is posted to the form's own thread, which ends Application.Run and lets
                // that thread finish.
                form.BeginInvoke((Action)form.Close);
            }
        }

        [Fact]
        public void MsiInstallOpensOnTheLogs()
        {
            // An InstallMethod value of "msi" in this machine-wide key makes a new desktop form
            // open on the logs tab.
            var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\EvverexWebviewPlayer");
            key.SetValue("InstallMethod", "msi");
            try
            {
                var form = NewDesktopForm();
                // Index 0 is the logs tab, and the header label reads "Logs" in place of the
                // settings title.
                Assert.Equal(0, app.Ui(() => ((TabControl)AppFixture.Private(form, "MainTabs")).SelectedIndex));
                Assert.Equal("Logs", app.Text(form, "lblLogs"));
                app.Ui(() => form.Dispose());
            }
            finally
            {
                // The value is removed again so that forms built by later tests open on their
                // usual tab.
                key.DeleteValue("InstallMethod");
            }
        }

        [Fact]
        public void DesktopImageSyncDownloadsNewImagesAndDeletesExtraOnes()
        {
            // The folder is emptied first so that the download and delete counts below come only
            // from this test.
            if (Directory.Exists(Path.Combine(programData, "DesktopBackground")))
                Directory.Delete(Path.Combine(programData, "DesktopBackground"), true);
            // The stale file is not in the server's list, so the sync must delete it. That one
            // deletion sits next to the server's two downloaded images.
            AppFixture.Write(Path.Combine(programData, "DesktopBackground", "stale.jpg"), "not on the server");
            var settings = new DigitalSignageSettings { ApiUrl = app.ApiUrl, DesktopBackgroundApiAuthCode = "loc1", UniqueDeviceId = "win_desktop" };
            // The token is fetched for the DesktopBackground sync type, which is the same type the
            // image update below uses.
            var token = UpdateHelper.GetAuthToken(settings, UpdateHelper.SyncType.DesktopBackground);

            var result = LockScreenAndDesktopBackgroundHelper.UpdateImagesFromServer(token.token, settings, UpdateHelper.SyncType.DesktopBackground);

            Assert.True(result.Success);
            Assert.Equal(2, result.ImagesDownloaded);
            Assert.Equal(1, result.ImagesDeleted);
            Assert.Equal("image a", File.ReadAllText(Path.Combine(programData, "DesktopBackground", "a.jpg")));
            Assert.False(File.Exists(Path.Combine(programData, "DesktopBackground", "stale.jpg")));

            // The timed sync runs with the desktop background on and the lock screen off.
            File.Delete(Path.Combine(programData, "DesktopBackground", "a.jpg"));
            var form = NewDesktopForm();
            form._settings = settings;
            settings.DesktopBackground = true;
            // Clearing updateImmediately makes the timer event below run through its scheduled
            // path.
            typeof(MainProgram).GetField("updateImmediately", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(form, false);
            // Reading Handle creates the window on the UI thread, which Invoke from the timer's
            // thread needs.
            app.Ui(() => form.Handle);
            // The timer runs off the window thread, so its log line must reach the box through Invoke.
            int windowThread = app.Ui(() => Thread.CurrentThread.ManagedThreadId);
            bool setOffWindowThread = false;
            // The handler records whether the log box text ever changed on a thread other than the
            // window thread.
            app.Ui(() => ((Control)AppFixture.Private(form, "txtSlideLog")).TextChanged += (sender, e) => setOffWindowThread |= Thread.CurrentThread.ManagedThreadId != windowThread);
            // The timer handler is called from the test thread, as a timer would run it off the
            // window thread.
            AppFixture.Call(form, "TimerEventProcessor", new object[] { null });
            Assert.False(setOffWindowThread);
            // Only a.jpg was missing, so the timed sync reports 1 image downloaded and puts the
            // file back.
            Assert.Contains("Desktop background images updated - 1 images downloaded", app.Text(form, "txtSlideLog"));
            app.Ui(() => form.Dispose());
            Assert.True(File.Exists(Path.Combine(programData, "DesktopBackground", "a.jpg")));
        }

        [Fact]
        public void WallpaperRotationSetsTheNextImageInTurn()
        {
            var folder = Path.Combine(programData, "DesktopBackground");
            Directory.CreateDirectory(folder);
            // The folder is emptied so that the rotation only has the two files written below to
            // choose from.
            foreach (var file in Directory.GetFiles(folder))
                File.Delete(file);
            AppFixture.Write(Path.Combine(folder, "one.jpg"), "1");
            AppFixture.Write(Path.Combine(folder, "two.jpg"), "2");
            var form = NewDesktopForm();
            var seen = new List<string>();
            // Three turns over two images must alternate: the second differs from the first and
            // the third returns to the first.
            for (int i = 0; i < 3; i++)
            {
                app.Ui(() => AppFixture.Call(form, "SetBackgroundImage", false));
                // The registry keeps the path of the image last set, and each turn's choice is
                // read from there.
                seen.Add((string)Registry.CurrentUser.OpenSubKey(@"Software\EvverexScreenSaver").GetValue("CurrentBackgroundImage"));
            }
            app.Ui(() => form.Dispose());

            Assert.NotEqual(seen[0], seen[1]);
            Assert.Equal(seen[0], seen[2]);
            Assert.Contains(seen[1], Directory.GetFiles(folder));
            // Setting the wallpaper also writes a WallpaperStyle of "1" to the user's desktop
            // settings.
            Assert.Equal("1", (string)Registry.CurrentUser.OpenSubKey(@"Control Panel\Desktop").GetValue("WallpaperStyle"));
            // Each turn schedules the next change no later than the configured number of seconds
            // from now.
            Assert.InRange(form.settings.NextBackgroundImageUpdateTime, DateTime.Now, DateTime.Now.AddSeconds(form.settings.DesktopBackgroundSecondsBetweenImages));
        }

        [Fact]
        public void LoginScreenImageCyclesThroughTheLockScreenImages()
        {
            var folder = Path.Combine(programData, "LockScreen");
            AppFixture.Write(Path.Combine(folder, "x.jpg"), "x");
            AppFixture.Write(Path.Combine(folder, "y.jpg"), "y");
            var files = Directory.GetFiles(folder);
            // The static index is reset so that the result does not depend on earlier tests.
            LockScreenAndDesktopBackgroundHelper.LockScreenImageIndex = 0;

            LockScreenAndDesktopBackgroundHelper.UpdateLoginScreenImage();
            // Starting at index 0, the first call copies the second file, so the index is advanced
            // before it is used.
            Assert.Equal(File.ReadAllText(files[1]), File.ReadAllText(Path.Combine(programData, "LoginScreen.jpg")));
            LockScreenAndDesktopBackgroundHelper.UpdateLoginScreenImage();
            // With the two files here, the second call wraps back to the first file.
            Assert.Equal(File.ReadAllText(files[0]), File.ReadAllText(Path.Combine(programData, "LoginScreen.jpg")));
        }

        [Fact]
        public void ScreensaverIndexRedirectsToFollowRandomStart()
        {
            var request = (Func<string, string>)(url =>
            {
                var web = (HttpWebRequest)WebRequest.Create(url);
                // Automatic redirects are turned off so that the Location header of the server's
                // own redirect can be read.
                web.AllowAutoRedirect = false;
                using (var response = web.GetResponse())
                    return response.Headers["Location"];
            });
            try
            {
                app.Form.settings.RandomStart = true;
                // With random start on, a request for index.htm is redirected to the same page
                // with randomStartSlide=true.
                Assert.EndsWith("/index.htm?randomStartSlide=true", request("http://localhost:8080/index.htm"));
                app.Form.settings.RandomStart = false;
                // A query that no longer matches the setting is also redirected, here from true to
                // false.
                Assert.EndsWith("/index.htm?randomStartSlide=false", request("http://localhost:8080/index.htm?randomStartSlide=true"));
            }
            finally
            {
                // RandomStart belongs to the shared fixture form, so it is turned off again even
                // when an assert fails.
                app.Form.settings.RandomStart = false;
            }
        }
    }
}
