/*
 * Loads the app's settings for the current APP_MODE. It reads settings.xml from a per-mode app
 * data folder and merges in init_settings.xml from the app folder when that file carries a newer
 * overwrite timestamp. If there is no settings.xml, the init file, or else built-in defaults, is
 * used. It then fills zero or empty values with fallbacks. APP_MODE controls the folder name, the
 * web server port, the sync interval and which fields the merge touches, so the mode must be set
 * before these members are first used.
 */
using System;
using Digital_Signage.DAL;
using System.IO;
using System.Xml.Serialization;

namespace Digital_Signage
{
    public class SettingsHelper
    {
        /// <summary>
        /// Used as the message box title and sent to the server with the device data.
        /// </summary>
        public static string APP_VERSION = "v4.0.0";
        public static string APP_BUILDTIME = "20-09-2024";
        /// <summary>
        /// The default mode, which Program.Main can change at startup before anything reads it.
        /// </summary>
        public static UpdateHelper.AppMode APP_MODE = UpdateHelper.AppMode.DigitalSignage;

        /// <summary>
        /// Cached on first read, so a later change to APP_MODE does not change the port.
        /// </summary>
        private static int? _webServerPort = null;

        public static int WebServerPort
        {
            get
            {
                if (_webServerPort == null)
                {
                    if (SettingsHelper.APP_MODE == UpdateHelper.AppMode.DigitalSignage)
                    {
                        _webServerPort = 8080;
                    }
                    else if (SettingsHelper.APP_MODE == UpdateHelper.AppMode.Desktop)
                    {
                        _webServerPort = 8081;
                    }
                }

                // Value needs one of the two branches above to have set the port; if neither
                // matched, the cache stays null and Value throws.
                return _webServerPort.Value;
            }
        }

        public static DigitalSignageSettings LoadSettings()
        {
            // These defaults are used only when neither settings file exists;
            // DesktopBackgroundSecondsBetweenImages is not set here and is filled in further down.
            var defaultSettings = new DigitalSignageSettings
            {
                MinutesBetweenSyncs = SettingsHelper.APP_MODE == UpdateHelper.AppMode.DigitalSignage ? 5 : 30,
                SecondsBetweenInformationBarSyncs = 30,
                LoadChromeOnLaunch = true,
                DisableInformationBar = false,
                AutoMinimiseToTray = true,
                AutoRestartChrome = true,
                RandomStart = true
            };

            var appDataPath = EnsureAppDataFolder();
            var xmlPath = Path.Combine(appDataPath, "settings.xml");
            var xmlPathInitSettings = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "init_settings.xml");

            DigitalSignageSettings settings;

            // There are three cases: a stored file, possibly merged with the init file; no stored
            // file but an init file, which is copied; or neither file, which gives the defaults.
            if (File.Exists(xmlPath))
            {
                settings = DeserializeXmlStringToObject<DigitalSignageSettings>(File.ReadAllText(xmlPath));

                if (File.Exists(xmlPathInitSettings))
                {
                    var initSettings = DeserializeXmlStringToObject<DigitalSignageSettings>(File.ReadAllText(xmlPathInitSettings));

                    if (initSettings.OverwriteUserSettingsDatetime != null)
                    {
                        // The init file applies only when its timestamp is newer than the stored
                        // one, or the stored one is unset. For example, stored day 1 and init day
                        // 2 means the init file applies; the stored stamp then becomes day 2, so
                        // the same file is skipped on later loads. Equal stamps also skip it.
                        if (settings.OverwriteUserSettingsDatetime == null || (initSettings.OverwriteUserSettingsDatetime > settings.OverwriteUserSettingsDatetime))
                        {
                            // An empty URL in init_settings.xml leaves the stored one, so it is no change.
                            var urlChanged = !String.IsNullOrEmpty(initSettings.ApiUrl) && settings.ApiUrl != initSettings.ApiUrl;

                            if (SettingsHelper.APP_MODE == UpdateHelper.AppMode.DigitalSignage)
                            {
                                // The comparison is made before the fields are overwritten below;
                                // after overwriting, the old and new values would always match.
                                var authCodeOrUrlChanged = (urlChanged
                                                        || (!String.IsNullOrEmpty(initSettings.ApiAuthCode) && settings.ApiAuthCode != initSettings.ApiAuthCode));

                                if (!String.IsNullOrEmpty(initSettings.ApiUrl))
                                {
                                    settings.ApiUrl = initSettings.ApiUrl;
                                }

                                if (!String.IsNullOrEmpty(initSettings.ApiAuthCode))
                                {
                                    settings.ApiAuthCode = initSettings.ApiAuthCode;
                                }

                                if (!String.IsNullOrEmpty(initSettings.SlidesFolder))
                                {
                                    settings.SlidesFolder = initSettings.SlidesFolder;
                                }

                                // Credentials for the old URL or auth code are cleared, so a
                                // server change never keeps the previous login.
                                if (authCodeOrUrlChanged)
                                {
                                    settings.ApiUsername = String.Empty;
                                    settings.ApiPassword = String.Empty;
                                }

                                // Zero or negative intervals leave the stored value in place, but
                                // the two booleans below are always copied from the init file.
                                if (initSettings.MinutesBetweenSyncs > 0)
                                {
                                    settings.MinutesBetweenSyncs = initSettings.MinutesBetweenSyncs;
                                }
                                if (initSettings.SecondsBetweenInformationBarSyncs > 0)
                                {
                                    settings.SecondsBetweenInformationBarSyncs = initSettings.SecondsBetweenInformationBarSyncs;
                                }
                                settings.LoadChromeOnLaunch = initSettings.LoadChromeOnLaunch;
                                settings.DisableInformationBar = initSettings.DisableInformationBar;
                            }
                            else if (SettingsHelper.APP_MODE == UpdateHelper.AppMode.Desktop)
                            {
                                // Each of the three credential pairs is cleared when the URL
                                // changes or when its own auth code changes. These checks run
                                // before the codes are overwritten further down.
                                if (urlChanged
                                    || (!String.IsNullOrEmpty(initSettings.DesktopBackgroundApiAuthCode) && settings.DesktopBackgroundApiAuthCode != initSettings.DesktopBackgroundApiAuthCode))
                                {
                                    settings.DesktopBackgroundApiUsername = String.Empty;
                                    settings.DesktopBackgroundApiPassword = String.Empty;
                                }

                                if (urlChanged
                                    || (!String.IsNullOrEmpty(initSettings.LockScreenApiAuthCode) && settings.LockScreenApiAuthCode != initSettings.LockScreenApiAuthCode))
                                {
                                    settings.LockScreenApiUsername = String.Empty;
                                    settings.LockScreenApiPassword = String.Empty;
                                }

                                if (urlChanged
                                    || (!String.IsNullOrEmpty(initSettings.ApiAuthCode) && settings.ApiAuthCode != initSettings.ApiAuthCode))
                                {
                                    settings.ApiUsername = String.Empty;
                                    settings.ApiPassword = String.Empty;
                                }

                                if (!String.IsNullOrEmpty(initSettings.ApiUrl))
                                {
                                    settings.ApiUrl = initSettings.ApiUrl;
                                }

                                // The feature switches are copied as they are, so a missing
                                // element in the init file sets them to their default value.
                                settings.DesktopBackground = initSettings.DesktopBackground;
                                settings.RandomStart = initSettings.RandomStart;
                                if (!String.IsNullOrEmpty(initSettings.DesktopBackgroundApiAuthCode))
                                {
                                    settings.DesktopBackgroundApiAuthCode = initSettings.DesktopBackgroundApiAuthCode;
                                }
                                if (initSettings.DesktopBackgroundSecondsBetweenImages > 0)
                                {
                                    settings.DesktopBackgroundSecondsBetweenImages = initSettings.DesktopBackgroundSecondsBetweenImages;
                                }

                                settings.LockScreen = initSettings.LockScreen;
                                if (!String.IsNullOrEmpty(initSettings.LockScreenApiAuthCode))
                                {
                                    settings.LockScreenApiAuthCode = initSettings.LockScreenApiAuthCode;
                                }

                                settings.ScreenSaver = initSettings.ScreenSaver;
                                if (!String.IsNullOrEmpty(initSettings.ApiAuthCode))
                                {
                                    settings.ApiAuthCode = initSettings.ApiAuthCode;
                                }
                                if (!String.IsNullOrEmpty(initSettings.SlidesFolder))
                                {
                                    settings.SlidesFolder = initSettings.SlidesFolder;
                                }

                                if (initSettings.MinutesBetweenSyncs > 0)
                                {
                                    settings.MinutesBetweenSyncs = initSettings.MinutesBetweenSyncs;
                                }
                                if (initSettings.SecondsBetweenInformationBarSyncs > 0)
                                {
                                    settings.SecondsBetweenInformationBarSyncs = initSettings.SecondsBetweenInformationBarSyncs;
                                }
                                settings.DisableInformationBar = initSettings.DisableInformationBar;


                                // In Desktop mode this replaces any slides folder copied above
                                // with the screensaver path.
                                if (settings.SlidesFolder != LockScreenAndDesktopBackgroundHelper.SlidesFolderPath_Screensaver)
                                {
                                    settings.SlidesFolder = LockScreenAndDesktopBackgroundHelper.SlidesFolderPath_Screensaver;
                                }
                            }

                            // Storing the init timestamp is what stops the same init file from
                            // being applied again on the next load.
                            settings.OverwriteUserSettingsDatetime = initSettings.OverwriteUserSettingsDatetime;

                            // Only this branch saves; the merged result is written back to
                            // settings.xml.
                            settings.Save();
                        }
                    }
                }
            }
            else if (File.Exists(xmlPathInitSettings))
            {
                // On first run the init file is used whole, with no merge. Its timestamp comes
                // along, so the merge step later skips the same file because the stamps are equal.
                settings = DeserializeXmlStringToObject<DigitalSignageSettings>(File.ReadAllText(xmlPathInitSettings));

                // The copy means the next load takes the stored-file branch.
                File.Copy(xmlPathInitSettings, xmlPath, true);
            }
            else
            {
                // Defaults are not saved here, so settings.xml stays absent until something else
                // saves.
                settings = defaultSettings;
            }

            // Desktop mode always uses the screensaver folder, whichever branch loaded the
            // settings.
            if (SettingsHelper.APP_MODE == UpdateHelper.AppMode.Desktop)
            {
                settings.SlidesFolder = LockScreenAndDesktopBackgroundHelper.SlidesFolderPath_Screensaver;
            }

            // Zero means the value was missing; for example, the defaults object above leaves this
            // at 0, so it becomes 30 here.
            if (settings.DesktopBackgroundSecondsBetweenImages == 0)
            {
                settings.DesktopBackgroundSecondsBetweenImages = 30;
            }
            if (settings.MinutesBetweenSyncs == 0)
            {
                // The fallback depends on the mode: 5 minutes for DigitalSignage and 30 for
                // Desktop, the same as the defaults object.
                settings.MinutesBetweenSyncs = SettingsHelper.APP_MODE == UpdateHelper.AppMode.DigitalSignage ? 5 : 30;
            }
            if (settings.SecondsBetweenInformationBarSyncs == 0)
            {
                settings.SecondsBetweenInformationBarSyncs = 30;
            }

            // DateTime.MinValue is the value of an unset DateTime, so a sync time of now is put in
            // its place.
            if (settings.NextSyncTime == DateTime.MinValue)
            {
                settings.NextSyncTime = DateTime.Now;
            }

            if (String.IsNullOrEmpty(settings.SlidesFolder))
            {
                var slidesFolderPath = Path.Combine(appDataPath, "Slides");
                // The folder is created only in DigitalSignage mode; in other modes only the path
                // is assigned.
                if (SettingsHelper.APP_MODE == UpdateHelper.AppMode.DigitalSignage)
                {
                    if (!Directory.Exists(slidesFolderPath))
                        Directory.CreateDirectory(slidesFolderPath);
                }
                settings.SlidesFolder = slidesFolderPath;
            }

            return settings;
        }

        public static string EnsureAppDataFolder()
        {
            // The folder name depends on APP_MODE, so the two modes keep separate settings files.
            string appDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                                                SettingsHelper.APP_MODE == UpdateHelper.AppMode.DigitalSignage ? "EvverexDigitalSignage" : "EvverexWebviewPlayer");
            if (!Directory.Exists(appDataPath))
            {
                Directory.CreateDirectory(appDataPath);
            }

            return appDataPath;
        }

        /// <summary>
        /// XmlSerializer throws on malformed XML and nothing here catches it, so a broken settings
        /// file makes LoadSettings throw.
        /// </summary>
        private static T DeserializeXmlStringToObject<T>(string xmlString)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            using (StringReader reader = new StringReader(xmlString))
            {
                return (T)serializer.Deserialize(reader);
            }
        }

        /// <summary>
        /// The inverse of DeserializeXmlStringToObject: it returns the XML text of any object that
        /// XmlSerializer can handle.
        /// </summary>
        public static string SerializeObjectToXmlString<T>(T obj)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            using (StringWriter writer = new StringWriter())
            {
                serializer.Serialize(writer, obj);
                return writer.ToString();
            }
        }
    }
}
