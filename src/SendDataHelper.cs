/*
 * Reports this device's state to the signage web service and carries out the commands it returns.
 * SendDataToServer gets an auth token and sends the device data and the list of accepted commands
 * as JSON strings. It then runs each returned command and schedules the next send one minute
 * ahead. Settings updates are passed to the UI thread through the static mainProgram, which must
 * be set before any command arrives. Any exception along this path is caught and logged, so a
 * failed send leaves NextDataSendTime unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Digital_Signage.DAL;
using Digital_Signage.DigitalSignageWebService;
using System.Web.Script.Serialization;

namespace Digital_Signage
{
    public class SendDataHelper
    {
        /// <summary>
        /// Must be assigned before RunCommands is called; while it is null, the Invoke call throws,
        /// and the catch in SendDataToServer logs that throw.
        /// </summary>
        public static MainProgram mainProgram;
        /// <summary>
        /// Filled on the first uptime request and reused after that, so the process start time is
        /// read only once.
        /// </summary>
        private static DateTime? appStartTime = null;

        public static void SendDataToServer(DigitalSignageSettings settings, List<string> slideLogs, List<string> infoBarLogs)
        {
            try
            {
                var authToken = UpdateHelper.GetAuthToken(settings, UpdateHelper.SyncType.DigitalSignage);
                // Without a token the method returns before the send time is pushed forward, so
                // the stored schedule stays as it was.
                if (string.IsNullOrEmpty(authToken.token))
                {
                    return;
                }

                var wsDigitalSignage = new DigitalSignage()
                {
                    Url = settings.ApiUrl
                };
                var commandsToRun = wsDigitalSignage.SendDeviceDataAndGetCommands(authToken.token, settings.UniqueDeviceId, "Windows", GetDeviceData(settings, slideLogs, infoBarLogs), GetAvailableCommands(settings));

                if (commandsToRun.Length >= 1)
                {
                    RunCommands(commandsToRun);
                }

                // Reached only after the call succeeds and every returned command has been
                // dispatched.
                settings.NextDataSendTime = DateTime.Now.AddMinutes(1);
                settings.Save();
            }
            catch (Exception ex)
            {
                // Failures are only logged and never rethrown.
                UpdateHelper.LogSlideText("Error sending logs to the server - " + ex.Message);
            }
        }

        private static void RunCommands(CommandToRun[] commandsToRun)
        {
            var serializer = new JavaScriptSerializer();
            // Raises the serializer's default length limit so that large options strings are not
            // rejected.
            serializer.MaxJsonLength = Int32.MaxValue;

            foreach (var command in commandsToRun)
            {
                // Only "update_settings" is acted on; commands with any other name are skipped
                // without notice.
                if (command.command == "update_settings")
                {
                    // The options string is parsed into a SettingsForCommand, so its JSON keys
                    // must match those property names.
                    var newSettings = serializer.Deserialize<SettingsForCommand>(command.options);

                    UpdateHelper.LogSlideText("Updating settings from remote command");
                    // Invoke runs the update on the form's thread and blocks until it finishes, so
                    // the settings are applied before the next command runs.
                    mainProgram.Invoke(new System.Windows.Forms.MethodInvoker(delegate { mainProgram.UpdateSettingsFromRemoteCommand(newSettings); }));
                }
            }
        }

        private static string GetDeviceData(DigitalSignageSettings settings, List<string> slideLogs, List<string> infoBarLogs)
        {
            var wnDeviceData = new WindowsDeviceData
            {
                AppVersion = SettingsHelper.APP_VERSION,
                AppBuildTime = SettingsHelper.APP_BUILDTIME,
                Settings = new SettingsForCommand(settings),
                UniqueId = settings.UniqueDeviceId,
                SlideLogs = slideLogs,
                InformationBarLogs = infoBarLogs,
                UptimeInMinutes = GetUptimeInMinutes()
            };

            // The uptime is computed here, at the moment the data is built, not when the app
            // starts.
            return SerialiseObject(wnDeviceData);
        }

        /// <summary>
        /// The app's uptime in minutes
        /// </summary>
        private static int GetUptimeInMinutes()
        {
            if (appStartTime == null)
            {
                appStartTime = System.Diagnostics.Process.GetCurrentProcess().StartTime;
            }

            // The cast truncates the result; for example, 90.9 elapsed minutes is reported as 90.
            return (int)(DateTime.Now - (DateTime)appStartTime).TotalMinutes;
        }

        private static string GetAvailableCommands(DigitalSignageSettings settings)
        {
            // The options field holds the current settings already serialized to JSON, so it is
            // nested as a string inside the outer JSON. The server sees the settings shape it can
            // send back with update_settings.
            var availableCommands = new List<AvailableCommand>()
            {
                new AvailableCommand(){ title = "Update settings", command = "update_settings", options = SerialiseObject(new SettingsForCommand(settings))}
            };

            return SerialiseObject(availableCommands);
        }

        private static string SerialiseObject(object obj)
        {
            var jsonSerialiser = new JavaScriptSerializer();
            jsonSerialiser.MaxJsonLength = Int32.MaxValue;

            return jsonSerialiser.Serialize(obj);
        }

        public class AvailableCommand
        {
            public string title { get; set; }
            public string command { get; set; }
            public string options { get; set; }
        }

        /// <summary>
        /// The same shape is used to report the current settings and to read an incoming update,
        /// which ties the outgoing and incoming property names together.
        /// </summary>
        public class SettingsForCommand
        {
            public string ApiUrl { get; set; }
            public string ApiAuthCode { get; set; }
            public string ApiUsername { get; set; }
            public string ApiPassword { get; set; }
            public string SlidesFolder { get; set; }
            public int MinutesBetweenSyncs { get; set; }
            public int SecondsBetweenInformationBarSyncs { get; set; }
            public bool LoadChromeOnLaunch { get; set; }
            public bool DisableInformationBar { get; set; }

            /// <summary>
            /// JavaScriptSerializer needs this parameterless constructor to create the object
            /// during Deserialize.
            /// </summary>
            public SettingsForCommand()
            {

            }

            public SettingsForCommand(DigitalSignageSettings settings)
            {
                ApiUrl = settings.ApiUrl;
                ApiAuthCode = settings.ApiAuthCode;
                ApiUsername = settings.ApiUsername;
                ApiPassword = settings.ApiPassword;
                SlidesFolder = settings.SlidesFolder;
                MinutesBetweenSyncs = settings.MinutesBetweenSyncs;
                SecondsBetweenInformationBarSyncs = settings.SecondsBetweenInformationBarSyncs;
                LoadChromeOnLaunch = settings.LoadChromeOnLaunch;
                DisableInformationBar = settings.DisableInformationBar;
            }
        }

        /// <summary>
        /// Used only to build the outgoing JSON; its property names become the keys the server
        /// receives.
        /// </summary>
        private class WindowsDeviceData
        {
            public string AppVersion { get; set; }
            public string AppBuildTime { get; set; }
            public SettingsForCommand Settings { get; set; }
            public string UniqueId { get; set; }
            public List<string> SlideLogs { get; set; }
            public List<string> InformationBarLogs { get; set; }
            public int UptimeInMinutes { get; set; }
        }

    }
}
