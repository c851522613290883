// Part of the stand-in for the site's SOAP service, which can't be had here: its data folder,
// logins and tokens; see Program.cs.
using System.Collections.Concurrent;
using System.IO.Compression;

namespace DigitalSignageServer
{
    /// <summary>
    /// The data folder: locations by auth code, the logins and tokens handed out, and the files
    /// served for each slide.
    /// </summary>
    public class Locations
    {
        private readonly string dataFolder;
        private readonly ConcurrentDictionary<string, (string Password, string Location)> logins = new();
        private readonly ConcurrentDictionary<string, (string Location, DateTime Expiry)> tokens = new();
        private readonly ConcurrentDictionary<string, HashSet<string>> servedFiles = new();

        public Locations(string dataFolder)
        {
            this.dataFolder = dataFolder;
        }

        public string LocationOfAuthCode(string authCode)
        {
            if (string.IsNullOrEmpty(authCode) || authCode.IndexOfAny(Path.GetInvalidFileNameChars()) > -1 || authCode.StartsWith("."))
                return null;
            var folder = Path.Combine(dataFolder, authCode);
            return Directory.Exists(folder) ? folder : null;
        }

        public (string Username, string Password) IssueLogin(string location)
        {
            var username = Path.GetFileName(location) + "_" + Guid.NewGuid().ToString("N")[..8];
            var password = Guid.NewGuid().ToString("N");
            logins[username] = (password, location);
            return (username, password);
        }

        public string LocationOfLogin(string username, string password)
        {
            return username != null && logins.TryGetValue(username, out var login) && login.Password == password ? login.Location : null;
        }

        public (string Token, DateTime Expiry) IssueToken(string location)
        {
            var token = Guid.NewGuid().ToString("N");
            var expiry = DateTime.Now.AddHours(1);
            tokens[token] = (location, expiry);
            return (token, expiry);
        }

        public string LocationOfToken(string token)
        {
            return token != null && tokens.TryGetValue(token, out var t) && t.Expiry > DateTime.Now ? t.Location : null;
        }

        /// <summary>
        /// Slide folders are named "&lt;slide id&gt; &lt;title&gt;".
        /// </summary>
        public static IEnumerable<(int SlideId, string Title, string Folder)> Slides(string location)
        {
            var slidesFolder = Path.Combine(location, "slides");
            if (!Directory.Exists(slidesFolder))
                yield break;
            foreach (var folder in Directory.GetDirectories(slidesFolder).OrderBy(f => f))
            {
                var name = Path.GetFileName(folder);
                var parts = name.Split(' ', 2);
                if (int.TryParse(parts[0], out var slideId))
                    yield return (slideId, parts.Length > 1 ? parts[1] : name, folder);
            }
        }

        public string SlideFolder(string location, int slideId)
        {
            return Slides(location).Where(s => s.SlideId == slideId).Select(s => s.Folder).FirstOrDefault();
        }

        public static List<string> FilesOf(string folder)
        {
            return Directory.GetFiles(folder, "*", SearchOption.AllDirectories)
                .Select(f => Path.GetRelativePath(folder, f).Replace('\\', '/')).OrderBy(f => f).ToList();
        }

        public static int SecondsAgo(string file)
        {
            return Math.Max(0, (int)(DateTime.Now - File.GetLastWriteTime(file)).TotalSeconds);
        }

        public static List<string> FilesChangedWithin(string folder, int seconds)
        {
            return FilesOf(folder).Where(f => SecondsAgo(Path.Combine(folder, f)) <= seconds).ToList();
        }

        public static byte[] Zip(string folder, IEnumerable<string> files)
        {
            using var stream = new MemoryStream();
            using (var zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
            {
                foreach (var file in files)
                    zip.CreateEntryFromFile(Path.Combine(folder, file), file);
            }
            return stream.ToArray();
        }

        public void RememberServedFiles(string folder)
        {
            var served = servedFiles.GetOrAdd(folder, _ => new HashSet<string>());
            lock (served)
                served.UnionWith(FilesOf(folder));
        }

        /// <summary>
        /// Files served before for this folder that are gone now.
        /// </summary>
        public string[] FilesGone(string folder)
        {
            if (!servedFiles.TryGetValue(folder, out var served))
                return Array.Empty<string>();
            lock (served)
                return served.Where(f => !File.Exists(Path.Combine(folder, f))).ToArray();
        }
    }
}
