/*
 * Keeps local folders of desktop background and lock screen images in step with a web service,
 * then points Windows at them through the registry and the user32 wallpaper call.
 * UpdateImagesFromServer fetches the image list for a location, downloads new or stale files into
 * the folder matching the sync type and deletes the rest of that folder's files.
 * GetNextBackgroundImagePath picks a file from the background folder. SetDesktopBackgroundImage
 * applies it and records its path under the current user's key, so the next pick can move on from
 * it. UpdateLoginScreenImage rotates lock screen files into the single login screen file that
 * SetLoginScreenImage registers, and the static LockScreenImageIndex carries that rotation between
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.IO;
using Digital_Signage.DigitalSignageWebService;
using Digital_Signage.DAL;

namespace Digital_Signage
{
    /// <summary>
    /// Static helpers only; all state lives in the static fields below and in the registry, so
    /// calls from anywhere share the same folders and rotation position.
    /// </summary>
    class LockScreenAndDesktopBackgroundHelper
    {
        /// <summary>
        /// Native call used by SetDesktopBackgroundImage to apply a wallpaper file; with
        /// CharSet.Auto the path string is marshalled as Unicode on current Windows.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern int SystemParametersInfo(int uAction, int uParam, string lpvParam, int fuWinIni);

        // C:\ProgramData\Evverex Webview Player on Windows; /usr/share/Evverex Webview Player under Mono on Linux.
        private static string ProgramDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Evverex Webview Player");
        /// <summary>
        /// Folder that UpdateImagesFromServer fills for the DesktopBackground sync type and that
        /// GetNextBackgroundImagePath reads from.
        /// </summary>
        private static string ImageFolderPath_DesktopBackground = Path.Combine(ProgramDataPath, "DesktopBackground");
        /// <summary>
        /// Folder for the LockScreen sync type; UpdateLoginScreenImage also copies its files into
        /// the login screen file.
        /// </summary>
        private static string ImageFolderPath_LockScreen = Path.Combine(ProgramDataPath, "LockScreen");
        /// <summary>
        /// A single fixed file, overwritten in place both by the first lock screen download and by
        /// UpdateLoginScreenImage.
        /// </summary>
        private static string ImageFilePath_LoginScreen = Path.Combine(ProgramDataPath, "LoginScreen.jpg");
        /// <summary>
        /// Public so other code can reach the screensaver slides folder; nothing in this class
        /// reads or writes it.
        /// </summary>
        public static string SlidesFolderPath_Screensaver = Path.Combine(ProgramDataPath, "ScreenSaver");

        /// <summary>
        /// Action code passed to SystemParametersInfo to set the wallpaper.
        /// </summary>
        private const int SPI_SETDESKWALLPAPER = 20;
        /// <summary>
        /// OR-ed with SPIF_SENDWININICHANGE: the first flag stores the wallpaper in the user
        /// profile, the second tells running windows about the change.
        /// </summary>
        private const int SPIF_UPDATEINIFILE = 0x01;
        private const int SPIF_SENDWININICHANGE = 0x02;

        /// <summary>
        /// Rotation position for UpdateLoginScreenImage; it is incremented before use, so from the
        /// starting 0 the first copied file is index 1.
        /// </summary>
        public static int LockScreenImageIndex = 0;

        public enum Style : int
        {
            Tiled,
            Centered,
            Stretched
        }

        /// <summary>
        /// Returns counts, not an exception: only a failure to fetch the image list gives Success
        /// false, while per-file download or delete errors are swallowed and just leave the
        /// counters lower.
        /// </summary>
        public static UpdateImagesFromServerResponse UpdateImagesFromServer(string authToken, DigitalSignageSettings settings, UpdateHelper.SyncType syncType)
        {
            // Starts optimistic; the fetch failure below is the only place that sets Success to
            // false.
            UpdateImagesFromServerResponse response = new UpdateImagesFromServerResponse()
            {
                Success = true,
                ImagesDeleted = 0,
                ImagesDownloaded = 0
            };

            // Stays empty unless the service call succeeds, which the early return below ensures.
            List<ImageForLocation> images = new List<ImageForLocation>();

            try
            {
                Digital_Signage.DigitalSignageWebService.DigitalSignage digitalSignageWebService = new Digital_Signage.DigitalSignageWebService.DigitalSignage()
                {
                    Url = settings.ApiUrl
                };
                images = digitalSignageWebService.GetImagesForALocation(authToken).ToList();
            }
            catch (Exception ex)
            {
                // Returning here before any folder work means a failed fetch neither downloads nor
                // deletes anything locally.
                response.Success = false;
                response.ErrorMessage = ex.Message;
                return response;
            }

            // Picks the target folder from the sync type; any other sync type leaves the path
            // null.
            string imagesPath = null;
            if (syncType == UpdateHelper.SyncType.DesktopBackground)
            {
                imagesPath = ImageFolderPath_DesktopBackground;
            }
            else if (syncType == UpdateHelper.SyncType.LockScreen)
            {
                imagesPath = ImageFolderPath_LockScreen;
            }

            // Creates the folder on first sync so the listing below has something to read.
            EnsureFolderExists(imagesPath);

            // Snapshot of the files already there. Each file the server still lists is removed
            // from it in the loop, and whatever remains is deleted afterwards.
            List<string> imagePathsToDelete = Directory.GetFiles(imagesPath).ToList();

            for (int i = 0; i < images.Count; i++)
            {
                try
                {
                    // Path.Combine returns the second argument as it stands when it is rooted, so
                    // a server file name can point anywhere; the check below skips any result
                    // outside the folder.
                    string imagePath = Path.Combine(imagesPath, images[i].FileName);
                    // Appending the separator in IsPathInsideFolder makes a name like ..\x.jpg,
                    // which resolves to the parent folder, fail the test, so that entry is neither
                    // downloaded nor kept.
                    if (!IsPathInsideFolder(imagesPath, imagePath)) continue;
                    imagePathsToDelete.Remove(imagePath); // So it doesnt get deleted below

                    // Download when the file is missing or older than the server's copy. Example:
                    // UpdatedSecondsAgo 3600 makes the cutoff one hour ago, so a local file
                    // written two hours ago is fetched again and one written 30 minutes ago is
                    // kept.
                    if (!File.Exists(imagePath) || new FileInfo(imagePath).LastWriteTime < DateTime.Now.AddSeconds(images[i].UpdatedSecondsAgo * -1))
                    {
                        // DownloadFile swallows its own errors and answers false for them, so
                        // this counter counts only the downloads that succeeded.
                        if (DownloadFile(images[i].Url, imagePath))
                            response.ImagesDownloaded++;
                    }
                }
                catch (Exception ex) { }

                // Also update the login screen image
                if (syncType == UpdateHelper.SyncType.LockScreen && i == 0 && response.ImagesDownloaded > 0)
                {
                    // Runs only at i == 0 when the first image was actually downloaded, so the
                    // login screen file is refreshed only when the first lock screen image
                    // changed; its result is not counted.
                    try
                    {
                        DownloadFile(images[i].Url, ImageFilePath_LoginScreen);
                    }
                    catch (Exception ex) { }
                }
            }

            // Clean up any extra images in the folder
            foreach (string imagePathToDelete in imagePathsToDelete)
            {
                // File.Delete does not throw for a missing file; other failures, such as a locked
                // file, skip the counter and leave the file for the next sync.
                try
                {
                        File.Delete(imagePathToDelete);

                    response.ImagesDeleted++;
                }
                catch (Exception ex) { }
            }

            return response;
        }

        /// <summary>
        /// Example with three lock screen files and index 0: successive calls copy files 1, 2, then
        /// 0. If the folder shrank, the bounds check sends the index back to 0.
        /// </summary>
        public static void UpdateLoginScreenImage() // Cycles through the Lockscreen images for the Login screen everytime it is called
        {
            // With no lock screen folder yet, the index and the login screen file are left
            // untouched.
            if (!Directory.Exists(ImageFolderPath_LockScreen)) return;

            string[] imagePaths = Directory.GetFiles(ImageFolderPath_LockScreen);

            if(imagePaths.Length > 0)
            {
                LockScreenImageIndex++;
                if(LockScreenImageIndex >= imagePaths.Length)
                {
                    LockScreenImageIndex = 0;
                }

                try
                {
                    // Overwrites the single login screen file; a copy failure is ignored but the
                    // index has already advanced, so that file is skipped this round.
                    File.Copy(imagePaths[LockScreenImageIndex], ImageFilePath_LoginScreen, true);
                } catch (Exception ex) { }
            }
        }

        private static bool IsPathInsideFolder(string folderPath, string filePath)
        {
            // Full paths resolve any .. parts. Trimming and then re-adding one separator means a
            // sibling folder such as LockScreen2 does not pass as a prefix match for LockScreen.
            string root = Path.GetFullPath(folderPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(filePath).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        private static void EnsureFolderExists(string folderPath)
        {
            // A null or empty path is ignored here rather than passed to CreateDirectory.
            if (string.IsNullOrEmpty(folderPath)) return;

            if (!Directory.Exists(folderPath)) Directory.CreateDirectory(folderPath);
        }

        /// <summary>
        /// Answers true only when the WebClient call finished without throwing. Every exception
        /// maps to false, so callers use the return value, not exceptions, to count successes.
        /// </summary>
        private static bool DownloadFile(string url, string filePath)
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    // Sends a browser-style User-Agent header with each request.
                    client.Headers.Add("User-Agent", "Mozilla/5.0 (compatible; MSIE 9.0; Windows NT 6.1; Trident/5.0)");
                    client.DownloadFile(url, filePath);
                }
                return true;
            }
            catch (Exception ex) { return false; }
        }

        public class UpdateImagesFromServerResponse
        {
            public bool Success { get; set; }
            public string ErrorMessage { get; set; }
            public int ImagesDownloaded { get; set; }
            public int ImagesDeleted { get; set; }
        }

        public static void SetLockScreenSlideshowFolder()
        {
            // Opaque value written unchanged as the first slideshow directory entry; it is not
            // built from the folder fields above.
            string DirectoryPath1 = "8HAFA8BUg/E0gouOpBhoYjAArADMdmBAvMkOcBAAAAAAAAAAAAAAAAAAAAAAAAAYAEDAAAAAAkUWEDhEgAlUPdkUB53MAAASAkAAEAw7+eKVasSSZRMEuAAAAwNCAAAAAEAAAAAAAAAAAAAAAAAAAAw5ySPAQBgcA8GAnBgcAEGAtBARAEGA0BQYAAAAYAgeAEDAAAAAAkUWlFBEgYVaiVGIXVmY2lWZ3BCUsFWelJHAYBQCAQAAv7bSZRMEJlVZR4CAAAABBLAAAAg4AAAAAAAAAAAAAAAAAAAAYw6cAYFApBgYAUGAgAwVAUGAiBgdAkGAlBwdAACAQBAbAEGA5BQZAIHAAAgIAMPAxAAAAAAAJlVZRABIM92YrN1YyVWZuBAAGBQCAQAAv7bSZVWEJlVZR4CAAAQ1aTBAAAgGAAAAAAAAAAAAAAAAAAAABq8JBwEAvBwYAsGATBwYAIHAlBQZA4GAAAgGAMJAAAwJA8uvFCAAAEzUQN1td66/Nyx/DFIjECkOjOXLpBAAAQGAAAAAfAAAAwCAAAwdAkGAuBAZA8GA3BwcA4CApBQbA0GAlBgcAMHApBgdAUGAjBwbA4GA0BgcA8GAsBAcAEGAuBQZAwGAfBwYAcHA1AgbAEDAoBgMAQHA4BQeAUGA3BQeAAAAAAAAAAAAAAgGAAAA";

            // Writes the directory value first and then turns the slideshow on, all under the
            // current user's Lock Screen key.
            SetCurrentUserRegistryKeyValue(@"Software\Microsoft\Windows\CurrentVersion\Lock Screen", "SlideshowDirectoryPath1", DirectoryPath1);
            SetCurrentUserRegistryKeyValue(@"Software\Microsoft\Windows\CurrentVersion\Lock Screen", "SlideshowEnabled", 1, RegistryValueKind.DWord);
            SetCurrentUserRegistryKeyValue(@"Software\Microsoft\Windows\CurrentVersion\Lock Screen", "SlideshowSourceDirectoriesSet", 1, RegistryValueKind.DWord);
            SetCurrentUserRegistryKeyValue(@"Software\Microsoft\Windows\CurrentVersion\Lock Screen", "SlideshowLayout", 1, RegistryValueKind.DWord);

            // Values 2 to 5 are removed so only the directory set above stays configured; the
            // helper skips values that don't exist.
            DeleteCurrentUserRegistryKeyValue(@"Software\Microsoft\Windows\CurrentVersion\Lock Screen", "SlideshowDirectoryPath2");
            DeleteCurrentUserRegistryKeyValue(@"Software\Microsoft\Windows\CurrentVersion\Lock Screen", "SlideshowDirectoryPath3");
            DeleteCurrentUserRegistryKeyValue(@"Software\Microsoft\Windows\CurrentVersion\Lock Screen", "SlideshowDirectoryPath4");
            DeleteCurrentUserRegistryKeyValue(@"Software\Microsoft\Windows\CurrentVersion\Lock Screen", "SlideshowDirectoryPath5");
        }

        /// <summary>
        /// Writes under HKEY_LOCAL_MACHINE, which normally needs administrator rights; any failure,
        /// including an access error, is swallowed.
        /// </summary>
        public static void SetLoginScreenImage()
        {
            try
            {
                // Points the lock screen at the fixed login screen file, so later copies into that
                // file change the image without another registry write.
                SetLocalMachineRegistryKeyValue(@"SOFTWARE\Microsoft\Windows\CurrentVersion\PersonalizationCSP", "LockScreenImagePath", ImageFilePath_LoginScreen);
                SetLocalMachineRegistryKeyValue(@"SOFTWARE\Microsoft\Windows\CurrentVersion\PersonalizationCSP", "SlideshowEnabled", 1, RegistryValueKind.DWord);
                SetLocalMachineRegistryKeyValue(@"SOFTWARE\Microsoft\Windows\CurrentVersion\PersonalizationCSP", "LockScreenImageStatus", 1, RegistryValueKind.DWord);
            }
            catch (Exception ex) { }
        }
                
        /// <summary>
        /// Opens the key for writing, creating it if absent. Without a kind, SetValue infers it
        /// from the object, so a string becomes a string value.
        /// </summary>
        private static void SetCurrentUserRegistryKeyValue(string registryKeyPath, string keyName, object value)
        {
            // Flush forces each write to disk straight away; Close then releases the key.
            Microsoft.Win32.RegistryKey targetKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(registryKeyPath, true);

            if (targetKey == null) targetKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(registryKeyPath, RegistryKeyPermissionCheck.Default);

            targetKey.SetValue(keyName, value);
            targetKey.Flush();
            targetKey.Close();
        }

        /// <summary>
        /// DeleteValue throws when the value is missing, so the value is read first and the delete
        /// only runs when it exists.
        /// </summary>
        private static void DeleteCurrentUserRegistryKeyValue(string registryKeyPath, string keyName)
        {
            Microsoft.Win32.RegistryKey targetKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(registryKeyPath, true);

            if (targetKey != null && targetKey.GetValue(keyName) != null)
            {
                targetKey.DeleteValue(keyName);
                targetKey.Flush();
            };
            if (targetKey != null) targetKey.Close();
        }

        /// <summary>
        /// Same as the overload above but with an explicit kind, used for the DWord slideshow
        /// flags.
        /// </summary>
        private static void SetCurrentUserRegistryKeyValue(string registryKeyPath, string keyName, object value, RegistryValueKind valueKind)
        {
            Microsoft.Win32.RegistryKey targetKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(registryKeyPath, true);

            if (targetKey == null) targetKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(registryKeyPath, RegistryKeyPermissionCheck.Default);

            targetKey.SetValue(keyName, value, valueKind);
            targetKey.Flush();
            targetKey.Close();
        }


        /// <summary>
        /// Returns string.Empty when the key or value is absent or reading throws, so callers can't
        /// tell a missing value from an empty one.
        /// </summary>
        private static string GetCurrentUserRegistryKeyValue(string registryKeyPath, string keyName)
        {
            try
            {
                using (Microsoft.Win32.RegistryKey targetKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(registryKeyPath))
                {
                    if (targetKey != null)
                    {
                        object returnValue = targetKey.GetValue(keyName);

                        if (returnValue != null)
                        {
                            return returnValue.ToString();
                        }
                    }
                }
            }
            catch (Exception ex) { }
            return string.Empty;
        }

        /// <summary>
        /// HKEY_LOCAL_MACHINE counterpart of the current-user setter; OpenSubKey and CreateSubKey
        /// failures here throw to the caller.
        /// </summary>
        private static void SetLocalMachineRegistryKeyValue(string registryKeyPath, string keyName, object value)
        {
            Microsoft.Win32.RegistryKey targetKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(registryKeyPath, true);

            if (targetKey == null) targetKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(registryKeyPath);

            targetKey.SetValue(keyName, value);
            targetKey.Flush();
            targetKey.Close();
        }

        /// <summary>
        /// Same empty-string-on-failure contract as the current-user reader.
        /// </summary>
        public static string GetLocalMachineRegistryKeyValue(string registryKeyPath, string keyName)
        {
            try
            {
                using (Microsoft.Win32.RegistryKey targetKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(registryKeyPath))
                {
                    if (targetKey != null)
                    {
                        object returnValue = targetKey.GetValue(keyName);

                        if (returnValue != null)
                        {
                            return returnValue.ToString();
                        }
                    }
                }
            }
            catch (Exception ex) { }
            return string.Empty;
        }

        private static void SetLocalMachineRegistryKeyValue(string registryKeyPath, string keyName, object value, RegistryValueKind valueKind)
        {
            Microsoft.Win32.RegistryKey targetKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(registryKeyPath, true);

            if (targetKey == null) targetKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(registryKeyPath);

            targetKey.SetValue(keyName, value, valueKind);
            targetKey.Flush();
            targetKey.Close();
        }

        /// <summary>
        /// Style is written to the registry before the SystemParametersInfo call so that the call
        /// applies the new style with the new image.
        /// </summary>
        public static void SetDesktopBackgroundImage(string imagePath, Style style)
        {
            if (string.IsNullOrEmpty(imagePath)) return;
            // Stretched writes WallpaperStyle 2 and TileWallpaper 0, Centered writes 1 and 0,
            // Tiled writes 1 and 1, all as string values.
            if (style == Style.Stretched)
            {
                SetCurrentUserRegistryKeyValue(@"Control Panel\Desktop", "WallpaperStyle", 2.ToString());
                SetCurrentUserRegistryKeyValue(@"Control Panel\Desktop", "TileWallpaper", 0.ToString());
            }
            else if (style == Style.Centered)
            {
                SetCurrentUserRegistryKeyValue(@"Control Panel\Desktop", "WallpaperStyle", 1.ToString());
                SetCurrentUserRegistryKeyValue(@"Control Panel\Desktop", "TileWallpaper", 0.ToString());
            }
            else if (style == Style.Tiled)
            {
                SetCurrentUserRegistryKeyValue(@"Control Panel\Desktop", "WallpaperStyle", 1.ToString());
                SetCurrentUserRegistryKeyValue(@"Control Panel\Desktop", "TileWallpaper", 1.ToString());
            }

            SystemParametersInfo(SPI_SETDESKWALLPAPER, 0, imagePath, SPIF_UPDATEINIFILE | SPIF_SENDWININICHANGE);

            // Stores the applied path so GetNextBackgroundImagePath can continue from it.
            SetCurrentUserRegistryKeyValue(@"Software\EvverexScreenSaver", "CurrentBackgroundImage", imagePath);
        }

        /// <summary>
        /// Returns null when the folder is missing or empty; otherwise a full path taken from the
        /// same folder listing.
        /// </summary>
        public static string GetNextBackgroundImagePath(bool randomImage)
        {
            if (!Directory.Exists(ImageFolderPath_DesktopBackground)) return null;
            // Compared by exact string match against the listing, so a path stored with different
            // casing or form is not found and the pick restarts at index 0.
            string currentImagePath = GetCurrentUserRegistryKeyValue(@"Software\EvverexScreenSaver\", "CurrentBackgroundImage");

            List<string> imagePaths = Directory.GetFiles(ImageFolderPath_DesktopBackground).ToList();

            if (imagePaths.Count > 0)
            {
                int imageIndex = 0;
                if (randomImage)
                {
                    // A new Random per call and no exclusion of the current image, so the same
                    // file can come up twice in a row.
                    imageIndex = new Random().Next(imagePaths.Count);

                }
                else
                {
                    // Order follows Directory.GetFiles. Example with files a, b, c: current b
                    // gives c; current c, or a path not in the list, keeps index 0 and gives a.
                    if (!string.IsNullOrEmpty(currentImagePath) && imagePaths.Contains(currentImagePath) && imagePaths.IndexOf(currentImagePath) < imagePaths.Count - 1)
                    {
                        imageIndex = imagePaths.IndexOf(currentImagePath) + 1;
                    }
                }

                return imagePaths[imageIndex];
            }
            else
            {
                return null;
            }
        }
    }
}
