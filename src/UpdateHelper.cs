/*
 * Keeps a local slides folder in step with a remote digital signage web service and drives the
 * local browser display. DoUpdate and DoInformationBarUpdate each check settings and the network,
 * get a cached auth token per SyncType from GetAuthToken, fetch schedule or information bar data,
 * and then write the files a localhost page reads: index.htm, slides.xml, informationBar.xml and
 * one folder per slide id. Slide content arrives as a full zip, a partial update zip or individual
 * files. Each slide's last sync time is kept as ticks in a marker file inside its folder, so later
 * runs ask only for changes. Folders and files no longer referenced are recorded in static
 * dictionaries and deleted on a later run once 30 minutes have passed. Progress text reaches the
 * user only through the static mainProgram form, which has to be assigned before any logging call
 * has an effect.
 */
using Digital_Signage.DAL;
using Digital_Signage.DigitalSignageWebService;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.Text;
using System.Diagnostics;
using ICSharpCode.SharpZipLib.Zip;

namespace Digital_Signage
{
    /// <summary>
    /// All members are static, so the token cache, error throttle state and deletion flags held in
    /// the fields below last for the whole process and are shared by every caller.
    /// </summary>
    public class UpdateHelper
    {
        /// <summary>
        /// Chooses which SyncType DoUpdate and DoInformationBarUpdate use: DigitalSignage maps to
        /// SyncType.DigitalSignage and every other mode to SyncType.Screensaver. Desktop mode also
        /// allows UpdateInformationBarXml to relaunch the default browser.
        /// </summary>
        public enum AppMode
        {
            DigitalSignage = 1,
            Desktop = 2
        }

        /// <summary>
        /// Each value keys its own cached token and error throttle entry. DigitalSignage and
        /// Screensaver read the same Api credentials. InformationBar has no credential branch in
        /// GetAuthToken, so its username, password and auth code stay null.
        /// </summary>
        public enum SyncType
        {
            DigitalSignage = 1,
            InformationBar = 2,
            DesktopBackground = 3,
            LockScreen = 4,
            Screensaver = 5
        }
        /// <summary>
        /// Cached token per sync type. A null entry, an expired token or a token carrying an error
        /// message makes GetAuthToken request a new one.
        /// </summary>
        private static Dictionary<SyncType, AuthToken> _authTokens = new Dictionary<SyncType, AuthToken>();

        /// <summary>
        /// Time of the last failed login per sync type. GetAuthToken uses it to skip repeat
        /// auth-code exchanges for 60 seconds.
        /// </summary>
        private static Dictionary<SyncType, DateTime?> GetAuthTokenErrorTimes = new Dictionary<SyncType, DateTime?>();
        /// <summary>
        /// Error message from that last failure. It is handed back unchanged while the 60-second
        /// window is open.
        /// </summary>
        private static Dictionary<SyncType, string> PreviousGetAuthTokenErrorMessages = new Dictionary<SyncType, string>();

        private const string OperatingSystem = "Windows";

        /// <summary>
        /// Keys are slide folder paths ending in a backslash, such as SlidesFolder + "\42\". Values
        /// are the times the folders were flagged. DoUpdate deletes a folder 30 minutes after its
        /// flag time, and DownloadSlides removes the flag if the slide is scheduled again.
        /// </summary>
        private static Dictionary<string,DateTime> foldersToDeleteAndDateFlaggedToDelete = new Dictionary<string, DateTime>();

        /// <summary>
        /// Form whose Invoke moves log text onto its UI thread. While this is null, every logging
        /// helper below throws inside its try and the text is dropped.
        /// </summary>
        public static MainProgram mainProgram;
        /// <summary>
        /// Lowercased full file paths flagged by DownloadIndividualFiles when a slide's file list
        /// no longer includes them. DoUpdate deletes each one once it has been flagged for 30
        /// minutes.
        /// </summary>
        private static Dictionary<string,DateTime> filesToDeleteAndDateFlaggedToDelete = new Dictionary<string, DateTime>();

        /// <summary>
        /// Clears the throttle entries for one sync type, so the next GetAuthToken call with
        /// missing credentials calls the auth-code service at once. Missing keys are added rather
        /// than indexed, so later indexer reads cannot throw KeyNotFoundException.
        /// </summary>
        public static void ResetGetAuthTokenErrorMessageAndTime(SyncType syncType)
        {
            if (!GetAuthTokenErrorTimes.ContainsKey(syncType))
                GetAuthTokenErrorTimes.Add(syncType, null);
            else
                GetAuthTokenErrorTimes[syncType] = null;

            if (!PreviousGetAuthTokenErrorMessages.ContainsKey(syncType))
                PreviousGetAuthTokenErrorMessages.Add(syncType, null);
            else
                PreviousGetAuthTokenErrorMessages[syncType] = null;
        }
        /// <summary>
        /// Returns the cached token while it is valid. Otherwise it fills in missing credentials by
        /// exchanging the auth code for a username and password, saves them to settings, and
        /// requests a new token tied to a device id. Failures come back as an AuthToken whose
        /// errorMessage is set, not as exceptions, so callers test token for empty.
        /// </summary>
        public static AuthToken GetAuthToken(DigitalSignageSettings settings, SyncType syncType)
        {
            // The key must exist before the indexer reads at the refresh check below.
            if (!_authTokens.ContainsKey(syncType))
                _authTokens.Add(syncType, null);
            string username = null, password = null, authCode = null;
            // Credentials are read from the settings group for the sync type. Any other value
            // leaves all three null.
            if (syncType == SyncType.DigitalSignage || syncType == SyncType.Screensaver)
            {
                username = settings.ApiUsername;
                password = settings.ApiPassword;
                authCode = settings.ApiAuthCode;
            }
            else if (syncType == SyncType.DesktopBackground)
            {
                username = settings.DesktopBackgroundApiUsername;
                password = settings.DesktopBackgroundApiPassword;
                authCode = settings.DesktopBackgroundApiAuthCode;
            }
            else if (syncType == SyncType.LockScreen)
            {
                username = settings.LockScreenApiUsername;
                password = settings.LockScreenApiPassword;
                authCode = settings.LockScreenApiAuthCode;
            }

            // Makes sure both throttle dictionaries hold the key, so the indexer reads further
            // down succeed on the first call.
            if (!GetAuthTokenErrorTimes.ContainsKey(syncType))
                GetAuthTokenErrorTimes.Add(syncType, null);
            if (!PreviousGetAuthTokenErrorMessages.ContainsKey(syncType))
                PreviousGetAuthTokenErrorMessages.Add(syncType, null);
            
            // A cached token that carries an error is never reused. Each call after a failure
            // tries again, and only the missing-credentials path below is slowed by the 60-second
            // throttle.
            if (_authTokens[syncType] == null || _authTokens[syncType].expiryDate < DateTime.Now || !string.IsNullOrEmpty(_authTokens[syncType].errorMessage))
            {
                // Credentials are missing, for example on first run or after DoUpdate cleared
                // them. The auth code has to be exchanged for a username and password first.
                if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password))
                {
                    if(GetAuthTokenErrorTimes[syncType] != null)
                    {
                        // Throttle example: a failure recorded at 10:00:00 and a call at 10:00:45
                        // gives 45 < 60, so the stored message returns with no network call. A
                        // call at 10:01:05 gives 65 and goes on to the service.
                        if((DateTime.Now - GetAuthTokenErrorTimes[syncType].Value).TotalSeconds < 60)
                        {
                            return new AuthToken() { errorMessage = PreviousGetAuthTokenErrorMessages[syncType] };
                        }
                    }
                    // The exchange needs both the service URL and an auth code. Without them the
                    // returned error token is not cached or recorded for the throttle.
                    if(string.IsNullOrEmpty(settings.ApiUrl) || string.IsNullOrEmpty(authCode))
                    {
                        return new AuthToken() { errorMessage = "Please enter an auth code" };
                    }
                    try
                    {
                        DigitalSignage eswebservice = new DigitalSignage()
                        {
                            Url = settings.ApiUrl
                        };
                        // Exchanges the auth code for login credentials. A reply with ErrorMessage
                        // set is treated as failure even when other fields are present.
                        var result = eswebservice.GetLoginFromAuthCode(authCode);
                        if (!string.IsNullOrEmpty(result.ErrorMessage))
                        {
                            // Recording time and message starts the 60-second window checked
                            // above.
                            GetAuthTokenErrorTimes[syncType] = DateTime.Now;
                            PreviousGetAuthTokenErrorMessages[syncType] = result.ErrorMessage;
                            return new AuthToken()
                            {
                                errorMessage = result.ErrorMessage
                            };
                        }
                        else
                        {
                            // The received credentials are written to the settings group for this
                            // sync type and saved, so later calls skip the exchange until the
                            // credentials are cleared again.
                            if (syncType == SyncType.DigitalSignage || syncType == SyncType.Screensaver)
                            {
                                settings.ApiUsername = result.Username;
                                settings.ApiPassword = result.Password;
                            }
                            else if (syncType == SyncType.DesktopBackground)
                            {
                                settings.DesktopBackgroundApiUsername = result.Username;
                                settings.DesktopBackgroundApiPassword = result.Password;
                            }
                            else if (syncType == SyncType.LockScreen)
                            {
                                settings.LockScreenApiUsername = result.Username;
                                settings.LockScreenApiPassword = result.Password;
                            }
                            settings.Save();
                            username = result.Username;
                            password = result.Password;
                        }
                    }
                    catch (Exception ex)
                    {
                        // After this catch, execution falls through to the token request below
                        // with the credentials still null. That request's result or exception
                        // replaces this cached entry, while the recorded time and message stay for
                        // the throttle.
                        PreviousGetAuthTokenErrorMessages[syncType] = ex.Message;
                        GetAuthTokenErrorTimes[syncType] = DateTime.Now;
                        _authTokens[syncType] = new AuthToken();
                        _authTokens[syncType].errorCode = "1";
                        _authTokens[syncType].errorMessage = ex.Message;
                    }
                }

                try
                {
                    // Requests the token itself with the credentials found or received above.
                    DigitalSignage eswebservice = new DigitalSignage();
                    eswebservice.Url = settings.ApiUrl;
                    
                    // unique device id not set or was not set for windows (may of been Android app or something like it)
                    if (string.IsNullOrEmpty(settings.UniqueDeviceId) || settings.UniqueDeviceId.IndexOf("win_") == -1)
                    {
                        // A stored id without the "win_" text anywhere in it is replaced by "win_"
                        // plus a new GUID and saved. From then on every sync type builds on that
                        // same id.
                        settings.UniqueDeviceId = "win_" + Guid.NewGuid().ToString();
                        settings.Save();
                    }
                    string uniqueDeviceId = settings.UniqueDeviceId;
                    // Each sync type except DigitalSignage adds its own prefix, so a lock screen
                    // sync sends "windowslockscreen_win_" followed by the GUID, while
                    // DigitalSignage sends the stored id unchanged.
                    if (syncType == SyncType.LockScreen)
                        uniqueDeviceId = "windowslockscreen_" + uniqueDeviceId;
                    else if (syncType == SyncType.DesktopBackground)
                        uniqueDeviceId = "windowsdesktopbackground_" + uniqueDeviceId;
                    else if (syncType == SyncType.Screensaver)
                        uniqueDeviceId = "windowsscreensaver_" + uniqueDeviceId;
                    // The reply is cached even when it holds an error. The refresh check above
                    // then forces a new request on the next call.
                    _authTokens[syncType] = eswebservice.GetAuthTokenWithUniqueDeviceId(username, password, uniqueDeviceId, settings.ApiVersion);
                    // The token error is recorded for the throttle too, but the throttle only
                    // applies while the username or password is missing.
                    if (!string.IsNullOrEmpty(_authTokens[syncType].errorMessage))
                    {
                        PreviousGetAuthTokenErrorMessages[syncType] = _authTokens[syncType].errorMessage;
                        GetAuthTokenErrorTimes[syncType] = DateTime.Now;
                    }
                }
                catch (Exception ex)
                {
                    // An exception here produces a cached error token but does not update the
                    // throttle time or message.
                    _authTokens[syncType] = new AuthToken();
                    _authTokens[syncType].errorCode = "1";
                    _authTokens[syncType].errorMessage = ex.Message;
                }
            }
            // A name-resolution failure usually means the configured site address is wrong. The
            // message is rewritten in place on the cached token, so later reads of that cached
            // object see the new text.
            if (!string.IsNullOrEmpty(_authTokens[syncType].errorMessage) && _authTokens[syncType].errorMessage.IndexOf("The remote name could not be resolved") > -1)
            {
                _authTokens[syncType].errorMessage = "Invalid site URL - please recheck site address";
            }

            return _authTokens[syncType];
        }
        /// <summary>
        /// Forces a new token request on the next GetAuthToken call for this type. The throttle
        /// entries stay as they are.
        /// </summary>
        public static void ResetToken(SyncType syncType)
        {
            if (!_authTokens.ContainsKey(syncType))
                _authTokens.Add(syncType, null);
            _authTokens[syncType] = null;
        }


        /// <summary>
        /// Any exception from the service call returns null. DoUpdate treats null as an empty
        /// schedule for downloading.
        /// </summary>
        private static List<TimeslotWithFullFileList> GetNext24HoursSlides(string authToken, DigitalSignageSettings settings)
        {
            try
            {
                DigitalSignage eswebservice = new DigitalSignage()
                {
                    Url = settings.ApiUrl
                };
                var result = eswebservice.GetNext24HoursSlidesWithFullFileList(authToken);
                return result.ToList();
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Same pattern as GetNext24HoursSlides: any exception returns null instead of propagating.
        /// </summary>
        private static List<ImageForLocation> GetImagesForLocation(string authToken, DigitalSignageSettings settings)
        {
            try
            {
                DigitalSignage eswebservice = new DigitalSignage()
                {
                    Url = settings.ApiUrl
                };
                var result = eswebservice.GetImagesForALocation(authToken);
                return result.ToList();
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the names of the immediate subfolders of SlidesFolder, which are slide ids as
        /// strings, leaving out the informationBar folder. DownloadSlides starts from this list and
        /// removes every scheduled slide, so what remains are deletion candidates. An unset or
        /// missing SlidesFolder gives an empty list.
        /// </summary>
        private static List<string> GetListOfSlideFolderNames(DigitalSignageSettings settings)
        {
            List<string> itemsNotToAddToDelete = new List<string>();
            itemsNotToAddToDelete.Add("informationBar");
            
            var result = new List<string>();
            if(!string.IsNullOrEmpty(settings.SlidesFolder) && Directory.Exists(settings.SlidesFolder))
            {
                foreach(var dir in Directory.GetDirectories(settings.SlidesFolder).Select(d => d.Replace('/', '\\')))
                {
                    // Forward slashes (Mono) are turned into backslashes first. The last segment
                    // is the slide id folder name.
                    if (dir.IndexOf('\\') > -1)
                    {
                        // For "C:\slides\42" the text after the last backslash is "42".
                        string dirName = dir.Substring(dir.LastIndexOf('\\') + 1);
                        if (!itemsNotToAddToDelete.Contains(dirName))
                        {
                            result.Add(dirName);
                        }
                    }
                }
            }
            return result;
        }
        
        /// <summary>
        /// Asks the service what changed in a slide during the last lastUpdatedSecondsAgo seconds.
        /// Any exception returns null, which DownloadUpdates then hits as a NullReferenceException
        /// inside its own try.
        /// </summary>
        private static SlideChanges GetSlideUpdates(string authToken, DigitalSignageSettings settings, int slideId, int lastUpdatedSecondsAgo)
        {
            try
            {
                DigitalSignage eswebservice = new DigitalSignage()
                {
                    Url = settings.ApiUrl
                };
                return eswebservice.GetSlidesChangesSecondsAgo(authToken, slideId, lastUpdatedSecondsAgo);
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        /// <summary>
        /// Returns null on any exception. DoInformationBarUpdate then skips writing and does not
        /// log "Information bar updated".
        /// </summary>
        private static DigitalSignageWebService.InformationBarItems GetInformationBarItems(string authToken, DigitalSignageSettings settings)
        {

            try
            {
                DigitalSignage eswebservice = new DigitalSignage()
                {
                    Url = settings.ApiUrl
                };
                return eswebservice.GetInformationBar(authToken);
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Control.Invoke runs the update on the form's UI thread and waits for it, so worker
        /// threads can log safely. Any exception, including one from a null or disposed form, is
        /// swallowed.
        /// </summary>
        public static void UpdateLogSlideText(string text)
        {
            try
            {
                mainProgram.Invoke((MethodInvoker)delegate
                {
                    mainProgram.UpdateLogSlideText(text);
                });
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Same marshalling pattern as UpdateLogSlideText, but calls the form's LogSlideText.
        /// </summary>
        public static void LogSlideText(string text)
        {
            try
            {
                mainProgram.Invoke((MethodInvoker)delegate
                {
                    mainProgram.LogSlideText(text);
                });
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Same marshalling pattern for the information bar log.
        /// </summary>
        public static void LogInfoBarText(string text)
        {
            try
            {
                mainProgram.Invoke((MethodInvoker)delegate
                {
                    mainProgram.LogInfoBarText(text);
                });
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Do the slides update
        /// </summary>
        public static void DoUpdate(DigitalSignageSettings settings, DateTime syncTime)
        {
            // allow self signed certificates - this is for the local devcore api calls
            if (!string.IsNullOrEmpty(settings.ApiUrl) && settings.ApiUrl.IndexOf("coredev4.cyrolor") > -1)
            {
                // When ApiUrl names a particular development host, a process-wide
                // ServicePointManager callback is installed. It stays in force for every later
                // HTTPS request in the process. Certificates without policy errors pass, and a
                // certificate with errors is accepted only for an HttpWebRequest whose host equals
                // that name.
                System.Net.ServicePointManager.ServerCertificateValidationCallback = delegate (
                    Object obj, System.Security.Cryptography.X509Certificates.X509Certificate certificate, 
                    System.Security.Cryptography.X509Certificates.X509Chain chain, 
                    System.Net.Security.SslPolicyErrors errors)
                {
                    if (errors == System.Net.Security.SslPolicyErrors.None)
                        return true;
                    var request = obj as HttpWebRequest;
                    return request != null && string.Equals(request.RequestUri.Host, "coredev4.cyrolor", StringComparison.OrdinalIgnoreCase);
                };
            }

            LogSlideText("Updating slides");
            // A URL is required, plus either an auth code or both username and password.
            if (string.IsNullOrEmpty(settings.ApiUrl) || (string.IsNullOrEmpty(settings.ApiAuthCode) && (string.IsNullOrEmpty(settings.ApiUsername) || string.IsNullOrEmpty(settings.ApiPassword))))
            {
                LogSlideText("Api settings have not been entered");
                return;
            }
            if (!IsNetworkAvailable())
            {
                LogSlideText("No network connection");
                return;
            }

            // index.htm is refreshed before authentication, because UpdateIndexHtml needs only
            // ApiUrl.
            bool indexHtmlWasUpdated = UpdateIndexHtml(settings);
            if (indexHtmlWasUpdated)
            {
                LogSlideText("index.htm updated");
            }

            // The app mode picks the sync type, so DigitalSignage and Screensaver modes each keep
            // their own cached token.
            AuthToken authTokenResult = GetAuthToken(settings, SettingsHelper.APP_MODE == AppMode.DigitalSignage ? SyncType.DigitalSignage : SyncType.Screensaver);
            if (string.IsNullOrEmpty(authTokenResult.token))
            {
                LogSlideText("Cannot get an auth token - " + authTokenResult.errorMessage);
                // On this error the stored credentials are cleared and saved. The next
                // GetAuthToken call then finds them empty and redoes the auth-code exchange.
                if (authTokenResult.errorMessage.IndexOf("Invalid username and password combination") > -1)
                {
                    settings.ApiUsername = "";
                    settings.ApiPassword = "";
                    settings.Save();
                }
                return;
            }

            DownloadSlidesResult result = new DownloadSlidesResult();
            
            // get slides
            List<DigitalSignageSlideWithFullFileList> slidesToDownload = new List<DigitalSignageSlideWithFullFileList>();
            // A null result, meaning the call failed, leaves slidesToDownload empty, so
            // DownloadSlides only refreshes the deletion candidate list.
            var next24HoursSlides = GetNext24HoursSlides(authTokenResult.token, settings);
            if(next24HoursSlides != null)
            {
                foreach(var timeslot in next24HoursSlides)
                {
                    // A slide scheduled in several timeslots is added once per timeslot.
                    // DownloadSlides skips the repeats.
                    slidesToDownload.AddRange(timeslot.Slides);
                }
            }
            

            // Downloads new or changed slides and reports which existing folders no scheduled
            // slide uses.
            result = DownloadSlides(slidesToDownload, settings, authTokenResult.token, syncTime);

            // When next24HoursSlides is null, the loop in UpdateTimeslotsXml throws inside its try
            // and the earlier slides.xml text is written back, so the file keeps its previous
            // content.
            UpdateTimeslotsXml(next24HoursSlides, settings.SlidesFolder, settings.SlidesFolder + "\\slides.xml");
            
            // Folders in the slides directory that no scheduled slide uses are only flagged here,
            // and only when the slide list came back. Deletion happens on a later run once they
            // have been flagged for 30 minutes, giving the page time to stop showing them.
            if(next24HoursSlides != null && result.SlideFoldersToDelete.Count > 0)
            {
                foreach(var s in result.SlideFoldersToDelete)
                {
                    // This key format, with a trailing backslash, must match the one
                    // DownloadSlides builds, or a rescheduled slide would not be unflagged.
                    string d = settings.SlidesFolder + "\\" + s + "\\";
                    if (!foldersToDeleteAndDateFlaggedToDelete.ContainsKey(d))
                    {
                        foldersToDeleteAndDateFlaggedToDelete.Add(d, DateTime.Now);
                    }
                }
            }
            
            // Entries stay in the dictionary after deletion. Later runs skip them because
            // Directory.Exists is false, and DownloadSlides removes an entry if the slide returns.
            int numFoldersToDelete = 0;
            foreach (var k in foldersToDeleteAndDateFlaggedToDelete.Keys)
            {
                // Example: a folder flagged at 09:00 is kept on a 09:29 run (29 minutes) and
                // deleted on a 09:30 run (30). Errors such as a locked file leave it for the next
                // run.
                if (MinutesSinceDate(foldersToDeleteAndDateFlaggedToDelete[k]) >= 30 && Directory.Exists(k))
                {
                    try
                    {
                        Directory.Delete(k, true);
                        numFoldersToDelete++;
                    }
                    catch (Exception ex) { }
                }
            }   
            if(numFoldersToDelete == 1)
            {
                LogSlideText(string.Format("{0} folder deleted", numFoldersToDelete));
            }
            else if(numFoldersToDelete > 1)
            {
                LogSlideText(string.Format("{0} folders deleted", numFoldersToDelete));
            }

            // Same 30-minute rule for single files flagged by DownloadIndividualFiles.
            int numFilesDeleted = 0;
            foreach (var k in filesToDeleteAndDateFlaggedToDelete.Keys)
            {
                if (MinutesSinceDate(filesToDeleteAndDateFlaggedToDelete[k]) >= 30 && File.Exists(k))
                {
                    try
                    {
                        File.Delete(k);
                        numFilesDeleted++;
                    }
                    catch (Exception ex) { }
                }
            }
            if (numFilesDeleted == 1)
            {
                LogSlideText(string.Format("{0} file deleted", numFilesDeleted));
            }
            else if (numFilesDeleted > 1)
            {
                LogSlideText(string.Format("{0} files deleted", numFilesDeleted));
            }

            // build text of result
            List<string> resultsStr = new List<string>();
            // Sizes are sums of each result's FileSize in MB, rounded to one decimal. For example,
            // 2.34 and 1.2 give "2 slides downloaded (3.5MB)".
            if (result.DownloadedSlides.Count > 0)
            {
                if (result.DownloadedSlides.Count == 1)
                {
                    resultsStr.Add(string.Format("{0} slide downloaded ({1}MB)", result.DownloadedSlides.Count, Math.Round(result.DownloadedSlides.Sum(s => s.FileSize), 1)));
                }
                else
                {
                    resultsStr.Add(string.Format("{0} slides downloaded ({1}MB)", result.DownloadedSlides.Count, Math.Round(result.DownloadedSlides.Sum(s => s.FileSize), 1)));
                }
            }
            if (result.UpdatedSlides.Count > 0)
            {
                if (result.UpdatedSlides.Count == 1)
                {
                    resultsStr.Add(string.Format("{0} slide updated ({1}MB)", result.UpdatedSlides.Count, Math.Round(result.UpdatedSlides.Sum(s => s.FileSize), 1)));
                }
                else
                {
                    resultsStr.Add(string.Format("{0} slides updated ({1}MB)", result.UpdatedSlides.Count, Math.Round(result.UpdatedSlides.Sum(s => s.FileSize), 1)));
                }
            }
            if (resultsStr.Count == 0)
                resultsStr.Add("No files downloaded or updated");

            // Pieces are joined with commas, such as "1 slide downloaded (2.1MB), 3 slides updated
            // (0.4MB)".
            LogSlideText(string.Join(", ", resultsStr.ToArray()));

            // update last sync time
            settings.LastSyncTime = syncTime;
        }

        /// <summary>
        /// Path of a slide's marker file holding its last sync time. Returns null when SlidesFolder
        /// is unset, and the read and write helpers then do nothing.
        /// </summary>
        private static string GetLastUpdateTimeFilePath(int slideId, DigitalSignageSettings settings)
        {
            if (string.IsNullOrEmpty(settings.SlidesFolder))
                return null;
            return settings.SlidesFolder + "\\" + slideId.ToString() + "\\" + "_last_updated_time.txt";
        }

        /// <summary>
        /// Parses the marker file as DateTime ticks. A missing, unreadable or non-numeric file
        /// gives DateTime.MinValue, which DownloadSlides treats as never synced.
        /// </summary>
        private static DateTime GetLastUpdatedTimeBySlideId(int slideId, DigitalSignageSettings settings)
        {

            string lastModifiedFilePath = UpdateHelper.GetLastUpdateTimeFilePath(slideId, settings);
            try
            {
                if (lastModifiedFilePath != null && File.Exists(lastModifiedFilePath))
                {
                    string ticksStr = File.ReadAllText(lastModifiedFilePath);
                    return new DateTime(Int64.Parse(ticksStr));
                }
            }
            catch (Exception ex) { }
            return DateTime.MinValue;
        }

        /// <summary>
        /// Writes the marker and returns the same settings object it was given. It has no try, so
        /// an I/O error here propagates out of DownloadSlides and DoUpdate.
        /// </summary>
        private static DigitalSignageSettings UpdateLastUpdatedTimeBySlideIdAndReturnSettings(int slideId, DateTime updatedTime, DigitalSignageSettings settings)
        {
            string lastModifiedFilePath = UpdateHelper.GetLastUpdateTimeFilePath(slideId, settings);
            if (lastModifiedFilePath != null)
            {
                // Writes the sync's start time as ticks, which GetLastUpdatedTimeBySlideId parses
                // back, so a slide regenerated during the sync counts as changed next time.
                File.WriteAllText(lastModifiedFilePath, updatedTime.Ticks.ToString());
            }
            return settings;
        }
        /// <summary>
        /// Walks the scheduled slides. For each one it unflags the slide's folder, skips slides not
        /// regenerated since their last sync, and otherwise downloads them as individual files, a
        /// full zip or a partial update. It records successes and writes each successful slide's
        /// marker. The returned SlideFoldersToDelete holds the existing folders no scheduled slide
        /// matched.
        /// </summary>
        private static DownloadSlidesResult DownloadSlides(List<DigitalSignageSlideWithFullFileList> slidesToDownload, DigitalSignageSettings settings, string authToken, DateTime syncTime)
        {

            DownloadSlidesResult result = new DownloadSlidesResult();

            result.DownloadedSlides = new List<DownloadSlideResult>();
            result.UpdatedSlides = new List<DownloadSlideResult>();

            // Starts with every existing slide folder. Each scheduled slide is removed from this
            // list in the loop below.
            result.SlideFoldersToDelete = GetListOfSlideFolderNames(settings);

            foreach (DigitalSignageSlideWithFullFileList slide in slidesToDownload)
            {
                DateTime slideLastUpdatedTime = GetLastUpdatedTimeBySlideId(slide.SlideId, settings);


                // With no marker, the span from DateTime.MinValue is about 6.3e10 seconds, beyond
                // int range, and the cast can come out negative. A negative value, which a marker
                // dated in the future also gives, becomes int.MaxValue, so the slide counts as
                // never synced.
                int lastUpdatedSecondsAgo = (int)(DateTime.Now - slideLastUpdatedTime).TotalSeconds;
                if (lastUpdatedSecondsAgo < 0)
                    lastUpdatedSecondsAgo = int.MaxValue;

                // A scheduled slide's folder is no longer a deletion candidate, on this run or
                // from an earlier flag.
                if(result.SlideFoldersToDelete.Contains(slide.SlideId.ToString()))
                {
                    result.SlideFoldersToDelete.Remove(slide.SlideId.ToString());
                }
                // Same key format as DoUpdate uses when flagging, trailing backslash included.
                string folderToDelete = settings.SlidesFolder + "\\" + slide.SlideId.ToString()+ "\\";
                if (foldersToDeleteAndDateFlaggedToDelete.ContainsKey(folderToDelete))
                {
                    foldersToDeleteAndDateFlaggedToDelete.Remove(folderToDelete);
                }

                // don't add the slide to the updated or to the downloaded list twice
                if (result.DownloadedSlides.FindIndex(s => s.SlideId == slide.SlideId) < 0
                    && result.UpdatedSlides.FindIndex(s => s.SlideId == slide.SlideId) < 0
                    )
                {
                    // skip the slide if it has not been regenerated since it was last updated and its folder exists
                    if (slide.GeneratedSecondsAgo >= lastUpdatedSecondsAgo)
                    {
                        if (Directory.Exists(settings.SlidesFolder + "\\" + slide.SlideId.ToString()))
                        {
                            continue;
                        }
                    }

                    // always get all the files individually if the zip file size is above a certain size
                    bool downloadAllFilesIndividually = slide.ZipFileSizeInKb >= 50000;
                    // Chooses between full and partial zip download, and whether a success counts
                    // as downloaded or updated.
                    bool folderExistsInSlidesLocation = Directory.Exists(settings.SlidesFolder + "\\" + slide.SlideId.ToString());

                    if (downloadAllFilesIndividually)
                        LogSlideText("Downloading " + slide.Title + " (individual files)");
                    else if (!folderExistsInSlidesLocation)
                        LogSlideText("Downloading " + slide.Title + " (full download)");
                    else
                        LogSlideText("Downloading " + slide.Title + " (partial download)");


                    // Individual files use the per-file UpdatedSecondsAgo values. The zip path
                    // downloads everything when the folder is missing and only changes otherwise.
                    DownloadSlideResult downloadSlideResult = downloadAllFilesIndividually ? UpdateHelper.DownloadIndividualFiles(slide.SlideFiles, settings.SlidesFolder, slide.SlideId, lastUpdatedSecondsAgo, authToken, settings) : DownloadSlide(slide.DownloadUrl, settings.SlidesFolder, slide.SlideId, lastUpdatedSecondsAgo, authToken, settings, !folderExistsInSlidesLocation);
                    // DownloadZipFile does not set SlideId, so it is filled in here for the
                    // duplicate checks above.
                    downloadSlideResult.SlideId = slide.SlideId;

                    // A failed slide's marker is not rewritten, so the same slide is tried again
                    // on the next sync.
                    if (downloadSlideResult.Succeeded)
                    {
                        if (!folderExistsInSlidesLocation)
                            result.DownloadedSlides.Add(downloadSlideResult);
                        else
                            result.UpdatedSlides.Add(downloadSlideResult);

                        // update the last updated time
                        settings = UpdateLastUpdatedTimeBySlideIdAndReturnSettings(slide.SlideId, syncTime, settings);
                    }
                }
            }

            // Settings are saved only if at least one slide succeeded. Marker files are written
            // either way.
            if (result.DownloadedSlides.Count > 0 || result.UpdatedSlides.Count > 0)
            {
                settings.Save();
            }

            return result;
        }

        /// <summary>
        /// Whole minutes, truncated, as an absolute value, so a flag time in the future counts the
        /// same as one in the past.
        /// </summary>
        private static int MinutesSinceDate(DateTime dateToCheck)
        {
            return Math.Abs((int)(DateTime.Now - dateToCheck).TotalMinutes);
        }

        /// <summary>
        /// Same settings, network and token checks as DoUpdate, but these checks return without
        /// logging why. Exceptions from writing files are caught and their message logged.
        /// </summary>
        public static void DoInformationBarUpdate(DigitalSignageSettings settings)
        {
            // allow self signed certificates - this is for the local devcore api calls
            if (!string.IsNullOrEmpty(settings.ApiUrl) && settings.ApiUrl.IndexOf("coredev4.cyrolor") > -1)
            {
                System.Net.ServicePointManager.ServerCertificateValidationCallback = delegate (
                    Object obj, System.Security.Cryptography.X509Certificates.X509Certificate certificate,
                    System.Security.Cryptography.X509Certificates.X509Chain chain,
                    System.Net.Security.SslPolicyErrors errors)
                {
                    if (errors == System.Net.Security.SslPolicyErrors.None)
                        return true;
                    var request = obj as HttpWebRequest;
                    return request != null && string.Equals(request.RequestUri.Host, "coredev4.cyrolor", StringComparison.OrdinalIgnoreCase);
                };
            }

            try
            {
                LogInfoBarText("Updating info bar...");
                if (string.IsNullOrEmpty(settings.ApiUrl) || (string.IsNullOrEmpty(settings.ApiAuthCode) && (string.IsNullOrEmpty(settings.ApiUsername) || string.IsNullOrEmpty(settings.ApiPassword))))
                {
                    return;
                }
                if (!IsNetworkAvailable())
                {
                    return;
                }

                // Uses the same sync type as DoUpdate, so both share one cached token.
                AuthToken authTokenResult = GetAuthToken(settings, SettingsHelper.APP_MODE == AppMode.DigitalSignage ? SyncType.DigitalSignage : SyncType.Screensaver);
                if (string.IsNullOrEmpty(authTokenResult.token))
                {
                    LogInfoBarText("Cannot get an Auth token - " + authTokenResult.errorMessage);
                    return;
                }
                DigitalSignageWebService.InformationBarItems updates = GetInformationBarItems(authTokenResult.token, settings);

                if (updates != null)
                {
                    var informationBarFile = settings.SlidesFolder + "\\informationBar.xml";
                    // Files are rewritten when the server's LastUpdated differs from the last
                    // applied value, when informationBar.xml is missing, or when a reload was
                    // requested.
                    if( (updates.LastUpdated != settings.LastInformationBarSyncTime || !File.Exists(informationBarFile)) || settings.ReloadInformationBar)
                    {
                        UpdateInformationBarXml(updates, settings.SlidesFolder, settings.SlidesFolder + "\\informationBar.xml");
                        // Images are unzipped into the informationBar folder, which the localhost
                        // URLs written into the XML point to.
                        UpdateInformationBarImages(updates.ImagesDownloadUrl, settings.SlidesFolder);

                        if(settings.ReloadInformationBar)
                        {
                            settings.ReloadInformationBar = false;
                        }
                        settings.LastInformationBarSyncTime = updates.LastUpdated;
                        settings.Save();
                    }
                    // Logged even when nothing needed rewriting.
                    LogInfoBarText("Information bar updated");
                }
            }
            catch(Exception ex)
            {
                LogInfoBarText(ex.Message);
            }
            
        }
        /// <summary>
        /// Overwrites an existing informationBar.xml with an empty item list and no colours or
        /// images. Nothing is created if the file is absent.
        /// </summary>
        public static void DisableInformationBar(DigitalSignageSettings settings)
        {
            if (File.Exists(settings.SlidesFolder + "\\informationBar.xml"))
            {
                UpdateInformationBarXml(null, settings.SlidesFolder, settings.SlidesFolder + "\\informationBar.xml");
            }
        }

        /// <summary>
        /// Refreshes index.htm when it is missing or last written more than one day ago. The page
        /// is downloaded to index_temp.htm, and only content mentioning slides.xml replaces
        /// index.htm, with its ":8080" port references changed to the configured web server port.
        /// Returns true only when index.htm was written. Any exception leaves the old file and
        /// returns false.
        /// </summary>
        private static bool UpdateIndexHtml(DigitalSignageSettings settings)
        {
            var indexFilePath = settings.SlidesFolder + "\\index.htm";
            var indexTempFilePath = settings.SlidesFolder + "\\index_temp.htm";
            bool indexHtmlWasUpdated = false;
            bool doUpdate = false;
            if (!File.Exists(indexFilePath))
            {
                doUpdate = true;
            }
            else if (File.GetLastWriteTime(indexFilePath) < DateTime.Now.AddDays(-1))
            {
                doUpdate = true;
            }

            if (doUpdate)
            {
                var url = settings.ApiUrl;
                // The whole URL is lowercased and the web service path is stripped, leaving the
                // site root. The download handler path is then appended to it.
                url = url.ToLower().Replace("/modules/digitalsignage/webservice/digitalsignage.asmx", "");
                url += "/Modules/DigitalSignage/DownloadIndex.ashx?operatingsystem=Windows";
                try
                {
                    var wc = new WebClient();
                    wc.DownloadFile(url, indexTempFilePath);
                    var txt = File.ReadAllText(indexTempFilePath);
                    // Content without "slides.xml" is not copied, so index.htm keeps its previous
                    // text. The temp file is left in place in both cases.
                    if (txt.Contains("slides.xml"))
                    {
                        // With port 9000 configured, "localhost:8080/" becomes "localhost:9000/".
                        // Nothing is replaced when the configured port is 8080.
                        if (SettingsHelper.WebServerPort != 8080)
                            while (!string.IsNullOrEmpty(txt) && txt.IndexOf(":8080") > -1)
                            {
                                txt = txt.Replace(":8080", ":" + SettingsHelper.WebServerPort.ToString());
                            }
                        File.WriteAllText(indexFilePath, txt);
                        indexHtmlWasUpdated = true;
                    }
                }
                catch (Exception ex) { }
            }

            return indexHtmlWasUpdated;
        }

        /// <summary>
        /// Writes a flat slides list as XML. If building or writing fails, the text read beforehand
        /// is written back, unless there was no earlier file or it was empty.
        /// </summary>
        private static void UpdateSlidesXml(List<DigitalSignageSlideWithFullFileList> slides, string slidesFolder, string xmlLocation)
        {
            string existingXml = null;
            if (File.Exists(xmlLocation))
            {
                existingXml = File.ReadAllText(xmlLocation);
            }
                
            bool failed = false;
            try
            {

                List<DisplaySlide> displaySlides = new List<DisplaySlide>();
                foreach (DigitalSignageSlideWithFullFileList slide in slides)
                {
                    DisplaySlide d = new DisplaySlide(slide, slidesFolder);
                    displaySlides.Add(d);
                }

                // Serialize omits the XML declaration and namespace attributes.
                var newXml = UpdateHelper.Serialize(displaySlides);

                File.WriteAllText(xmlLocation, newXml);
            }
            catch (Exception ex)
            {
                failed = true;
            }

            // if failed to create the xml file then reset to the original text
            if (failed && !string.IsNullOrEmpty(existingXml))
            {
                // Restoring can fail too, and that failure is ignored.
                try
                {
                    File.WriteAllText(xmlLocation, existingXml);
                }
                catch (Exception ex)
                {
                }
            }
        }

        /// <summary>
        /// Same backup-and-restore pattern as UpdateSlidesXml, but grouped by timeslot with each
        /// timeslot's start and end times. A null list throws in the loop and so restores the
        /// earlier file.
        /// </summary>
        private static void UpdateTimeslotsXml(List<TimeslotWithFullFileList> timeslots, string slidesFolder, string xmlLocation)
        {
            string existingXml = null;
            if (File.Exists(xmlLocation))
            {
                existingXml = File.ReadAllText(xmlLocation);
            }

            bool failed = false;
            try
            {

                List<DisplayTimeslot> displayTimeslots = new List<DisplayTimeslot>();
                foreach (var tSlot in timeslots)
                {
                    DisplayTimeslot tSlotToAdd = new DisplayTimeslot();
                    tSlotToAdd.StartTime = tSlot.StartTime;
                    tSlotToAdd.EndTime = tSlot.EndTime;
                    tSlotToAdd.Slides = new List<DisplaySlide>();
                    foreach(var slide in tSlot.Slides)
                    {
                        DisplaySlide d = new DisplaySlide(slide, slidesFolder);
                        tSlotToAdd.Slides.Add(d);
                    }
                    displayTimeslots.Add(tSlotToAdd);
                }

                var newXml = UpdateHelper.Serialize(displayTimeslots);

                File.WriteAllText(xmlLocation, newXml);
            }
            catch (Exception ex)
            {
                failed = true;
            }

            // if failed to create the xml file then reset to the original text
            if (failed && !string.IsNullOrEmpty(existingXml))
            {
                try
                {
                    File.WriteAllText(xmlLocation, existingXml);
                }
                catch (Exception ex)
                {
                }
            }
        }

        /// <summary>
        /// Converts the service's information bar data into the DAL model. Image names become URLs
        /// on the local web server under /informationBar/, where UpdateInformationBarImages
        /// extracts them. A null input writes an empty item list. In Desktop mode it can also
        /// relaunch the page in the default browser.
        /// </summary>
        private static void UpdateInformationBarXml(DigitalSignageWebService.InformationBarItems informationBarItems, string slidesFolder, string xmlLocation)
        {
            bool reloadBrowserForFullScreen = false;
            DAL.InformationBarItems displayInformationBarItems = new DAL.InformationBarItems();
            displayInformationBarItems.Items = new List<DAL.InformationBarItem>();
            if (informationBarItems != null)
            {
                displayInformationBarItems.BackgroundColour = informationBarItems.BackgroundColour;
                displayInformationBarItems.TextColour = informationBarItems.TextColour;
                if (!string.IsNullOrEmpty(informationBarItems.BackgroundImageSrc))
                    displayInformationBarItems.BackgroundImageSrc = "http://localhost:" + SettingsHelper.WebServerPort.ToString() + "/informationBar/" + informationBarItems.BackgroundImageSrc;

                displayInformationBarItems.GlobalBackgroundColour = informationBarItems.GlobalBackgroundColour;
                displayInformationBarItems.GlobalTextColour = informationBarItems.GlobalTextColour;
                if (!string.IsNullOrEmpty(informationBarItems.GlobalBackgroundImageSrc))
                    displayInformationBarItems.GlobalBackgroundImageSrc = "http://localhost:" + SettingsHelper.WebServerPort.ToString() + "/informationBar/" + informationBarItems.GlobalBackgroundImageSrc;


                foreach (DigitalSignageWebService.InformationBarItem item in informationBarItems.Items)
                {
                    DAL.InformationBarItem displayInformationBarItem = new DAL.InformationBarItem();
                    displayInformationBarItem.Text = item.Text;
                    if (!string.IsNullOrEmpty(item.ImageSrc))
                        displayInformationBarItem.ImageSrc = "http://localhost:" + SettingsHelper.WebServerPort.ToString() + "/informationBar/" + item.ImageSrc;
                    displayInformationBarItem.IsGlobal = item.IsGlobal;
                    displayInformationBarItems.Items.Add(displayInformationBarItem);

                    // An item whose text contains this encoded fullScreen-true marker asks for the
                    // browser relaunch further down.
                    if(item.Text.IndexOf("_DOUBLE_QUOTE_fullScreen_DOUBLE_QUOTE__COLON_true") > -1)
                    {
                        reloadBrowserForFullScreen = true;
                    }
                }
            }
            // Unlike the slides XML writers, there is no backup or restore here. A write failure
            // propagates to the caller, which logs the message.
            var newXml = UpdateHelper.Serialize(displayInformationBarItems);
            File.WriteAllText(xmlLocation, newXml);

            int secondsSinceLastRequest = WebServer.GetSecondsSinceLastRequest();

            // The relaunch happens only in Desktop mode, only when an item asked for full screen,
            // and only when the local web server has had no request for more than 10 seconds.
            if (SettingsHelper.APP_MODE == UpdateHelper.AppMode.Desktop &&  reloadBrowserForFullScreen && secondsSinceLastRequest > 10)
            {
                string urlToLoad = UpdateHelper.GetUrlToLoad();
                LaunchUrlInDefaultBrowser(urlToLoad);
            }
        }

        /// <summary>
        /// Each ampersand becomes a caret-escaped ampersand before the URL is handed to the shell
        /// as the file to open. The system's default handler for the URL opens it.
        /// </summary>
        private static void LaunchUrlInDefaultBrowser(string urlToLoad)
        {
            urlToLoad = urlToLoad.Replace("&", "^&");
            Process.Start(new ProcessStartInfo
            {
                FileName = urlToLoad,
                UseShellExecute = true 
            });
        }

        /// <summary>
        /// DownloadZipFile deletes any existing informationBar folder before extracting the new zip
        /// into it. Its success result is ignored here.
        /// </summary>
        private static void UpdateInformationBarImages(string downloadUrl, string slidesFolder )
        {

            string zipFileLocation = slidesFolder + "\\informationBar.zip";
            string unzippedFilesLocation = slidesFolder + "\\informationBar";
            DownloadZipFile(downloadUrl, zipFileLocation, unzippedFilesLocation);
        }
        /// <summary>
        /// Returns null for a null value. Otherwise it returns unindented XML with no declaration.
        /// The namespace map with one empty prefix keeps the xmlns:xsi and xmlns:xsd attributes off
        /// the root element.
        /// </summary>
        static string Serialize<T>(T value)
        {

            if (value == null)
            {
                return null;
            }

            XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));

            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Encoding = new UnicodeEncoding(false, false);
            settings.Indent = false;
            settings.OmitXmlDeclaration = true;

            var emptyNs = new XmlSerializerNamespaces();
            emptyNs.Add("", "");

            using (StringWriter textWriter = new StringWriter())
            {
                using (XmlWriter xmlWriter = XmlWriter.Create(textWriter, settings))
                {
                    xmlSerializer.Serialize(xmlWriter, value, emptyNs);
                }
                return textWriter.ToString();
            }
        }

        /// <summary>
        /// Compares each listed file with the local slide folder and downloads files that are
        /// missing or changed since the last sync, one at a time through a .tmp file. After each
        /// download it flags local files that are no longer listed. If any download leaves an empty
        /// or missing temp file, the slide result is marked failed, but later files are still
        /// fetched.
        /// </summary>
        private static DownloadSlideResult DownloadIndividualFiles(SlideFile[] slideFiles, string folderLocation, int slideId, int lastUpdatedSecondsAgo, string authToken, DigitalSignageSettings settings)
        {
            // Joined with a forward slash. Windows path APIs accept both separators, and
            // FileInfo.FullName below comes back normalised.
            string unzippedFilesLocation = folderLocation + "/" + slideId.ToString();
            if (!Directory.Exists(unzippedFilesLocation))
                Directory.CreateDirectory(unzippedFilesLocation);

            DownloadSlideResult result = new DownloadSlideResult()
            {
                Succeeded = true,
                SlideId = slideId,
                FileSize = 0
            };
            
            List<FileToDownload> slideFilesToDownload = new List<FileToDownload>();

            foreach (SlideFile sf in slideFiles)
            {
                FileInfo f = new FileInfo(unzippedFilesLocation + "/" + sf.FilePath);
                // Entries whose path resolves outside the slide folder, such as one starting with
                // "..\", are ignored.
                if (!IsPathInsideFolder(unzippedFilesLocation, f.FullName))
                    continue;
                
                // A file is fetched when missing, or when it changed after the last sync.
                // UpdatedSecondsAgo 300 with lastUpdatedSecondsAgo 3600 means it changed 300 s
                // ago, after the sync 3600 s ago, so it is downloaded.
                if (!f.Exists || sf.UpdatedSecondsAgo < lastUpdatedSecondsAgo)
                {
                    // Entries without a download URL are never fetched, even when the local copy
                    // is missing.
                    if (!string.IsNullOrEmpty(sf.DownloadUrl))
                    {
                        slideFilesToDownload.Add(new FileToDownload()
                        {
                            Url = sf.DownloadUrl,
                            DestinationFilePath = f.FullName,
                            IsZipFile = (f.Extension.ToLower() == ".zip"),
                            SizeInKb = sf.SizeInKb
                        });
                    }
                }
            }


            for (int i = 0; i < slideFilesToDownload.Count; i++)
            {
                int fileSizeInKb = slideFilesToDownload[i].SizeInKb;
                string fileSizeText = fileSizeInKb.ToString() + "kb";
                // Above 1024 KB the size is shown in whole megabytes: 1500 KB is 1.46 MB, shown as
                // "1mb", and 2600 KB is 2.54 MB, shown as "3mb". At or below 1024 KB it stays in
                // kilobytes, such as "800kb".
                if (slideFilesToDownload[i].SizeInKb > 1024)
                {
                    double mb = slideFilesToDownload[i].SizeInKb / 1024.0;
                    fileSizeText = string.Format("{0}mb", Math.Round(mb).ToString("F0"));
                }

                LogSlideText(string.Format("Downloading file {0} of {1} ({2})", i + 1, slideFilesToDownload.Count, fileSizeText));

                // Downloading to a .tmp file beside the target keeps a partly downloaded file from
                // replacing the existing one.
                var tempDownloadFileInfo = new FileInfo(slideFilesToDownload[i].DestinationFilePath + ".tmp");
                if (!tempDownloadFileInfo.Directory.Exists)
                    tempDownloadFileInfo.Directory.Create();

                bool downloadCompleted = false;
                // The download runs asynchronously so progress events can update the log. This
                // thread polls the completion flag every 500 ms, so the method as a whole stays
                // synchronous.
                var webClient = new WebClient();
                webClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler((sender, e) =>
                {
                    // Percentage updates are shown only for files over 500 KB.
                    if (slideFilesToDownload[i].SizeInKb > 500)
                    {
                        UpdateLogSlideText(string.Format("Downloading file {0} of {1} ({2}% of {3})", i + 1, slideFilesToDownload.Count, e.ProgressPercentage, fileSizeText));
                    }
                });
                webClient.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler((sender, e) =>
                {
                    downloadCompleted = true;
                });
                webClient.DownloadFileAsync(new Uri(slideFilesToDownload[i].Url), tempDownloadFileInfo.FullName);
                while (!downloadCompleted)
                {
                    System.Threading.Thread.Sleep(500);
                }


                // The lambdas above read i, the shared loop variable; this is only correct because
                // the loop blocks until each download completes before i advances.
                UpdateLogSlideText(string.Format("Downloading file {0} of {1} ({2})", i + 1, slideFilesToDownload.Count, fileSizeText));

                long fileSize = File.Exists(tempDownloadFileInfo.FullName) ? new FileInfo(tempDownloadFileInfo.FullName).Length : 0;
                // A missing or zero-length temp file is treated as a failed download. The temp file is
                // removed and the whole slide is marked not succeeded, so its last-updated time is
                // not written and the slide is retried on the next sync.
                if (fileSize > 0)
                {
                    // Bytes become megabytes through an integer division and then a double
                    // division: 5,242,880 bytes gives 5120 and then 5.0 MB. The remainder below
                    // one KB is dropped.
                    result.FileSize += (fileSize / 1024 / 1024d);
                    // standalone zip file, unzip it in the same folder
                    if (slideFilesToDownload[i].IsZipFile)
                    {
                        // A zip entry is extracted into the slide folder root, not next to the
                        // zip's own relative path. The temp file is kept if extraction fails.
                        if (UnzipFile(tempDownloadFileInfo.FullName, unzippedFilesLocation))
                        {
                            File.Delete(tempDownloadFileInfo.FullName);
                        }
                    }
                    // standalone file
                    else
                    {
                        // An existing destination is deleted first, because File.Move does not
                        // overwrite.
                        if (File.Exists(slideFilesToDownload[i].DestinationFilePath))
                        {
                            File.Delete(slideFilesToDownload[i].DestinationFilePath);
                        }
                        File.Move(tempDownloadFileInfo.FullName, slideFilesToDownload[i].DestinationFilePath);
                    }
                }
                else
                {
                    File.Delete(tempDownloadFileInfo.FullName);
                    result.Succeeded = false;
                }

                // now go through existing files and flag for deletion at a latter date
                var allFiles = GetFilesRecursively(unzippedFilesLocation);
                foreach (var file in allFiles)
                {
                    var fileFullPath = file.FullName.ToLower();
                    // The slide folder path plus one separator is cut off, leaving a relative path
                    // to compare with the listed FilePath values.
                    var fileRelativePath = fileFullPath.Substring(unzippedFilesLocation.Length + 1);

                    // The marker file is never flagged for deletion.
                    if (file.Name != "_last_updated_time.txt")
                    {
                        // A file that is not in the list is flagged with the current time, and
                        // only once. A listed file loses any earlier flag.
                        if (slideFiles.ToList().FindIndex(f => f.FilePath.ToLower() == fileRelativePath.ToLower()) == -1)
                        {
                            if (!filesToDeleteAndDateFlaggedToDelete.ContainsKey(fileFullPath))
                            {
                                filesToDeleteAndDateFlaggedToDelete.Add(fileFullPath, DateTime.Now);
                            }
                        }
                        else
                        {
                            if (filesToDeleteAndDateFlaggedToDelete.ContainsKey(fileFullPath))
                            {
                                filesToDeleteAndDateFlaggedToDelete.Remove(fileFullPath);
                            }
                        }
                    }
                }

            }
            

            return result;
        }

        /// <summary>
        /// Download the slide, depending on isFullDownload it will either download updates, or the whole file
        /// </summary>
        private static DownloadSlideResult DownloadSlide(string downloadUrl, string folderLocation, int slideId, int lastUpdatedSecondsAgo, string authToken, DigitalSignageSettings settings, bool isFullDownload)
        {
            // The zip sits beside the slide folder as "<id>.zip" and is extracted into the "<id>"
            // folder.
            string zipFileLocation = folderLocation + "\\" + slideId.ToString() + ".zip";
            string unzippedFilesLocation = folderLocation + "\\" + slideId.ToString();

            if (isFullDownload)
            {
                return DownloadZipFile(downloadUrl, zipFileLocation, unzippedFilesLocation);
            }
            else
            {
                return DownloadUpdates(zipFileLocation, unzippedFilesLocation, slideId, lastUpdatedSecondsAgo, authToken, settings);
            }
        }

        /// <summary>
        /// Asks the service for a slide's changes since the last sync. A zip of changed files is
        /// downloaded and extracted over the folder, then the listed deletions that resolve inside
        /// the folder are removed. Any exception, including the NullReferenceException from a null
        /// GetSlideUpdates result, gives a failed result with size 0.
        /// </summary>
        private static DownloadSlideResult DownloadUpdates(string zipFileLocation, string unzippedFilesLocation, int slideId, int lastUpdatedSecondsAgo, string authToken, DigitalSignageSettings settings)
        {
            try
            {
                var result = GetSlideUpdates(authToken, settings, slideId, lastUpdatedSecondsAgo);
                double fileSize = 0;
                // An empty UpdatesDownloadUrl means there are no changed files. Deletions still
                // apply, and the result succeeds with size 0.
                if (!string.IsNullOrEmpty(result.UpdatesDownloadUrl))
                {

                    var wc = new WebClient();
                    wc.DownloadFile(result.UpdatesDownloadUrl, zipFileLocation);

                    // If extraction fails, the zip stays on disk, the size stays 0, and the result
                    // still reports success.
                    if (UnzipFile(zipFileLocation, unzippedFilesLocation))
                    {
                        fileSize = (new FileInfo(zipFileLocation).Length / 1024 / 1024d);
                        File.Delete(zipFileLocation);
                    }
                }

                // delete old files
                if (result.FilesToDelete != null && result.FilesToDelete.Length > 0)
                {
                    foreach (var f in result.FilesToDelete)
                    {
                        // The service's relative paths are joined to the folder and checked with
                        // IsPathInsideFolder, so a deletion cannot reach outside the slide folder.
                        string filePath = unzippedFilesLocation + "\\" + f;
                        if (IsPathInsideFolder(unzippedFilesLocation, filePath) && File.Exists(filePath))
                            File.Delete(filePath);
                    }
                }

                return new DownloadSlideResult()
                {
                    SlideId = slideId,
                    Succeeded = true,
                    FileSize = fileSize
                };

            }
            catch (Exception ex)
            {
            }
            return new DownloadSlideResult()
            {
                SlideId = slideId,
                Succeeded = false,
                FileSize = 0
            };

        }

        /// <summary>
        /// Downloads a zip and replaces the target folder with its contents. SlideId is left unset
        /// for the caller to fill in. Returns failure with size 0 on any exception or when
        /// extraction reports failure.
        /// </summary>
        private static DownloadSlideResult DownloadZipFile(string downloadUrl, string zipFileLocation, string unzippedFilesLocation)
        {
            try
            {
                var wc = new WebClient();
                wc.DownloadFile(downloadUrl, zipFileLocation);
                
                // The download comes first, so a failed download leaves the old folder in place.
                // The old folder is deleted before extraction so files missing from the new zip do
                // not stay behind. If extraction then fails, the folder is already gone.
                if (Directory.Exists(unzippedFilesLocation))
                {
                    Directory.Delete(unzippedFilesLocation, true);
                }

                if (UnzipFile(zipFileLocation, unzippedFilesLocation))
                {
                    double fileSize = (new FileInfo(zipFileLocation).Length / 1024 / 1024d);
                    File.Delete(zipFileLocation);
                    
                    return new DownloadSlideResult()
                    {
                        Succeeded = true,
                        FileSize = fileSize
                    };
                }
            }
            catch (Exception ex)
            {
            }
            return new DownloadSlideResult()
            {
                Succeeded = false,
                FileSize = 0
            };
        }

        /// <summary>
        /// Both paths are normalised with GetFullPath, and a separator is appended to the folder.
        /// Otherwise "C:\s\12" would prefix-match "C:\s\123\x". The comparison ignores case. Any
        /// path GetFullPath rejects gives false.
        /// </summary>
        private static bool IsPathInsideFolder(string folder, string path)
        {
            try
            {
                string fullFolder = Path.GetFullPath(folder).TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
                string fullPath = Path.GetFullPath(path);
                return fullPath.StartsWith(fullFolder, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Extracts every entry and always overwrites existing files. Only
        /// ArgumentOutOfRangeException is turned into false here, so other exceptions propagate to
        /// the caller.
        /// </summary>
        private static bool UnzipFile(string zipFileLocation, string targetDirectory)
        {
            bool success = false;
            FastZip fastZip = new FastZip();
            try
            {
                fastZip.ExtractZip(zipFileLocation, targetDirectory, FastZip.Overwrite.Always, null, null, null, false);
                success = true;
            }
            catch (ArgumentOutOfRangeException ex)
            {
                success = false;
            }
            return success;
        }

        /// <summary>
        /// Depth-first: files from subfolders are added before the files of the folder itself. On
        /// any error the files gathered so far are returned.
        /// </summary>
        public static List<FileInfo> GetFilesRecursively(string folderPath)
        {
            var result = new List<FileInfo>();
            try
            {
                foreach (var subDir in Directory.GetDirectories(folderPath))
                {
                    result.AddRange(GetFilesRecursively(subDir));
                }

                foreach (var file in Directory.GetFiles(folderPath))
                {
                    result.Add(new FileInfo(file));
                }
            }
            catch (Exception ex) { };
            return result;
        }

        /// <summary>
        /// The page the local web server serves, on the configured port.
        /// </summary>
        public static string GetUrlToLoad()
        {
            return "http://localhost:" + SettingsHelper.WebServerPort.ToString() + "/index.htm";
        }

        /// <summary>
        /// Starts Chrome by executable name in kiosk mode with autoplay allowed without a user
        /// gesture. The URL is wrapped in quotes as a single argument.
        /// </summary>
        public static void LaunchBrowser()
        {
            string url = "\"" + GetUrlToLoad() + "\"";

            using (Process Proc = new Process())
            {

                Proc.StartInfo.FileName = "chrome.exe";

                Proc.StartInfo.Arguments = "--autoplay-policy=no-user-gesture-required --kiosk " + url;

                Proc.Start();

            }
        }

        /// <summary>
        /// if it was running kiosk mode then restart the browser
        /// </summary>
        public static void RestartBrowser(DigitalSignageSettings settings)
        {
            try
            {
                var indexFilePath = settings.SlidesFolder + "\\index.htm";
                if (File.Exists(indexFilePath) && File.ReadAllText(indexFilePath).Contains("keepLocalConnectionAlive"))
                {
                    KillChromeProcesses();
                    LaunchBrowser();
                }
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Each chrome process is killed and waited for. A process that exits or refuses along the
        /// way is skipped without stopping the loop.
        /// </summary>
        private static void KillChromeProcesses()
        {
            try
            {
                foreach (Process p in Process.GetProcessesByName("chrome"))
                {
                    try
                    {
                        p.Kill();
                        p.WaitForExit();
                        p.Dispose();
                    }
                    catch (Exception ex) { }
                }
            }
            catch (Exception ex) { }

        }

        /// <summary>
        /// Determine if internet connection is available and reasonbly fast, speed in bits per second, will ignore loopbacks and tunnels though 
        /// </summary>
        public static bool IsNetworkAvailable()
        {
            return IsNetworkAvailable(0);
        }
        /// <summary>
        /// Returns true as soon as one interface is up, is neither loopback nor tunnel, reaches
        /// minimumSpeed in bits per second, has no "virtual" in its name or description, and is not
        /// the Microsoft Loopback Adapter. A minimumSpeed of 0 accepts any speed.
        /// </summary>
        public static bool IsNetworkAvailable(long minimumSpeed)
        {
            if (!NetworkInterface.GetIsNetworkAvailable())
            {
                return false;
            }

            foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
            {
                // discard because of standard reasons
                if ((ni.OperationalStatus != OperationalStatus.Up) ||
                    (ni.NetworkInterfaceType == NetworkInterfaceType.Loopback) ||
                    (ni.NetworkInterfaceType == NetworkInterfaceType.Tunnel))
                    continue;

                // this allow to filter modems, serial, etc.
                if (ni.Speed < minimumSpeed)
                    continue;

                // discard virtual cards (virtual box, virtual pc, etc.)
                if ((ni.Description.IndexOf("virtual", StringComparison.OrdinalIgnoreCase) >= 0) ||
                    (ni.Name.IndexOf("virtual", StringComparison.OrdinalIgnoreCase) >= 0))
                    continue;

                // discard "Microsoft Loopback Adapter", it will not show as NetworkInterfaceType.Loopback but as Ethernet Card.
                if (ni.Description.Equals("Microsoft Loopback Adapter", StringComparison.OrdinalIgnoreCase))
                    continue;

                return true;
            }

            return false;
        }

        /// <summary>
        /// One pending download in DownloadIndividualFiles.
        /// </summary>
        private class FileToDownload
        {
            public string Url { get; set; }
            public string DestinationFilePath { get; set; }
            /// <summary>
            /// Chooses between extracting the downloaded file and moving it into place.
            /// </summary>
            public bool IsZipFile { get; set; }
            /// <summary>
            /// Size reported by the service. It is used only for the log text and the 500 KB
            /// progress threshold.
            /// </summary>
            public int SizeInKb { get; set; }
        }
    }
}
