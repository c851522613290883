using System;
using System.IO;

namespace Digital_Signage.DAL
{
    /// <summary>
    /// The app's settings, stored as settings.xml in the app data folder.
    /// </summary>
    public class DigitalSignageSettings
    {
        private static readonly object saveLock = new object();

        public string ApiUrl { get; set; }
        public string ApiAuthCode { get; set; }
        public string ApiUsername { get; set; }
        public string ApiPassword { get; set; }
        public string ApiVersion { get; set; }
        public string UniqueDeviceId { get; set; }
        public string SlidesFolder { get; set; }
        public int MinutesBetweenSyncs { get; set; }
        public int SecondsBetweenInformationBarSyncs { get; set; }
        public bool LoadChromeOnLaunch { get; set; }
        public bool DisableInformationBar { get; set; }
        public bool ReloadInformationBar { get; set; }
        public bool AutoMinimiseToTray { get; set; }
        public bool AutoRestartChrome { get; set; }
        public DateTime LastSyncTime { get; set; }
        public DateTime NextSyncTime { get; set; }
        public DateTime LastInformationBarSyncTime { get; set; }
        public DateTime NextInformationBarSyncTime { get; set; }
        public DateTime NextDataSendTime { get; set; }
        public DateTime? OverwriteUserSettingsDatetime { get; set; }

        // desktop mode
        public bool DesktopBackground { get; set; }
        public string DesktopBackgroundApiAuthCode { get; set; }
        public string DesktopBackgroundApiUsername { get; set; }
        public string DesktopBackgroundApiPassword { get; set; }
        public int DesktopBackgroundSecondsBetweenImages { get; set; }
        public DateTime NextBackgroundImageUpdateTime { get; set; }
        public bool LockScreen { get; set; }
        public string LockScreenApiAuthCode { get; set; }
        public string LockScreenApiUsername { get; set; }
        public string LockScreenApiPassword { get; set; }
        public DateTime LastDesktopBackgroundAndLockScreenSyncTime { get; set; }
        public DateTime NextDesktopBackgroundAndLockScreenSyncTime { get; set; }
        public bool ScreenSaver { get; set; }
        public bool RandomStart { get; set; }

        public void Save()
        {
            // The timer thread and the UI thread both save, so writes take turns.
            lock (saveLock)
            {
                File.WriteAllText(Path.Combine(SettingsHelper.EnsureAppDataFolder(), "settings.xml"), SettingsHelper.SerializeObjectToXmlString(this));
            }
        }
    }
}
