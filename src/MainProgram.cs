/*
 * Runs the single settings-and-logs window of a player that works in one of two modes, chosen by
 * SettingsHelper.APP_MODE: a slide-showing signage mode, and a desktop mode that feeds a
 * screensaver, a desktop background and a lock screen. The constructor fills that mode's settings
 * page from the lazily loaded settings object. Load starts a local web server where slides must be
 * served, then a thread-pool timer that ticks every half second. Each tick compares the clock with
 * the Next...Time values held in settings and runs the syncs that are due through UpdateHelper,
 * SendDataHelper and LockScreenAndDesktopBackgroundHelper. Each sync then stores its next due time
 * and saves, so the timer, the Save buttons and remote commands all share one schedule.
 * SendResponse maps local web requests to files inside the slides folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Drawing.Text;
using System.Net;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Web;
using System.Reflection;
using System.Security.Principal;
using System.Net.NetworkInformation; 
using Digital_Signage.DigitalSignageWebService;

namespace Digital_Signage
{
    public partial class MainProgram : Form
    {
        #region private members

        /// <summary>
        /// Busy flags, one per kind of work. The timer callback checks a flag before starting that
        /// work, sets it while the work runs, and clears it when the work ends.
        /// </summary>
        private bool isUpdating = false;
        private bool isUpdatingInformationBar = false;
        private bool isSendingDataToServer = false;
        private bool isUpdatingDesktopBackgroundAndLockScreen = false;
        private bool isUpdatingLoginScreenImage = false;
        private bool isSettingBackgroundImage = false;
        private bool webserverHasStarted = false;
        /// <summary>
        /// Thread-pool timer created in MainProgram_Load with no start delay and a 500 ms period;
        /// TimerEventProcessor therefore runs off the UI thread, which is why UI changes inside the
        /// syncs go through Invoke.
        /// </summary>
        private System.Threading.Timer timer;
        /// <summary>
        /// Starts true so the first timer tick runs every sync at once; btnUpdateNow_Click and the
        /// Save dialog set it back to true to force the same full pass on the next tick.
        /// </summary>
        private bool updateImmediately = true;
        /// <summary>
        /// Set only while UpdateHelper.RestartBrowser runs, so an overlapping tick cannot start a
        /// second restart.
        /// </summary>
        private bool restartingChrome = false;
        /// <summary>
        /// The browser is restarted automatically only after it has been launched at least once,
        /// either on load or from the launch button.
        /// </summary>
        private bool hasLaunchedChromeOnce = false;
        /// <summary>
        /// Cap shared by both log lists; once an entry makes a list longer than this, the oldest
        /// entry is dropped.
        /// </summary>
        private static int maxLogsSaved = 50;
        /// <summary>
        /// Lets only the first desktop background change of a session honour RandomStart; every
        /// later change passes false.
        /// </summary>
        private bool isFirstDesktopBackgroundUpdate = true;
        /// <summary>
        /// Rolling log lines as shown in the two log boxes; SendDataToServer also passes these
        /// lists to SendDataHelper.
        /// </summary>
        private List<string> slideLogValues = new List<string>();
        private List<string> informationBarLogValues = new List<string>();
        /// <summary>
        /// Cleared while a modal dialog is open, so losing focus to that dialog does not start or
        /// stop the minimise-to-tray countdown.
        /// </summary>
        private bool allowFormDeactivateEvent = true;
        /// <summary>
        /// WinForms timer, not the threading one, so its Tick runs on the UI thread and may hide
        /// the form directly.
        /// </summary>
        private Timer minimiseToTrayTimer;
        /// <summary>
        /// Seconds without a keep-alive request from the browser page before TimerEventProcessor
        /// restarts the browser.
        /// </summary>
        private static int AutoRestartChromeDelayInSeconds = 60;
        /// <summary>
        /// Updated by SendResponse on each keep-alive request; TimerEventProcessor measures the
        /// silence from this value.
        /// </summary>
        private DateTime keepLocalConnectionAliveLastRequestTime = DateTime.Now;
        /// <summary>
        /// Delay after the window loses focus before it is hidden to the tray; converted to
        /// milliseconds in MainProgram_Load.
        /// </summary>
        private static int MinimiseToTrayDelayInSeconds = 60;
        /// <summary>
        /// MinValue makes the first check in desktop mode due at once; UpdateLoginScreenImage then
        /// moves it two minutes ahead.
        /// </summary>
        private DateTime nextUpdateLoginScreenImageTime = DateTime.MinValue;
        /// <summary>
        /// Designer positions of the desktop-mode controls, grouped by the section they belong to.
        /// ShowHideDesktopSettings always offsets from these stored points, so repeated toggling
        /// never adds up shifts.
        /// </summary>
        private Dictionary<string, Dictionary<string, Point>> originalDesktopSettingControlLocations = new Dictionary<string, Dictionary<string, Point>>();

        #endregion
        
        #region public members

        /// <summary>
        /// Backing field for settings. It is public, so other code can set it directly and skip the
        /// lazy load.
        /// </summary>
        public DAL.DigitalSignageSettings _settings;
        /// <summary>
        /// Loads settings through SettingsHelper on first access and then returns the same
        /// instance, so every change made here and by the helpers lands on one object until Save is
        /// called.
        /// </summary>
        public DAL.DigitalSignageSettings settings
        {
            get            
            {
                if (_settings == null)
                {
                    _settings = SettingsHelper.LoadSettings();
                }

                return _settings;
            }
        }

            

        #endregion


        /// <summary>
        /// Adds two Win32 class and style bits to the window being created, because a form with
        /// FormBorderStyle.None would otherwise lack them.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                const int WS_MINIMIZEBOX = 0x00020000;  // Winuser.h
                // CS_DBLCLKS asks Windows to deliver double-click messages to this window class.
                const int CS_DBLCLKS = 0x8;
                CreateParams cp = base.CreateParams;
                cp.Style = cp.Style | WS_MINIMIZEBOX;   // Turn on the WS_MINIMIZEBOX style flag
                cp.ClassStyle = cp.ClassStyle | CS_DBLCLKS;
                return cp;
            }
        }

        /// <summary>
        /// Builds the controls first, since every later step reads or moves designer controls; then
        /// fills only the settings page of the active mode.
        /// </summary>
        public MainProgram()
        {
            InitializeComponent();

            // Runs before the mode-specific setup; it replaces the designer fonts only if the
            // embedded font can be used.
            InitCustomFont();

            // In signage mode the slides folder is created up front if it is missing;
            // EnsureSlideFolder does nothing in the other mode.
            if (SettingsHelper.APP_MODE == UpdateHelper.AppMode.DigitalSignage)
            {
                EnsureSlideFolder();
            }

            //create objects for the other classes to access
            UpdateHelper.mainProgram = this;
            // These static fields, and UpdateHelper.mainProgram on the line above, give the helper
            // classes a way to reach this form; they are set before the timer exists, so no sync
            // can run without them.
            SendDataHelper.mainProgram = this;

            // Replaces the designer's placeholder text with today's date, formatted as day, short
            // month and year, followed by the app version.
            lblCurrentVersion.Text = DateTime.Now.ToString("dd MMM yyyy") + ", " + SettingsHelper.APP_VERSION;
            
            if (SettingsHelper.APP_MODE == UpdateHelper.AppMode.DigitalSignage)
            {
                // Signage mode opens on the settings tab (index 1); the header label and version
                // label move to match, as btnSettings_Click does.
                MainTabs.TabIndex = 1;
                MainTabs.SelectedIndex = 1;

                lblLogs.Text = "Settings";
                lblCurrentVersion.Location = new Point(180, 46);

                //prep settings
                txtApiUrl.Text = settings.ApiUrl != null ? settings.ApiUrl.ToLower().Replace("/modules/digitalsignage/webservice/digitalsignage.asmx", "") : string.Empty;
                txtApiAuthCode.Text = settings.ApiAuthCode;
                txtSlidesFolder.Text = settings.SlidesFolder;
                txtMinutesBetweenSyncs.Text = settings.MinutesBetweenSyncs.ToString();
                txtSecondsBetweenInformationBarSyncs.Text = settings.SecondsBetweenInformationBarSyncs.ToString();
                chkLoadChromeOnLaunch.Checked = settings.LoadChromeOnLaunch;
                chkDisableInfoBar.Checked = settings.DisableInformationBar;
            }
            else if (SettingsHelper.APP_MODE == UpdateHelper.AppMode.Desktop)
            {
                // Here, and in the signage branch above, the web service path that
                // btnSaveSettings_Click appends is stripped again so only the site part is shown;
                // the whole URL is lower-cased first, which is what lets the lower-case path
                // match.
                txtDesktopSiteUrl.Text = settings.ApiUrl != null ? settings.ApiUrl.ToLower().Replace("/modules/digitalsignage/webservice/digitalsignage.asmx", "") : string.Empty;
                // Desktop number boxes show a unit suffix; the GotFocus handlers remove it for
                // editing, and the LostFocus handlers add it back and clamp the value.
                txtDesktopMinutesBetweenSyncs.Text = settings.MinutesBetweenSyncs.ToString() + " minutes";
                chkRandomStart.Checked = settings.RandomStart;
                chkDesktopBackground.Checked = settings.DesktopBackground;
                txtDesktopBackgroundAuthCode.Text = settings.DesktopBackgroundApiAuthCode;
                txtDesktopBackgroundSecondsBetweenImages.Text = settings.DesktopBackgroundSecondsBetweenImages.ToString() + " seconds";
                chkLockScreen.Checked = settings.LockScreen;
                txtLockScreenAuthCode.Text = settings.LockScreenApiAuthCode;
                chkScreensaver.Checked = settings.ScreenSaver;
                txtScreensaverAuthCode.Text = settings.ApiAuthCode;
                txtScreensaverSecondsBetweenInformationBarSyncs.Text = settings.SecondsBetweenInformationBarSyncs.ToString() + " seconds";

                //populate the original desktop setting control locations
                originalDesktopSettingControlLocations.Add("DesktopBackground", new Dictionary<string, Point>());
                // The keys must equal the controls' Name values from the designer, because
                // ShowHideDesktopSettings finds each control again with Controls.Find by that
                // name.
                originalDesktopSettingControlLocations["DesktopBackground"].Add("panelDividerScreensaver", panelDividerScreensaver.Location);
                originalDesktopSettingControlLocations["DesktopBackground"].Add("lblDesktopBackground", lblDesktopBackground.Location);
                originalDesktopSettingControlLocations["DesktopBackground"].Add("chkDesktopBackground", chkDesktopBackground.Location);
                originalDesktopSettingControlLocations["DesktopBackground"].Add("lblDesktopBackgroundAuthCode", lblDesktopBackgroundAuthCode.Location);
                originalDesktopSettingControlLocations["DesktopBackground"].Add("panelDesktopBackgroundAuthCode", panelDesktopBackgroundAuthCode.Location);
                originalDesktopSettingControlLocations["DesktopBackground"].Add("lblDesktopBackgroundSecondsBetweenImages", lblDesktopBackgroundSecondsBetweenImages.Location);
                originalDesktopSettingControlLocations["DesktopBackground"].Add("panelDesktopBackgroundSecondsBetweenImages", panelDesktopBackgroundSecondsBetweenImages.Location);

                // Lock screen controls form their own group, since they move by a different amount
                // than the desktop background ones.
                originalDesktopSettingControlLocations.Add("LockScreen", new Dictionary<string, Point>());
                originalDesktopSettingControlLocations["LockScreen"].Add("panelDividerDesktopBackground", panelDividerDesktopBackground.Location);
                originalDesktopSettingControlLocations["LockScreen"].Add("lblLockScreen", lblLockScreen.Location);
                originalDesktopSettingControlLocations["LockScreen"].Add("chkLockScreen", chkLockScreen.Location);
                originalDesktopSettingControlLocations["LockScreen"].Add("lblLockScreenAuthCode", lblLockScreenAuthCode.Location);
                originalDesktopSettingControlLocations["LockScreen"].Add("panelLockScreenAuthCode", panelLockScreenAuthCode.Location);

                // The divider under the lock screen section moves on its own, because it also
                // rises when the lock screen fields are hidden.
                originalDesktopSettingControlLocations.Add("LockScreenDivider", new Dictionary<string, Point>());
                originalDesktopSettingControlLocations["LockScreenDivider"].Add("panelDividerLockScreen", panelDividerLockScreen.Location);

                // The left divider sits under the random start row and only moves when that row is
                // hidden.
                originalDesktopSettingControlLocations.Add("Left", new Dictionary<string, Point>());
                originalDesktopSettingControlLocations["Left"].Add("panelDividerLeft", panelDividerLeft.Location);

                //set and lost focus events to remove text for edit
                txtDesktopMinutesBetweenSyncs.GotFocus += new EventHandler(txtDesktopMinutesBetweenSyncsGotFocus);
                // Focus handlers are wired in code, and only in desktop mode, because only the
                // desktop boxes carry unit suffixes.
                txtDesktopMinutesBetweenSyncs.LostFocus += new EventHandler(txtDesktopMinutesBetweenSyncsLostFocus);

                txtScreensaverSecondsBetweenInformationBarSyncs.GotFocus += new EventHandler(txtScreensaverSecondsBetweenInformationBarSyncsGotFocus);
                txtScreensaverSecondsBetweenInformationBarSyncs.LostFocus += new EventHandler(txtScreensaverSecondsBetweenInformationBarSyncsLostFocus);
                
                txtDesktopBackgroundSecondsBetweenImages.GotFocus += new EventHandler(txtDesktopBackgroundSecondsBetweenImagesGotFocus);
                txtDesktopBackgroundSecondsBetweenImages.LostFocus += new EventHandler(txtDesktopBackgroundSecondsBetweenImagesLostFocus);

                // Runs once with the loaded checkbox states so the page opens already collapsed;
                // the positions have been recorded above by this point.
                ShowHideDesktopSettings(null, null);

                // Desktop mode has no launch button; the settings button shifts 222 pixels right
                // into the freed space, and the slide log widens to the full 965 pixels.
                btnLaunchBrowser.Hide();
                Point btnSettingsLocation = btnSettings.Location;
                btnSettings.Location = new Point(btnSettingsLocation.X + 222, btnSettingsLocation.Y);
                btnUpdateNow.Image = Properties.Resources.btn_update_images_off;
                txtInfoBarLog.Hide();
                InfoBarLogsBg.Hide();
                // 965 is the width DisableInformationBar also uses; EnableInformationBar restores
                // the half width of 461.
                SlideLogsBg.Width = 965;

                //add events for checkboxes to show / hide desktop settings
                chkLockScreen.ChangeEvent =  
                    chkDesktopBackground.ChangeEvent = 
                        chkScreensaver.ChangeEvent = new EventHandler(ShowHideDesktopSettings);

                //when installed via the msi, hide the settings and show the logs
                if (LockScreenAndDesktopBackgroundHelper.GetLocalMachineRegistryKeyValue(@"SOFTWARE\EvverexWebviewPlayer", "InstallMethod") == "msi")
                {
                    // An InstallMethod value of "msi" in the registry hides the settings button
                    // and opens on the logs tab; any other value opens on the desktop settings tab
                    // (index 2).
                    btnSettings.Visible = false;

                    MainTabs.SelectedIndex = 0;
                    lblLogs.Text = "Logs";
                    lblCurrentVersion.Location = new Point(118, 46);
                }
                else
                {
                    // TabIndex is set to the same number as SelectedIndex here; the page shown is
                    // chosen by SelectedIndex.
                    MainTabs.TabIndex = 2;
                    MainTabs.SelectedIndex = 2;

                    lblLogs.Text = "Settings";
                    lblCurrentVersion.Location = new Point(180, 46);
                }
            }

            //create tray icon context
            trayIcon.ContextMenu = new ContextMenu(new MenuItem[] 
                { new MenuItem("Exit", new EventHandler(OnExit)) });

            if (SettingsHelper.APP_MODE == UpdateHelper.AppMode.Desktop)
            {
                // The tray text set in the designer stays for signage mode; desktop mode replaces
                // it here.
                trayIcon.Text = "Evverex Webview Player";
            }
        }

        /// <summary>
        /// Shows each desktop section's fields only when its checkbox is ticked, then moves the
        /// lower sections up by fixed pixel amounts so hidden sections leave no gap. Called from
        /// the constructor with null arguments and as the ChangeEvent of the three section
        /// checkboxes.
        /// </summary>
        public void ShowHideDesktopSettings(object sender, EventArgs e)
        { 
            //show/hide the settings depending on the lock screen checkbox
            if (SettingsHelper.APP_MODE == UpdateHelper.AppMode.Desktop)
            {
                // Chained assignment: the label, the bordered panel and, for the screensaver, the
                // text box all take the checkbox state.
                lblDesktopBackgroundSecondsBetweenImages.Visible = panelDesktopBackgroundSecondsBetweenImages.Visible = chkDesktopBackground.Checked;
                lblDesktopBackgroundAuthCode.Visible = panelDesktopBackgroundAuthCode.Visible = chkDesktopBackground.Checked;
                lblLockScreenAuthCode.Visible = panelLockScreenAuthCode.Visible = chkLockScreen.Checked;
                lblScreensaverAuthCode.Visible =
                    panelScreensaverAuthCode.Visible =
                    txtScreensaverAuthCode.Visible =
                    lblScreensaverSecondsBetweenInformationBarSyncs.Visible =
                    panelScreensaverSecondsBetweenInformationBarSyncs.Visible = txtScreensaverSecondsBetweenInformationBarSyncs.Visible = chkScreensaver.Checked;

                //set the random start label test
                lblRandomStart.Visible = chkRandomStart.Visible = chkDesktopBackground.Checked || chkScreensaver.Checked;
                // The label names whichever of screensaver and desktop background is ticked, since
                // random start applies to the slides and images of both.
                if (chkDesktopBackground.Checked && chkScreensaver.Checked)
                {
                    lblRandomStart.Text = "Random start (Screensaver / Desktop background)";
                }
                else if (chkDesktopBackground.Checked)
                {
                    lblRandomStart.Text = "Random start (Desktop background)";
                }
                else if (chkScreensaver.Checked)
                {
                    lblRandomStart.Text = "Random start (Screensaver)";
                }
                else
                {
                    lblRandomStart.Text = "Random start";
                }

                //if desktop background or lock screen is not checked, move the page up
                int yMoveLeft = 0;
                // Offsets in pixels, added to the stored designer Y values; zero leaves a section
                // where the designer put it.
                int yMoveDesktopBackground = 0;
                int yMoveLockScreen = 0;
                int yMoveLockScreenDivider = 0;

                // The random start row is hidden when neither screensaver nor desktop background
                // is ticked, so the left divider under it rises 59 pixels.
                if (!chkScreensaver.Checked && !chkDesktopBackground.Checked)
                {
                    yMoveLeft -= 59;
                }

                if (!chkScreensaver.Checked)
                {
                    // With the screensaver fields hidden, every section below them rises 103
                    // pixels.
                    yMoveDesktopBackground -= 103;
                    yMoveLockScreen -= 103;
                    yMoveLockScreenDivider -= 103;
                }

                if (!chkDesktopBackground.Checked)
                {
                    //move the lock screen settings and divider with it
                    yMoveLockScreen -= 108;
                    // The lock screen section and its divider sit under the desktop background
                    // fields, so they rise another 108 pixels. Example: screensaver and desktop
                    // background both unticked gives the lock screen divider -211 before the next
                    // check.
                    yMoveLockScreenDivider -= 108;
                }

                // Worked case: screensaver unticked, desktop background ticked, lock screen
                // unticked gives a divider offset of -103 - 56 = -159, moving it from Y 481 to
                // 322.
                if (!chkLockScreen.Checked)
                {
                    //move the divider with it
                    yMoveLockScreenDivider -= 56;
                }

                //move the settings up depending on if the the desktop controls are visible or not
                foreach(string control in originalDesktopSettingControlLocations["DesktopBackground"].Keys)
                {
                    // Searches child controls recursively by name, because these controls sit
                    // inside a tab page and not directly on the form.
                    Control[] controlByName = this.Controls.Find(control, true);

                    // A name with no matching control is skipped instead of throwing.
                    if (controlByName.Length > 0)
                    {
                        controlByName[0].Location = new Point(originalDesktopSettingControlLocations["DesktopBackground"][control].X, 
                            originalDesktopSettingControlLocations["DesktopBackground"][control].Y + yMoveDesktopBackground);
                    }
                }

                // Same repositioning for the lock screen group, using its own offset.
                foreach (string control in originalDesktopSettingControlLocations["LockScreen"].Keys)
                {
                    Control[] controlByName = this.Controls.Find(control, true);

                    if (controlByName.Length > 0)
                    {
                        controlByName[0].Location = new Point(originalDesktopSettingControlLocations["LockScreen"][control].X,
                            originalDesktopSettingControlLocations["LockScreen"][control].Y + yMoveLockScreen);
                    }
                }

                // The lock screen divider uses yMoveLockScreenDivider, the only offset that
                // includes the 56-pixel lock screen drop.
                foreach (string control in originalDesktopSettingControlLocations["LockScreenDivider"].Keys)
                {
                    Control[] controlByName = this.Controls.Find(control, true);

                    if (controlByName.Length > 0)
                    {
                        controlByName[0].Location = new Point(originalDesktopSettingControlLocations["LockScreenDivider"][control].X,
                            originalDesktopSettingControlLocations["LockScreenDivider"][control].Y + yMoveLockScreenDivider);
                    }
                }

                // The left column only moves when the random start row is hidden.
                foreach (string control in originalDesktopSettingControlLocations["Left"].Keys)
                {
                    Control[] controlByName = this.Controls.Find(control, true);

                    if (controlByName.Length > 0)
                    {
                        controlByName[0].Location = new Point(originalDesktopSettingControlLocations["Left"][control].X,
                            originalDesktopSettingControlLocations["Left"][control].Y + yMoveLeft);
                    }
                }
            }
        }

        /// <summary>
        /// Enables TLS 1.2 for later web requests, logs a banner, sets up the information bar,
        /// starts the local web server if needed, and only then starts the sync timer, so that the
        /// first tick finds the server and the log layout ready.
        /// </summary>
        private void MainProgram_Load(object sender, EventArgs e)
        {
            //first load  
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;

            // Applies the alpha-blended border image to the window.
            alphaFormTransformer1.TransformForm();
            LogSlideText("****************************************************");
            LogSlideText(string.Format("Window App Loaded - {0}, {1}", SettingsHelper.APP_VERSION, SettingsHelper.APP_BUILDTIME));
            LogSlideText("****************************************************");

            if (SettingsHelper.APP_MODE == UpdateHelper.AppMode.DigitalSignage)
            {
                // Only logs the stored schedule when no immediate update is pending and the next
                // sync is still ahead.
                if ((!updateImmediately) && (DateTime.Now < settings.NextSyncTime))
                {
                    LogSlideText("Last sync time = " + settings.LastSyncTime.ToString());
                    LogSlideText("Next sync time = " + settings.NextSyncTime.ToString());
                }

                // Signage mode follows the saved checkbox alone.
                if (settings.DisableInformationBar)
                {
                    DisableInformationBar();
                }
                else
                {
                    EnableInformationBar();
                }
            }
            else if (SettingsHelper.APP_MODE == UpdateHelper.AppMode.Desktop)
            {
                if ((!updateImmediately) && (DateTime.Now < settings.NextDesktopBackgroundAndLockScreenSyncTime))
                {
                    LogSlideText("Last sync time = " + settings.LastDesktopBackgroundAndLockScreenSyncTime.ToString());
                    LogSlideText("Next sync time = " + settings.NextDesktopBackgroundAndLockScreenSyncTime.ToString());
                }

                // In desktop mode the information bar only runs with the screensaver, so a
                // disabled screensaver also disables the bar.
                if (settings.DisableInformationBar || !settings.ScreenSaver)
                {
                    DisableInformationBar();
                }
                else
                {
                    EnableInformationBar();
                }
            }

            // The web server is only needed when slides are shown through the browser: always in
            // signage mode, and in desktop mode only with the screensaver.
            if ((SettingsHelper.APP_MODE == UpdateHelper.AppMode.DigitalSignage) ||
                (SettingsHelper.APP_MODE == UpdateHelper.AppMode.Desktop && settings.ScreenSaver))
            {
                StartWebserver();
            }

            // Due time 0 makes the first tick run at once, and with updateImmediately still true
            // that tick does the full first sync.
            timer = new System.Threading.Timer(new System.Threading.TimerCallback(TimerEventProcessor), null, 0, 500);

            //load chrome on launch if set
            if ((SettingsHelper.APP_MODE == UpdateHelper.AppMode.DigitalSignage) && settings.LoadChromeOnLaunch)
            {
                LogSlideText("Loading the URL " + UpdateHelper.GetUrlToLoad());

                // Set before launching, so the auto-restart check in TimerEventProcessor may act
                // on this browser.
                hasLaunchedChromeOnce = true;
                UpdateHelper.LaunchBrowser();
            }

            //minimised to tray on startup for desktops
            if (SettingsHelper.APP_MODE == UpdateHelper.AppMode.Desktop)
            {
                // The desktop player starts hidden in the tray; its window is reached by
                // double-clicking the tray icon.
                MinimizeToTray();
            }

            //timer to minimise the window to the tray after it has gone out of focus
            minimiseToTrayTimer = new Timer();
            // One-shot countdown: it is started on Deactivate, stopped on Activated, and
            // MinimiseToTrayTimer_Tick stops it after hiding the form.
            minimiseToTrayTimer.Interval = MinimiseToTrayDelayInSeconds * 1000;
            minimiseToTrayTimer.Tick += new EventHandler(MinimiseToTrayTimer_Tick);
        }

        /// <summary>
        /// Starts the local HTTP server once, with SendResponse as its request handler; it is
        /// called from Load and again from Save when the screensaver is switched on later.
        /// </summary>
        private void StartWebserver()
        {
            //start the webserver (if it's already started, it will be ignored)
            if (!webserverHasStarted)
            {
                // The prefix uses the port from SettingsHelper; requests under it are answered by
                // SendResponse.
                WebServer server = new WebServer(SendResponse, "http://localhost:" + SettingsHelper.WebServerPort.ToString() + "/");
                server.Run();

                LogSlideText("Webserver started on http://localhost:" + SettingsHelper.WebServerPort.ToString() + "/");

                // Set after Run returns, so later calls, such as a second save, do not start
                // another server.
                webserverHasStarted = true;
            }
        }

        /// <summary>
        /// Hides the information bar log, widens the slide log to fill the tab, and lets
        /// UpdateHelper apply the disabled state to settings.
        /// </summary>
        private void DisableInformationBar()
        {
            txtInfoBarLog.Hide();
            InfoBarLogsBg.Hide();
            // 965 pixels spans both log panels' space; EnableInformationBar sets it back to 461.
            SlideLogsBg.Width = 965;

            UpdateHelper.DisableInformationBar(settings);
        }

        /// <summary>
        /// Marks the information bar for reload and saves before showing its log, so the flag is
        /// stored even if the next sync runs at once.
        /// </summary>
        private void EnableInformationBar()
        {
            settings.ReloadInformationBar = true;
            settings.Save();

            txtInfoBarLog.Show();
            InfoBarLogsBg.Show();
            SlideLogsBg.Width = 461;
        }

        /// <summary>
        /// Click handler for the checkbox's text label, so clicking the words flips the box as
        /// well.
        /// </summary>
        private void ToggleDisableInformationBarCheckbox(object sender, EventArgs e)
        {
            if (chkDisableInfoBar.Checked)
            {
                chkDisableInfoBar.Checked = false;
            }
            else
            {
                chkDisableInfoBar.Checked = true;
            }
        }

        /// <summary>
        /// Same label-click toggle for the launch-on-start option.
        /// </summary>
        private void ToggleLoadChromeOnLaunchCheckbox(object sender, EventArgs e)
        {
            if (chkLoadChromeOnLaunch.Checked)
            {
                chkLoadChromeOnLaunch.Checked = false;
            }
            else
            {
                chkLoadChromeOnLaunch.Checked = true;
            }
        }

        //format the slides url if using a local folder to a file:/// path
        private string _mainIndexFilePath;
        /// <summary>
        /// Builds the slides folder's index.htm path with forward slashes, so it compares equal to
        /// the request paths built in SendResponse. Example: folder C:\Slides gives
        /// C:/Slides/index.htm.
        /// </summary>
        private string MainIndexFilePath
        {
            get 
            {
                // Computed on first use from the slides folder at that moment and reused on every
                // later call.
                if (String.IsNullOrEmpty(_mainIndexFilePath))
                {
                    _mainIndexFilePath = Path.Combine(settings.SlidesFolder, "index.htm");

                    // Replace already changes every backslash in one pass, so this loop body runs
                    // at most once.
                    while (_mainIndexFilePath.IndexOf("\\") > -1)
                    {
                        _mainIndexFilePath = _mainIndexFilePath.Replace("\\", "/");
                    }
                }

                return _mainIndexFilePath; 
            }
        }

        //send slide response
        public string SendResponse(System.Net.HttpListenerRequest request)
        {
            // Turns a local web request into a response string: a keep-alive marker, a
            // "redirect-to:" URL, the full path of a file inside the slides folder, or null when
            // no such file exists. Example: "/img/a%20b.png?v=2" with folder C:\Slides becomes
            // C:/Slides/img/a b.png.
            string url = request.RawUrl;

            //its 'keep alive' request, ignore and don't log
            if (url != null && url.StartsWith("/keepLocalConnectionAlive"))
            {
                // Keep-alive requests only reset the silence clock read by the auto-restart check
                // in TimerEventProcessor; they are not mapped to files.
                keepLocalConnectionAliveLastRequestTime = DateTime.Now;
                return "keepLocalConnectionAlive";
            }

            // The raw URL starts with "/", so plain concatenation joins it to the folder path.
            string path = settings.SlidesFolder + url;

            // Backslashes become forward slashes so the path can be compared with
            // MainIndexFilePath.
            while (path.IndexOf("\\") > -1)
            {
                path = path.Replace("\\", "/");
            }

            // Drops the query string; taking the part before the first "?" removes every "?", so
            // this body runs once.
            while (path.IndexOf("?") > -1)
            {
                path = path.Split(new char[]{'?'})[0];
            }

            while (path.IndexOf("#") > -1)
            {
                path = path.Split(new char[] { '#' })[0];
            }

            // Decoding happens after the query and fragment are cut off, so an encoded "?" or "#"
            // in a file name stays part of the name.
            path = HttpUtility.UrlDecode(path);

            //this is a slideshare desktop url
            if (SettingsHelper.APP_MODE == UpdateHelper.AppMode.Desktop && (path.ToLower().Equals(MainIndexFilePath.ToLower())))
            {
                //random start is on but the url does not have randomStartSlide=true then redirect the url to have that
                if (settings.RandomStart && url.IndexOf("randomStartSlide=true") == -1)
                {
                    // Example: a request for /index.htm with RandomStart on returns
                    // "redirect-to:/index.htm?randomStartSlide=true".
                    return "redirect-to:" + url.Replace("?randomStartSlide=false", "") + "?randomStartSlide=true";
                }
                //random start is off but the url has randomStartSlide=true then redirect the url to remove randomStartSlide=true
                else if(!settings.RandomStart && url.IndexOf("randomStartSlide=true") > -1) 
                {
                    // Example: "/index.htm?randomStartSlide=true" with RandomStart off returns
                    // "redirect-to:/index.htm?randomStartSlide=false".
                    return "redirect-to:" + url.Replace("randomStartSlide=true", "randomStartSlide=false");
                }
            }

            // The containment check runs before File.Exists, so a path that resolves outside the
            // folder returns null even if the file is there.
            if (IsInsideSlidesFolder(path) && File.Exists(path))
            {
                return path;
            }
            
            // Null is the answer for anything that is not an existing file under the slides
            // folder.
            return null;
        }

        //check that a requested file path resolves to a location within the slides folder
        private bool IsInsideSlidesFolder(string path)
        {
            // Both sides are resolved with GetFullPath, so ".." segments are applied before
            // comparing. Example: C:/Slides/../secret.txt resolves to C:\secret.txt and fails the
            // check.
            try
            {
                // The "/" added before resolving makes the result a folder path ending with a
                // separator.
                string baseFolder = Path.GetFullPath(settings.SlidesFolder + "/");

                // A trailing separator is required so that a sibling folder such as C:\Slides2
                // does not pass as being inside C:\Slides.
                if (!baseFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    baseFolder += Path.DirectorySeparatorChar;
                }

                // Forward slashes from SendResponse become the platform separator, so the prefix
                // test compares like with like.
                string fullPath = Path.GetFullPath(path);

                // Case is ignored, matching Windows file name rules.
                return fullPath.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase);
            }
            catch
            {
                // Paths that GetFullPath rejects, such as those with invalid characters, count as
                // outside the folder.
                return false;
            }
        }

        #region timer events

        //timer event
        private void TimerEventProcessor(Object stateInfo)
        {
            // Runs on a thread-pool thread every 500 ms. In order, it checks for a browser restart
            // in signage mode, then runs either the one-off full sync or those timed syncs whose
            // Next...Time has passed.
            if (SettingsHelper.APP_MODE == UpdateHelper.AppMode.DigitalSignage)
            {
                //restart the browser if the local connection has timed out (internal server error)
                if (settings.AutoRestartChrome)
                {
                    // Restarts only when AutoRestartChrome is on, no keep-alive has arrived for 60
                    // seconds, the browser has been launched, and no restart is under way.
                    if ((DateTime.Now - keepLocalConnectionAliveLastRequestTime).TotalSeconds >= AutoRestartChromeDelayInSeconds && hasLaunchedChromeOnce && !restartingChrome)
                    {
                        restartingChrome = true;
                        UpdateHelper.RestartBrowser(settings);
                        // Pushes the last-request time 60 seconds into the future, so the browser
                        // gets 120 seconds after a restart before the next restart can fire.
                        keepLocalConnectionAliveLastRequestTime = DateTime.Now.AddSeconds(60);
                        restartingChrome = false;
                    }
                }
            }

            //on first load we want to update immediately
            if (updateImmediately)
            {
                // Cleared before the work starts, so ticks arriving during a long first sync take
                // the timed branch and rely on the busy flags.
                updateImmediately = false;

                //slideshare
                if (SettingsHelper.APP_MODE == UpdateHelper.AppMode.DigitalSignage)
                {
                    // Slides come first, then the information bar; neither waits on the other's
                    // schedule.
                    DoUpdate();
                    DoInformationBarUpdate();
                }
                //desktop player
                else if (SettingsHelper.APP_MODE == UpdateHelper.AppMode.Desktop)
                {
                    // Desktop mode adds the image sync; DoUpdate and DoInformationBarUpdate return
                    // at once there when the screensaver is off.
                    DoUpdate();
                    DoInformationBarUpdate();
                    DoDesktopBackgroundAndLockScreenUpdate();
                }
            }
            //do a timed update
            else
            {
                //slideshare
                if (SettingsHelper.APP_MODE == UpdateHelper.AppMode.DigitalSignage)
                {
                    //do an update
                    if (DateTime.Now >= settings.NextSyncTime)
                    {
                        // Each sync is due when now reaches the time stored in settings; that time
                        // is written by UpdateAndDisplaySyncTimes after each sync.
                        DoUpdate();
                    }

                    if (DateTime.Now >= settings.NextInformationBarSyncTime)
                    {
                        DoInformationBarUpdate();
                    }

                    if (DateTime.Now >= settings.NextDataSendTime)
                    {
                        // Signage mode alone sends data, using the NextDataSendTime held in
                        // settings.
                        SendDataToServer();
                    }
                }
                //desktop player
                else if (SettingsHelper.APP_MODE == UpdateHelper.AppMode.Desktop)
                {
                    //do an update
                    if (DateTime.Now >= settings.NextSyncTime && settings.ScreenSaver)
                    {
                        // Slide and bar syncs in desktop mode exist only to feed the screensaver.
                        DoUpdate();
                    }

                    if (DateTime.Now >= settings.NextInformationBarSyncTime && settings.ScreenSaver)
                    {
                        DoInformationBarUpdate();
                    }

                    // One shared schedule covers both image sets;
                    // DoDesktopBackgroundAndLockScreenUpdate checks each flag itself.
                    if (DateTime.Now >= settings.NextDesktopBackgroundAndLockScreenSyncTime && (settings.DesktopBackground || settings.LockScreen))
                    {
                        DoDesktopBackgroundAndLockScreenUpdate();
                    }

                    //set background image
                    if (DateTime.Now >= settings.NextBackgroundImageUpdateTime && settings.DesktopBackground)
                    {
                        // Only the first change of a session can pick a random image, and only
                        // when RandomStart is on.
                        SetBackgroundImage(isFirstDesktopBackgroundUpdate && settings.RandomStart);
                        isFirstDesktopBackgroundUpdate = false;
                    }

                    //set desktop login screen image
                    if (DateTime.Now >= nextUpdateLoginScreenImageTime && settings.LockScreen)
                    {
                        // Login screen refreshes follow their own two-minute clock, kept in this
                        // form and not in settings.
                        UpdateLoginScreenImage();
                    }
                }
            }
        }

        #endregion
        
        #region public methods

        /// <summary>
        /// Logs each line in turn, so each gets its own timestamp and counts against the 50-line
        /// cap.
        /// </summary>
        public void LogSlideText(List<string> textLines)
        {
            foreach (string line in textLines)
            {
                LogSlideText(line);
            }
        }

        /// <summary>
        /// List form of LogInfoBarText, one entry per line.
        /// </summary>
        public void LogInfoBarText(List<string> textLines)
        {
            foreach (string line in textLines)
            {
                LogInfoBarText(line);
            }
        }

        /// <summary>
        /// Replaces the newest slide log line instead of adding one; with an empty list it simply
        /// adds.
        /// </summary>
        public void UpdateLogSlideText(string text)
        {
            if (slideLogValues.Count > 0)
            {
                slideLogValues.RemoveAt(slideLogValues.Count - 1);
            }

            LogSlideText(text);
        }

        /// <summary>
        /// Adds a timestamped line, drops the oldest past 50, redraws the whole box and scrolls to
        /// the end. Null or empty text is ignored, and any exception while updating is swallowed.
        /// </summary>
        public void LogSlideText(string text)
        {
            if (!string.IsNullOrEmpty(text))
            {
                try
                {

                    // The format gives day, short month name and 24-hour time, followed by " - "
                    // and the text.
                    slideLogValues.Add(string.Format("{0:d MMM HH:mm} - {1}", DateTime.Now, text));

                    //only the latest logs are shown
                    if (slideLogValues.Count > maxLogsSaved)
                    {
                        slideLogValues.RemoveAt(0);
                    }

                    // The box is rebuilt from the list each time rather than appended to, so
                    // dropped lines also vanish from view.
                    txtSlideLog.Text = string.Join(Environment.NewLine, slideLogValues);
                    // Moving the caret to the end and scrolling to it keeps the newest line
                    // visible.
                    txtSlideLog.SelectionStart = txtSlideLog.Text.Length;
                    txtSlideLog.ScrollToCaret();
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Same rolling log as LogSlideText, for the information bar box, without the exception
        /// guard.
        /// </summary>
        public void LogInfoBarText(string text)
        {
            if (!string.IsNullOrEmpty(text))
            {
                informationBarLogValues.Add(string.Format("{0:d MMM HH:mm} - {1}", DateTime.Now, text));
                
                //only the latest logs are shown
                if (informationBarLogValues.Count > maxLogsSaved)
                {
                    informationBarLogValues.RemoveAt(0);
                }

                txtInfoBarLog.Text = string.Join(Environment.NewLine, informationBarLogValues);
                txtInfoBarLog.SelectionStart = txtInfoBarLog.Text.Length;
                txtInfoBarLog.ScrollToCaret();
            }
        }

        /// <summary>
        /// The button stays disabled until the forced sync finishes; DoUpdate or the image sync
        /// turns it back on.
        /// </summary>
        private void btnUpdateNow_Click(object sender, EventArgs e)
        {
            btnUpdateNow.Enabled = false;
            updateImmediately = true;
        }

        /// <summary>
        /// Marks the browser as launched so the auto-restart check may act on it from now on.
        /// </summary>
        private void btnLaunchBrowser_Click(object sender, EventArgs e)
        {
            hasLaunchedChromeOnce = true;
            UpdateHelper.LaunchBrowser();
        }

        /// <summary>
        /// Applies signage settings received from SendDataHelper by copying them into the form's
        /// boxes, then runs the normal save path.
        /// </summary>
        public void UpdateSettingsFromRemoteCommand(SendDataHelper.SettingsForCommand settings)
        {
            // Values go through the text boxes so btnSaveSettings_Click trims, normalises and
            // validates them as it does for typed input.
            txtApiUrl.Text = settings.ApiUrl;
            txtApiAuthCode.Text = settings.ApiAuthCode;
            txtSlidesFolder.Text = settings.SlidesFolder;
            txtMinutesBetweenSyncs.Text = settings.MinutesBetweenSyncs.ToString();
            txtSecondsBetweenInformationBarSyncs.Text = settings.SecondsBetweenInformationBarSyncs.ToString();
            chkDisableInfoBar.Checked = settings.DisableInformationBar;
            chkLoadChromeOnLaunch.Checked = settings.LoadChromeOnLaunch;
            
            //automatically save (non windows user triggred event)
            btnSaveSettings_Click(null, null);
        }

        #endregion

        #region button and control events

        /// <summary>
        /// Normalises the site URL, copies the active mode's fields into settings, clears stored
        /// credentials when the URL or an auth code changed, saves, resets every auth token, and
        /// for a user click offers an immediate sync.
        /// </summary>
        private void btnSaveSettings_Click(object sender, EventArgs e)
        {
            //format the api url
            txtApiUrl.Text = txtApiUrl.Text.Trim();
            // Both URL boxes are trimmed, though only the active mode's box is used below.
            txtDesktopSiteUrl.Text = txtDesktopSiteUrl.Text.Trim();

            string apiUrl = SettingsHelper.APP_MODE == UpdateHelper.AppMode.DigitalSignage ? txtApiUrl.Text : txtDesktopSiteUrl.Text;

            if (!apiUrl.StartsWith("http://") && !apiUrl.StartsWith("https://"))
            {
                apiUrl = "https://" + apiUrl;
            }

            // The check ignores case, so a URL that already holds the service path is not extended
            // a second time.
            if (!apiUrl.ToLower().Contains("/modules/digitalsignage/webservice/digitalsignage.asmx"))
            {
                if (!apiUrl.EndsWith("/"))
                {
                    apiUrl += "/";
                }

                apiUrl += "modules/digitalsignage/webservice/digitalsignage.asmx";
            }

            // Must be worked out before settings.ApiUrl is overwritten on the next line, or a
            // changed URL would compare equal to itself.
            bool clearApiCredentials = apiUrl != settings.ApiUrl ||
                (SettingsHelper.APP_MODE == UpdateHelper.AppMode.DigitalSignage && settings.ApiAuthCode != txtApiAuthCode.Text) ||
                (SettingsHelper.APP_MODE == UpdateHelper.AppMode.Desktop && settings.DesktopBackgroundApiAuthCode != txtDesktopBackgroundAuthCode.Text) ||
                (SettingsHelper.APP_MODE == UpdateHelper.AppMode.Desktop && settings.LockScreenApiAuthCode != txtLockScreenAuthCode.Text);

            // Shared by both modes; the constructor strips the service path back off for display.
            settings.ApiUrl = apiUrl;

            //apply slideshare settings
            if (SettingsHelper.APP_MODE == UpdateHelper.AppMode.DigitalSignage)
            {
                // Trimmed text is written back into the boxes so the screen shows what was stored.
                txtApiAuthCode.Text = txtApiAuthCode.Text.Trim();
                txtSlidesFolder.Text = txtSlidesFolder.Text.Trim();

                settings.ApiAuthCode = txtApiAuthCode.Text;
                settings.SlidesFolder = txtSlidesFolder.Text;

                try
                {
                    // Convert.ToInt32 throws on empty or non-numeric text; the catch falls back to
                    // 5 minutes and shows it.
                    settings.MinutesBetweenSyncs = Convert.ToInt32(txtMinutesBetweenSyncs.Text);
                }
                catch
                {
                    // The default goes into the box first, then is parsed from there, so box and
                    // setting agree.
                    txtMinutesBetweenSyncs.Text = "5";
                    settings.MinutesBetweenSyncs = Convert.ToInt32(txtMinutesBetweenSyncs.Text);
                }

                try
                {
                    settings.SecondsBetweenInformationBarSyncs = Convert.ToInt32(txtSecondsBetweenInformationBarSyncs.Text);
                }
                catch
                {
                    // Same fallback for the information bar interval: 30 seconds.
                    txtSecondsBetweenInformationBarSyncs.Text = "30";
                    settings.SecondsBetweenInformationBarSyncs = Convert.ToInt32(txtSecondsBetweenInformationBarSyncs.Text);
                }

                settings.LoadChromeOnLaunch = chkLoadChromeOnLaunch.Checked;
                settings.DisableInformationBar = chkDisableInfoBar.Checked;

                // Reschedules from the last real sync, so a shorter interval takes effect at once.
                // Example: last sync at 10:00 with 15 minutes gives 10:15. A never-synced install
                // keeps its current next time.
                if (settings.LastSyncTime != DateTime.MinValue)
                {
                    settings.NextSyncTime = settings.LastSyncTime.AddMinutes(settings.MinutesBetweenSyncs);
                }

                // Same rescheduling for the information bar, in seconds.
                if (settings.LastInformationBarSyncTime != DateTime.MinValue)
                {
                    settings.NextInformationBarSyncTime = settings.LastInformationBarSyncTime.AddSeconds(settings.SecondsBetweenInformationBarSyncs);
                }
            }

            //apply desktop settings
            if (SettingsHelper.APP_MODE == UpdateHelper.AppMode.Desktop)
            {
                settings.DesktopBackground = chkDesktopBackground.Checked;
                settings.DesktopBackgroundApiAuthCode = txtDesktopBackgroundAuthCode.Text;
                // The " seconds" suffix added by the focus handlers is removed before parsing.
                settings.DesktopBackgroundSecondsBetweenImages = Convert.ToInt32(txtDesktopBackgroundSecondsBetweenImages.Text.Replace(" seconds", ""));
                settings.LockScreen = chkLockScreen.Checked;
                settings.LockScreenApiAuthCode = txtLockScreenAuthCode.Text;

                settings.ScreenSaver = chkScreensaver.Checked;
                txtScreensaverAuthCode.Text = txtScreensaverAuthCode.Text.Trim();
                // In desktop mode the screensaver's auth code is stored in ApiAuthCode, the same
                // field signage mode uses.
                settings.ApiAuthCode = txtScreensaverAuthCode.Text;

                settings.RandomStart = chkRandomStart.Checked;

                try
                {
                    // Desktop text ends in " minutes", which is removed before parsing; the
                    // fallback here is 30 minutes.
                    settings.MinutesBetweenSyncs = Convert.ToInt32(txtDesktopMinutesBetweenSyncs.Text.Replace(" minutes", ""));
                }
                catch
                {
                    // The fallback keeps the suffix in the box, then removes it again for parsing.
                    txtDesktopMinutesBetweenSyncs.Text = "30 minutes";
                    settings.MinutesBetweenSyncs = Convert.ToInt32(txtDesktopMinutesBetweenSyncs.Text.Replace(" minutes", ""));
                }

                try
                {
                    settings.SecondsBetweenInformationBarSyncs = Convert.ToInt32(txtScreensaverSecondsBetweenInformationBarSyncs.Text.Replace(" seconds", ""));
                }
                catch
                {
                    txtScreensaverSecondsBetweenInformationBarSyncs.Text = "30 seconds";
                    settings.SecondsBetweenInformationBarSyncs = Convert.ToInt32(txtScreensaverSecondsBetweenInformationBarSyncs.Text.Replace(" seconds", ""));
                }

                // Desktop mode stores the bar as enabled; whether it runs is then decided by the
                // ScreenSaver flag below.
                settings.DisableInformationBar =  false;
                // The screensaver's slides live in a folder set by
                // LockScreenAndDesktopBackgroundHelper, not one chosen by the user.
                settings.SlidesFolder = LockScreenAndDesktopBackgroundHelper.SlidesFolderPath_Screensaver;

                // Turning the screensaver on after startup needs the web server; StartWebserver
                // ignores repeat calls.
                if (settings.ScreenSaver)
                {
                    StartWebserver();
                }
            }

            // All three credential pairs are cleared together whenever the URL or any auth code
            // changed.
            if (clearApiCredentials)
            {
                settings.ApiUsername = string.Empty;
                settings.ApiPassword = string.Empty;

                settings.DesktopBackgroundApiUsername = string.Empty;
                settings.DesktopBackgroundApiPassword = string.Empty;

                settings.LockScreenApiUsername = string.Empty;
                settings.LockScreenApiPassword = string.Empty;
            }

            // Saved before the information bar is toggled, since EnableInformationBar saves again
            // with its reload flag set.
            settings.Save();

            // Same mode rules for the information bar as in MainProgram_Load.
            if (SettingsHelper.APP_MODE == UpdateHelper.AppMode.DigitalSignage)
            {
                //enable the infobar if needed
                if (settings.DisableInformationBar)
                {
                    DisableInformationBar();
                }
                else
                {
                    EnableInformationBar();
                }
            }
            else if (SettingsHelper.APP_MODE == UpdateHelper.AppMode.Desktop)
            {
                //enable the infobar if needed
                if (settings.DisableInformationBar || !settings.ScreenSaver)
                {
                    DisableInformationBar();
                }
                else
                {
                    EnableInformationBar();
                }
            }

            LogSlideText("Saved settings");

            // While a sync runs, its own log line reports the next sync time when it ends.
            if (!isUpdating)
            {
                LogSlideText("Next sync time = " + settings.NextSyncTime.ToString());   
            }

            //clear the auth tokens
            UpdateHelper.ResetToken(UpdateHelper.SyncType.DigitalSignage);
            // Every sync type drops its token, so the next request authenticates with the new
            // settings.
            UpdateHelper.ResetToken(UpdateHelper.SyncType.DesktopBackground);
            UpdateHelper.ResetToken(UpdateHelper.SyncType.LockScreen);
            UpdateHelper.ResetToken(UpdateHelper.SyncType.Screensaver);

            // Remote commands pass null for both arguments and so skip the dialog; any real click
            // or event supplies them.
            if (sender != null || e != null)
            {
                string message = string.Empty;

                if (SettingsHelper.APP_MODE == UpdateHelper.AppMode.DigitalSignage)
                {
                    message = "Settings have been saved." + Environment.NewLine + Environment.NewLine + "Would you like to update slides?";
                }
                else if (SettingsHelper.APP_MODE == UpdateHelper.AppMode.Desktop)
                {
                    message = "Settings have been saved." + Environment.NewLine + Environment.NewLine + "Would you like to update content?";
                }

                // Keeps the modal dialog, which takes focus from the form, from starting the
                // minimise-to-tray countdown.
                allowFormDeactivateEvent = false;
                DialogResult dialogResult = MessageBox.Show(message, "Settings saved", MessageBoxButtons.YesNo);
                allowFormDeactivateEvent = true;
                if (dialogResult == DialogResult.Yes)
                {
                    // Clears stored auth error state for every sync type before the forced sync,
                    // then switches to the logs tab so its progress is visible.
                    UpdateHelper.ResetGetAuthTokenErrorMessageAndTime(UpdateHelper.SyncType.DigitalSignage);
                    UpdateHelper.ResetGetAuthTokenErrorMessageAndTime(UpdateHelper.SyncType.LockScreen);
                    UpdateHelper.ResetGetAuthTokenErrorMessageAndTime(UpdateHelper.SyncType.DesktopBackground);
                    UpdateHelper.ResetGetAuthTokenErrorMessageAndTime(UpdateHelper.SyncType.Screensaver);
                    MainTabs.SelectedTab = MainTabs.TabPages[0];

                    btnUpdateNow.Enabled = false;
                    // The forced sync runs on the next timer tick, within about 500 ms.
                    updateImmediately = true;
                }
            }
        }

        /// <summary>
        /// Opens a folder picker that starts at the current text, when set, and writes the chosen
        /// folder back only on OK; nothing is saved until the Save button.
        /// </summary>
        private void btnSlidesFolder_Click_1(object sender, EventArgs e)
        {
            FolderBrowserDialog folderDialog = new FolderBrowserDialog();

            if (!string.IsNullOrEmpty(txtSlidesFolder.Text))
            {
                folderDialog.SelectedPath = txtSlidesFolder.Text;
            }

            // Suppresses the minimise countdown while the picker has focus, as in the Save dialog.
            allowFormDeactivateEvent = false;
            DialogResult dialogResult = folderDialog.ShowDialog();
            allowFormDeactivateEvent = true;

            if (dialogResult == DialogResult.OK)
            {
                txtSlidesFolder.Text = folderDialog.SelectedPath;
            }
        }

        /// <summary>
        /// Removes the unit so the user edits the bare number; LostFocus adds it back.
        /// </summary>
        private void txtDesktopMinutesBetweenSyncsGotFocus(object sender, EventArgs e)
        {
            txtDesktopMinutesBetweenSyncs.Text = txtDesktopMinutesBetweenSyncs.Text.Replace(" minutes", "");
        }

        /// <summary>
        /// Appends the unit, then reparses the text through GetNumberValueFromTextBox and rewrites
        /// it if out of range. Example: "500" becomes "300 minutes".
        /// </summary>
        private void txtDesktopMinutesBetweenSyncsLostFocus(object sender, EventArgs e)
        {
            Int32 minutes;

            //put the text in and validate
            txtDesktopMinutesBetweenSyncs.Text = txtDesktopMinutesBetweenSyncs.Text + " minutes";

            // Only values below zero, including the -1 from unparseable text, become 1; 0 is
            // kept.
            minutes = GetNumberValueFromTextBox(txtDesktopMinutesBetweenSyncs);

            if (minutes < 0)
            {
                txtDesktopMinutesBetweenSyncs.Text = "1 minutes";
            }
            else if (minutes > 300)
            {
                // 300 minutes is the upper limit; values from 0 to 300 keep what was typed plus
                // the unit.
                txtDesktopMinutesBetweenSyncs.Text = "300 minutes";
            }
        }

        /// <summary>
        /// Removes the unit so the number can be edited.
        /// </summary>
        private void txtScreensaverSecondsBetweenInformationBarSyncsGotFocus(object sender, EventArgs e)
        {
            txtScreensaverSecondsBetweenInformationBarSyncs.Text = txtScreensaverSecondsBetweenInformationBarSyncs.Text.Replace(" seconds", "");
        }

        /// <summary>
        /// Appends " seconds", then clamps to 10–600. Example: "3" becomes "10 seconds" and "900"
        /// becomes "600 seconds".
        /// </summary>
        private void txtScreensaverSecondsBetweenInformationBarSyncsLostFocus(object sender, EventArgs e)
        {
            Int32 seconds;

            //put the text in and validate
            txtScreensaverSecondsBetweenInformationBarSyncs.Text = txtScreensaverSecondsBetweenInformationBarSyncs.Text + " seconds";

            // Unparseable text gives -1, which the lower bound turns into 10 seconds.
            seconds = GetNumberValueFromTextBox(txtScreensaverSecondsBetweenInformationBarSyncs);

            if (seconds < 10)
            {
                txtScreensaverSecondsBetweenInformationBarSyncs.Text = "10 seconds";
            }
            else if (seconds > 600)
            {
                txtScreensaverSecondsBetweenInformationBarSyncs.Text = "600 seconds";
            }
        }

        /// <summary>
        /// Removes the unit so the number can be edited.
        /// </summary>
        private void txtDesktopBackgroundSecondsBetweenImagesGotFocus(object sender, EventArgs e)
        {
            txtDesktopBackgroundSecondsBetweenImages.Text = txtDesktopBackgroundSecondsBetweenImages.Text.Replace(" seconds", "");
        }

        /// <summary>
        /// Appends " seconds", then clamps the image interval to 5–7200 seconds; unparseable text
        /// (-1) becomes "5 seconds".
        /// </summary>
        private void txtDesktopBackgroundSecondsBetweenImagesLostFocus(object sender, EventArgs e)
        {
            Int32 seconds;

            //put the text in and validate
            txtDesktopBackgroundSecondsBetweenImages.Text = txtDesktopBackgroundSecondsBetweenImages.Text + " seconds";

            seconds = GetNumberValueFromTextBox(txtDesktopBackgroundSecondsBetweenImages);

            // Example: "2" becomes "5 seconds", and "9000" becomes "7200 seconds".
            if (seconds < 5)
            {
                txtDesktopBackgroundSecondsBetweenImages.Text = "5 seconds";
            }
            else if (seconds > 7200)
            {
                txtDesktopBackgroundSecondsBetweenImages.Text = "7200 seconds";
            }
        }
        
        #endregion

        #region external initiated updates

        /// <summary>
        /// Parses a box's text after removing either unit suffix, returning -1 when parsing fails;
        /// callers treat -1 as below their lower bound.
        /// </summary>
        private Int32 GetNumberValueFromTextBox(TextBox textBox)
        { 
            Int32 result; 

            try
            {
                // Example: "45 seconds" gives 45, and "12 minutes" gives 12.
                result = Convert.ToInt32(textBox.Text.Replace(" seconds", "").Replace(" minutes", ""));
            }
            catch
            {
                // Empty text, letters or values beyond the Int32 range all land here.
                result = -1;
            }

            return result;
        }

        /// <summary>
        /// Runs one slide sync through UpdateHelper, then stores the next due time. It returns at
        /// once in desktop mode without the screensaver, and does nothing while another slide sync
        /// is running.
        /// </summary>
        private void DoUpdate() 
        {
            // Desktop slides only feed the screensaver, so there is nothing to sync without it.
            if (SettingsHelper.APP_MODE == UpdateHelper.AppMode.Desktop && !settings.ScreenSaver)
            {
                return;
            }

            // A tick or button press that arrives mid-sync does nothing.
            if (!isUpdating)
            {
                isUpdating = true;
                
                // Runs on the timer thread, so the button is changed through Invoke, which waits
                // for the UI thread to apply it.
                this.Invoke((MethodInvoker)delegate 
                {
                    btnUpdateNow.Enabled = false;
                });

                // Taken before the sync starts, so the interval counts from the start. Example:
                // start at 10:00 with 5 minutes gives a next sync at 10:05, however long the sync
                // takes.
                DateTime lastSyncTime = DateTime.Now;

                // Recreates a deleted slides folder before downloading into it (signage mode
                // only).
                EnsureSlideFolder();
                // The sync type follows the mode: DigitalSignage for the signage app, Screensaver
                // for the desktop player.
                UpdateHelper.ResetGetAuthTokenErrorMessageAndTime(SettingsHelper.APP_MODE == UpdateHelper.AppMode.DigitalSignage ? UpdateHelper.SyncType.DigitalSignage : UpdateHelper.SyncType.Screensaver);
                UpdateHelper.DoUpdate(settings, lastSyncTime);

                // Stores and logs the next due time based on the start time captured above.
                UpdateAndDisplaySyncTimes(lastSyncTime, SettingsHelper.APP_MODE == UpdateHelper.AppMode.DigitalSignage ? UpdateHelper.SyncType.DigitalSignage : UpdateHelper.SyncType.Screensaver);

                isUpdating = false;

                // Re-enables the button that btnUpdateNow_Click and the line above disabled.
                this.Invoke((MethodInvoker)delegate
                {
                    btnUpdateNow.Enabled = true;
                });
            }
        }

        /// <summary>
        /// Runs one information bar sync unless the bar is disabled, the desktop screensaver is
        /// off, or a bar sync is already running.
        /// </summary>
        private void DoInformationBarUpdate()
        {
            if (SettingsHelper.APP_MODE == UpdateHelper.AppMode.Desktop && !settings.ScreenSaver)
            {
                return;
            }

            // Skipping a disabled bar does not reset its schedule, so the check repeats on every
            // tick until it is enabled.
            if (!settings.DisableInformationBar && !isUpdatingInformationBar)
            {
                isUpdatingInformationBar = true;

                EnsureSlideFolder();
                UpdateHelper.DoInformationBarUpdate(settings);

                // Unlike slide syncs, the next bar sync counts from the end of this one.
                UpdateAndDisplayInformationBarSyncTimes();

                isUpdatingInformationBar = false;
            }
        }

        /// <summary>
        /// Hands the settings and both log lists to SendDataHelper; the flag blocks a second
        /// concurrent send.
        /// </summary>
        private void SendDataToServer()
        {
            if (!isSendingDataToServer)
            {
                isSendingDataToServer = true;
                SendDataHelper.SendDataToServer(settings, slideLogValues, informationBarLogValues);
                isSendingDataToServer = false;
            }
        }

        /// <summary>
        /// Fetches desktop background and lock screen images with a separate auth token for each,
        /// logs the outcome, refreshes the login screen image when lock screen images changed, and
        /// stores the next shared image sync time.
        /// </summary>
        private void DoDesktopBackgroundAndLockScreenUpdate() 
        {
            // Returns before the busy flag or schedule is touched, so a disabled feature leaves
            // its next sync time unchanged.
            if (!settings.DesktopBackground && !settings.LockScreen)
            { 
                return;
            }

            //the development server has a self signed certificate, accept it for that host only
            if (!string.IsNullOrEmpty(settings.ApiUrl) && settings.ApiUrl.IndexOf("coredev4.example") > -1)
            {
                // Replaces the process-wide certificate callback: certificates without errors
                // pass, and otherwise only requests whose host contains the development host name
                // checked above.
                ServicePointManager.ServerCertificateValidationCallback =
                    delegate (Object sender, System.Security.Cryptography.X509Certificates.X509Certificate cert, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
                    {
                        if (sslPolicyErrors == System.Net.Security.SslPolicyErrors.None)
                        {
                            return true;
                        }

                        HttpWebRequest webRequest = sender as HttpWebRequest;
                        return webRequest != null && webRequest.RequestUri.Host.IndexOf("coredev4.example") > -1;
                    };
            }            

            // Only one image sync runs at a time; overlapping ticks skip.
            if (!isUpdatingDesktopBackgroundAndLockScreen)
            {
                isUpdatingDesktopBackgroundAndLockScreen = true;

                // Disabled through Invoke because this runs on the timer thread.
                this.Invoke((MethodInvoker)delegate
                {
                    btnUpdateNow.Enabled = false;
                });

                // Captured before the downloads, so the next image sync time counts from the start
                // of this one.
                DateTime lastSyncTime = DateTime.Now;

                // Both image sync types start with cleared auth error state.
                UpdateHelper.ResetGetAuthTokenErrorMessageAndTime(UpdateHelper.SyncType.DesktopBackground);
                UpdateHelper.ResetGetAuthTokenErrorMessageAndTime(UpdateHelper.SyncType.LockScreen);

                //desktop background
                if (settings.DesktopBackground)
                {
                    // An empty token means authentication failed; it is logged with the error text
                    // and the download is skipped.
                    AuthToken authToken = UpdateHelper.GetAuthToken(settings, UpdateHelper.SyncType.DesktopBackground); 

                    // Each section stands alone, so a failed desktop background token does not
                    // stop the lock screen sync.
                    if (String.IsNullOrEmpty(authToken.token))
                    {
                        UpdateHelper.LogSlideText("Cannot get a desktop background auth token - " + authToken.errorMessage);
                    }
                    else
                    {
                        LockScreenAndDesktopBackgroundHelper.UpdateImagesFromServerResponse desktopBackgroundResult =
                                LockScreenAndDesktopBackgroundHelper.UpdateImagesFromServer(authToken.token, settings, UpdateHelper.SyncType.DesktopBackground);

                        if (desktopBackgroundResult.Success)
                        {
                            UpdateHelper.LogSlideText(string.Format("Desktop background images updated - {0} images downloaded, {1} images deleted", desktopBackgroundResult.ImagesDownloaded, desktopBackgroundResult.ImagesDeleted));
                        }
                        else
                        {
                            UpdateHelper.LogSlideText(string.Format("Desktop background images update error - {0}", desktopBackgroundResult.ErrorMessage));
                        }
                    }
                }

                //lock screen
                if (settings.LockScreen)
                {
                    // The lock screen asks for its own token, with its own auth code and
                    // credentials.
                    AuthToken authToken = UpdateHelper.GetAuthToken(settings, UpdateHelper.SyncType.LockScreen); 

                    if (String.IsNullOrEmpty(authToken.token))
                    {
                        UpdateHelper.LogSlideText("Cannot get a lock screen auth token - " + authToken.errorMessage);
                    }
                    else
                    {
                        LockScreenAndDesktopBackgroundHelper.UpdateImagesFromServerResponse lockScreenResult =
                                LockScreenAndDesktopBackgroundHelper.UpdateImagesFromServer(authToken.token, settings, UpdateHelper.SyncType.LockScreen);

                        // Runs after the download whether or not it succeeded, once a token was
                        // obtained.
                        LockScreenAndDesktopBackgroundHelper.SetLockScreenSlideshowFolder();

                        if (lockScreenResult.Success)
                        {
                            UpdateHelper.LogSlideText(string.Format("Lock screen images updated - {0} images downloaded, {1} images deleted", lockScreenResult.ImagesDownloaded, lockScreenResult.ImagesDeleted));
                        }
                        else
                        {
                            UpdateHelper.LogSlideText(string.Format("Lock screen images update error - {0}", lockScreenResult.ErrorMessage));
                        }

                        //update images
                        if (lockScreenResult.ImagesDownloaded > 0 || lockScreenResult.ImagesDeleted > 0)
                        {
                            // Refreshes the login screen image at once instead of waiting up to
                            // two minutes for the timer.
                            UpdateLoginScreenImage();
                        }
                    }
                }

                //update the times
                UpdateAndDisplaySyncTimes(lastSyncTime, UpdateHelper.SyncType.DesktopBackground);

                //reset the flag
                isUpdatingDesktopBackgroundAndLockScreen = false;

                // Re-enabled after the flag is cleared, so a click can queue the next forced sync.
                this.Invoke((MethodInvoker)delegate
                {
                    btnUpdateNow.Enabled = true;
                });
            }
        }

        /// <summary>
        /// Asks the helper to refresh the login screen image and schedules the next refresh two
        /// minutes later; the flag skips overlapping calls.
        /// </summary>
        private void UpdateLoginScreenImage()
        {
            if (!isUpdatingLoginScreenImage)
            {
                isUpdatingLoginScreenImage = true;

                LockScreenAndDesktopBackgroundHelper.UpdateLoginScreenImage();
                // The two-minute interval is fixed here and not read from settings.
                nextUpdateLoginScreenImageTime = DateTime.Now.AddMinutes(2);
                isUpdatingLoginScreenImage = false;
            }
        }

        /// <summary>
        /// Applies the next desktop background image, centred, and schedules the next change from
        /// settings. A null or empty path changes nothing but still moves the schedule on.
        /// </summary>
        private void SetBackgroundImage(bool randomImage)
        {
            if (!isSettingBackgroundImage)
            {
                //set the background image
                isSettingBackgroundImage = true;

                // With randomImage true the helper is asked for a random image; otherwise for the
                // next one.
                string path = LockScreenAndDesktopBackgroundHelper.GetNextBackgroundImagePath(randomImage);

                if (!String.IsNullOrEmpty(path))
                {                                
                    LockScreenAndDesktopBackgroundHelper.SetDesktopBackgroundImage(path, LockScreenAndDesktopBackgroundHelper.Style.Centered);
                }
              
                // Set in memory only, without Save. Example: 30 seconds between images means the
                // timer changes the image again 30 seconds from now.
                settings.NextBackgroundImageUpdateTime = DateTime.Now.AddSeconds(settings.DesktopBackgroundSecondsBetweenImages);
                isSettingBackgroundImage = false;
            }
        }

        #endregion.

        #region private methods

        /// <summary>
        /// Creates the slides folder in signage mode when it is set and missing; failures are
        /// ignored and surface later in the sync.
        /// </summary>
        private void EnsureSlideFolder()
        {
            // Skips an empty folder setting and desktop mode, whose slides folder is managed
            // elsewhere.
            if (SettingsHelper.APP_MODE == UpdateHelper.AppMode.DigitalSignage && !string.IsNullOrEmpty(settings.SlidesFolder) && !Directory.Exists(settings.SlidesFolder))
            {
                try
                {
                    Directory.CreateDirectory(settings.SlidesFolder);
                }
                catch
                {
                    //ignore on purpose. this will fail if there is no access rights, for example c:\ is not accessible
                }
            }
        }

        /// <summary>
        /// Sets the next due time from the given start time and MinutesBetweenSyncs, saves, and
        /// logs it. Slide and screensaver syncs share NextSyncTime; desktop background and lock
        /// screen share the image time.
        /// </summary>
        private void UpdateAndDisplaySyncTimes(DateTime lastSyncTime, UpdateHelper.SyncType syncType)
        {
            // Example: lastSyncTime 10:00 with 30 minutes gives 10:30.
            if (syncType == UpdateHelper.SyncType.DigitalSignage || syncType == UpdateHelper.SyncType.Screensaver)
            {
                settings.NextSyncTime = lastSyncTime.AddMinutes(settings.MinutesBetweenSyncs);
            }
            else if (syncType == UpdateHelper.SyncType.DesktopBackground || syncType == UpdateHelper.SyncType.LockScreen)
            {
                // The image schedule uses the same MinutesBetweenSyncs as slides.
                settings.NextDesktopBackgroundAndLockScreenSyncTime = lastSyncTime.AddMinutes(settings.MinutesBetweenSyncs);
            }

            // Saved so the schedule survives a restart.
            settings.Save();

            if (syncType == UpdateHelper.SyncType.DigitalSignage || syncType == UpdateHelper.SyncType.Screensaver)
            {
                UpdateHelper.LogSlideText("Next slide sync time = " + settings.NextSyncTime.ToString());
            }
            else if (syncType == UpdateHelper.SyncType.DesktopBackground || syncType == UpdateHelper.SyncType.LockScreen)
            {
                UpdateHelper.LogSlideText("Next image sync time = " + settings.NextDesktopBackgroundAndLockScreenSyncTime.ToString());
            }
         }

        /// <summary>
        /// Sets the next information bar sync from now plus the interval in seconds, saves, and
        /// logs it through UpdateHelper.
        /// </summary>
        private void UpdateAndDisplayInformationBarSyncTimes()
        {
            // Example: 30 seconds after a sync that ends at 10:00:00 gives 10:00:30.
            settings.NextInformationBarSyncTime = DateTime.Now.AddSeconds(settings.SecondsBetweenInformationBarSyncs);
            settings.Save();

            UpdateHelper.LogInfoBarText("Next information bar sync time = " + settings.NextInformationBarSyncTime.ToString());
        }

        /// <summary>
        /// Switches to the logs tab (index 0); the header label and version position match the
        /// constructor's logs layout.
        /// </summary>
        private void btnGotoLogs_Click(object sender, EventArgs e)
        {
            MainTabs.SelectedIndex = 0;
            lblLogs.Text = "Logs";
            lblCurrentVersion.Location = new Point(118, 46);
        }

        /// <summary>
        /// Opens the active mode's settings tab, index 1 for signage or 2 for desktop, and moves
        /// the version label next to the longer header text.
        /// </summary>
        private void btnSettings_Click(object sender, EventArgs e)
        {
            if (SettingsHelper.APP_MODE == UpdateHelper.AppMode.DigitalSignage)
            {
                MainTabs.SelectedIndex = 1;
            }
            else if (SettingsHelper.APP_MODE == UpdateHelper.AppMode.Desktop)
            {
                MainTabs.SelectedIndex = 2;
            }

            lblLogs.Text = "Settings";
            lblCurrentVersion.Location = new Point(180, 46);
        }

        /// <summary>
        /// Closing the form fires MainProgram_FormClosing, which stops the sync timer.
        /// </summary>
        private void btnCloseForm_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Minimising fires OnResize, which moves the window to the tray when AutoMinimiseToTray is
        /// on.
        /// </summary>
        private void btnMinimizeForm_Click(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// Stops and disposes the thread-pool timer so no sync tick starts while the form is being
        /// torn down.
        /// </summary>
        private void MainProgram_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (timer != null)
            {
                // Infinite due time and period stop further callbacks before Dispose.
                timer.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
                timer.Dispose();
            }
        }

        #endregion

        #region paint events
        
        /// <summary>
        /// Draws a one-pixel border around each input panel it is attached to in the designer.
        /// Width - 1 and Height - 1 are needed because DrawRectangle covers one pixel past the
        /// given size: an 82×40 panel gets a rectangle from 0,0 sized 81×39.
        /// </summary>
        private void PaintInputBorder(object sender, PaintEventArgs e)
        {
            // The pen is disposed after each paint by the using block.
            using (Pen pen = new Pen(Color.FromArgb(193, 222, 236)))
                e.Graphics.DrawRectangle(pen, 0, 0, ((Panel)sender).Width - 1, ((Panel)sender).Height - 1);
        }

        #endregion

        #region input events

        /// <summary>
        /// Lets through digits and control keys such as Backspace and blocks every other typed
        /// character; together with MaxLength 6 this keeps typed input to short whole numbers.
        /// </summary>
        private void txtMinutesBetweenSyncs_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = !Char.IsDigit(e.KeyChar) && !Char.IsControl(e.KeyChar);
        }

        /// <summary>
        /// Same digit-only typing rule for the information bar interval.
        /// </summary>
        private void txtSecondsBetweenInformationBarSyncs_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = !Char.IsDigit(e.KeyChar) && !Char.IsControl(e.KeyChar);
        }

        #endregion

        #region hover events

        /// <summary>
        /// Each MouseEnter/MouseLeave pair swaps the button between its "on" and "off" image
        /// resources to show hover.
        /// </summary>
        private void btnSettings_MouseEnter(object sender, EventArgs e)
        {
            btnSettings.Image = Properties.Resources.btn_settings_on;
        }

        private void btnSettings_MouseLeave(object sender, EventArgs e)
        {
            btnSettings.Image = Properties.Resources.btn_settings_off;
        }

        private void btnLaunchBrowser_MouseEnter(object sender, EventArgs e)
        {
            btnLaunchBrowser.Image = Properties.Resources.btn_launch_chrome_on;
        }

        private void btnLaunchBrowser_MouseLeave(object sender, EventArgs e)
        {
            btnLaunchBrowser.Image = Properties.Resources.btn_launch_chrome_off;
        }

        /// <summary>
        /// The update button's image depends on the mode: slides in signage mode, images on the
        /// desktop, matching the image set in the constructor.
        /// </summary>
        private void btnUpdateNow_MouseEnter(object sender, EventArgs e)
        {
            if (SettingsHelper.APP_MODE == UpdateHelper.AppMode.DigitalSignage)
            {
                btnUpdateNow.Image = Properties.Resources.btn_update_slides_on;
            }
            else
            {
                btnUpdateNow.Image = Properties.Resources.btn_update_images_on;
            }
        }

        private void btnUpdateNow_MouseLeave(object sender, EventArgs e)
        {
            if (SettingsHelper.APP_MODE == UpdateHelper.AppMode.DigitalSignage)
            {
                btnUpdateNow.Image = Properties.Resources.btn_update_slides_off;
            }
            else
            {
                btnUpdateNow.Image = Properties.Resources.btn_update_images_off;
            }
        }

        private void btnGotoLogs_MouseEnter(object sender, EventArgs e)
        {
            btnGotoLogs.Image = Properties.Resources.btn_logs_on;
        }

        private void btnGotoLogs_MouseLeave(object sender, EventArgs e)
        {
            btnGotoLogs.Image = Properties.Resources.btn_Logs_off;
        }

        private void btnSaveSettings_MouseEnter(object sender, EventArgs e)
        {
            btnSaveSettings.Image = Properties.Resources.btn_save_on;
        }

        private void btnSaveSettings_MouseLeave(object sender, EventArgs e)
        {
            btnSaveSettings.Image = Properties.Resources.btn_save_off;
        }

        private void btnCloseForm_MouseEnter(object sender, EventArgs e)
        {
            btnCloseForm.Image = Properties.Resources.btn_close_on;
        }

        private void btnCloseForm_MouseLeave(object sender, EventArgs e)
        {
            btnCloseForm.Image = Properties.Resources.btn_close_off;
        }

        private void btnMinimizeForm_MouseEnter(object sender, EventArgs e)
        {
            btnMinimizeForm.Image = Properties.Resources.btn_minimize_on;
        }

        private void btnMinimizeForm_MouseLeave(object sender, EventArgs e)
        {
            btnMinimizeForm.Image = Properties.Resources.btn_minimize_off;
        }

        #endregion

        #region drag drop events

        /// <summary>
        /// Window message for a left button press outside the client area; sent with HTCAPTION it
        /// makes Windows act as if the title bar were pressed.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 0xA1;
        /// <summary>
        /// Hit-test code for the caption area.
        /// </summary>
        public const int HTCAPTION = 0x2;

        // Named in lower case: Mono maps "User32.dll" to a support library of its own.
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        /// <summary>
        /// Releases the mouse capture the control took on button-down, so Windows can take the drag
        /// over.
        /// </summary>
        [DllImportAttribute("user32.dll")]
        public static extern bool ReleaseCapture();

        /// <summary>
        /// Attached to the header panel, logo and header labels; dragging with the left button
        /// moves the borderless form like a title bar.
        /// </summary>
        private void pnlHeader_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Capture must be released before the message is sent, or the control that holds
                // it keeps receiving the mouse.
                ReleaseCapture();
                SendMessage(this.Handle, WM_NCLBUTTONDOWN, HTCAPTION, 0);
            }
        }

        #endregion

        #region private custom font

        /// <summary>
        /// Holds the font loaded from memory; kept as a field so the collection stays alive while
        /// controls use its family.
        /// </summary>
        private PrivateFontCollection myFont;

        /// <summary>
        /// Loads the embedded font resource into a private collection and, if it can be measured,
        /// applies it at fixed sizes to the header, labels, inputs and logs.
        /// </summary>
        private void InitCustomFont()
        {
            myFont = new PrivateFontCollection();

            // The resource is a byte array; AddMemoryFont needs a pointer to unmanaged memory,
            // hence the copy below.
            int fontLength = Properties.Resources.HelveticaNeue.Length;

            // Unmanaged block sized to the font data, filled by Marshal.Copy.
            IntPtr data = Marshal.AllocCoTaskMem(fontLength);
            Marshal.Copy(Properties.Resources.HelveticaNeue, 0, data, fontLength);
        
            // After this, Families[0] is the loaded family.
            myFont.AddMemoryFont(data, fontLength);

            // libgdiplus (Mono) can't measure or draw a font of a private collection and throws
            // here, before any control takes it; the designer's fonts then stay.
            try
            {
                myFont.Families[0].GetEmHeight(FontStyle.Regular);
            }
            catch (ArgumentException)
            {
                return;
            }

            // Sizes are 32 for the header, 14 for labels and version, 13 for inputs and 10 for the
            // logs.
            lblLogs.Font = new Font(myFont.Families[0], 32);
            lblCurrentVersion.Font = new Font(myFont.Families[0], 14);
            label1.Font = label2.Font = label4.Font = label5.Font = label6.Font = label7.Font = label8.Font = new Font(myFont.Families[0], 14);
            txtApiUrl.Font = txtApiAuthCode.Font = txtSlidesFolder.Font = txtMinutesBetweenSyncs.Font = txtSecondsBetweenInformationBarSyncs.Font =
                chkDisableInfoBar.Font = chkLoadChromeOnLaunch.Font = txtDesktopSiteUrl.Font = txtDesktopBackgroundAuthCode.Font =
                txtDesktopBackgroundSecondsBetweenImages.Font = txtLockScreenAuthCode.Font = txtScreensaverAuthCode.Font =
                txtDesktopMinutesBetweenSyncs.Font = txtScreensaverSecondsBetweenInformationBarSyncs.Font = new Font(myFont.Families[0], 13);
            // The log boxes get the smallest size to fit more of their 50 lines.
            txtSlideLog.Font = txtInfoBarLog.Font = new Font(myFont.Families[0], 10);
        }
    
        #endregion

        /// <summary>
        /// Restores the hidden window from the tray: back in the taskbar, shown, normal state, and
        /// the tray icon hidden until the next minimise.
        /// </summary>
        private void trayIcon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ShowInTaskbar = true;
            Show();
            this.WindowState = FormWindowState.Normal;
            this.trayIcon.Visible = false;
        }

        /// <summary>
        /// Sends the window to the tray whenever it becomes minimised while AutoMinimiseToTray is
        /// on.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // Reading settings here may trigger the lazy settings load.
            if (WindowState == FormWindowState.Minimized && settings.AutoMinimiseToTray)
            {
                MinimizeToTray();
            }
        }

        //minimize to the tray
        private void MinimizeToTray()
        {
            // Shows the tray icon, then minimises and hides the window; errors are swallowed.
            try
            {
                if (trayIcon != null)
                {
                    trayIcon.Visible = true;
                }

                // Setting Minimized here raises OnResize again, which can call this method a
                // second time; the repeated steps are harmless.
                WindowState = FormWindowState.Minimized;
                // Mono recreates the window to change this flag, and a minimised one then waits
                // for an event that never comes; a hidden window has no taskbar entry there anyway.
                if (Type.GetType("Mono.Runtime") == null)
                {
                    ShowInTaskbar = false;
                }
                // After Hide the window is reached only through the tray icon.
                Hide();
            }
            catch
            {
            }
        }

        //when focus is lost, minimize
        private void MainProgram_Deactivate(object sender, EventArgs e)
        {
            // Starts the 60-second countdown when the window loses focus, unless a dialog of this
            // form caused the loss.
            if (allowFormDeactivateEvent && settings.AutoMinimiseToTray)
            {
                minimiseToTrayTimer.Start();
            }
        }

        /// <summary>
        /// Regaining focus before the countdown ends cancels the hide.
        /// </summary>
        private void MainProgram_Activated(object sender, EventArgs e)
        {
            if (allowFormDeactivateEvent && settings.AutoMinimiseToTray)
            {
                minimiseToTrayTimer.Stop();
            }
        }

        /// <summary>
        /// Handler for the tray menu's Exit item; it hides the icon before exiting so none is left
        /// in the notification area.
        /// </summary>
        private void OnExit(object sender, EventArgs e)
        {
            try
            {
                trayIcon.Visible = false;
                Application.Exit();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Fires once after 60 seconds without focus and hides the window to the tray.
        /// </summary>
        private void MinimiseToTrayTimer_Tick(object sender, EventArgs e)
        {
            MinimizeToTray();
            // Stopped after each tick, so it acts as a one-shot until Deactivate starts it again.
            minimiseToTrayTimer.Stop();
        }
    }
}
