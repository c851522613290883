// Part of the stand-in for the site's SOAP service, which can't be had here: the service's calls,
// answered from the data folder; see Program.cs.
using System.ServiceModel;
using System.Text.Json;
using System.Xml.Serialization;
using Digital_Signage.DigitalSignageWebService;

namespace DigitalSignageServer
{
    [ServiceContract(Namespace = "http://tempuri.org/")]
    public class DigitalSignageService
    {
        private readonly Locations locations;
        private readonly IHttpContextAccessor httpContextAccessor;

        public DigitalSignageService(Locations locations, IHttpContextAccessor httpContextAccessor)
        {
            this.locations = locations;
            this.httpContextAccessor = httpContextAccessor;
        }

        private string BaseUrl
        {
            get
            {
                var request = httpContextAccessor.HttpContext.Request;
                return request.Scheme + "://" + request.Host;
            }
        }

        private string Location(string authToken)
        {
            return locations.LocationOfToken(authToken) ?? throw new FaultException("Invalid or expired auth token");
        }

        private string DownloadUrl(string authToken, string location, string path)
        {
            var relative = Path.GetRelativePath(location, path).Replace('\\', '/');
            return BaseUrl + "/download/" + authToken + "/" + string.Join("/", relative.Split('/').Select(Uri.EscapeDataString));
        }

        [OperationContract(Action = "http://tempuri.org/GetLoginFromAuthCode")]
        public LoginFromAuthCode GetLoginFromAuthCode(string authCode)
        {
            var location = locations.LocationOfAuthCode(authCode);
            if (location == null)
                return new LoginFromAuthCode { ErrorMessage = "Invalid auth code" };
            var login = locations.IssueLogin(location);
            return new LoginFromAuthCode { Username = login.Username, Password = login.Password };
        }

        [OperationContract(Action = "http://tempuri.org/GetAuthTokenWithUniqueDeviceId")]
        public AuthToken GetAuthTokenWithUniqueDeviceId(string username, string password, string uniqueDeviceId, string apiVersion)
        {
            var location = locations.LocationOfLogin(username, password);
            if (location == null)
                return new AuthToken { errorCode = "1", errorMessage = "Invalid username and password combination" };
            var token = locations.IssueToken(location);
            return new AuthToken { token = token.Token, expiryDate = token.Expiry };
        }

        [OperationContract(Action = "http://tempuri.org/GetNext24HoursSlidesWithFullFileList")]
        public TimeslotWithFullFileList[] GetNext24HoursSlidesWithFullFileList(string authToken)
        {
            var location = Location(authToken);
            var slides = new List<DigitalSignageSlideWithFullFileList>();
            foreach (var (slideId, title, folder) in Locations.Slides(location))
            {
                var files = Locations.FilesOf(folder);
                locations.RememberServedFiles(folder);
                slides.Add(new DigitalSignageSlideWithFullFileList
                {
                    SlideId = slideId,
                    Title = title,
                    // A removed file changes its folder's time, so a removal counts as a change too.
                    GeneratedSecondsAgo = Directory.GetFileSystemEntries(folder, "*", SearchOption.AllDirectories).Append(folder).Min(Locations.SecondsAgo),
                    ZipFileSizeInKb = Locations.Zip(folder, files).Length / 1024,
                    DownloadUrl = DownloadUrl(authToken, location, folder) + ".zip",
                    SlideFiles = files.Select(f => new SlideFile
                    {
                        FilePath = f,
                        UpdatedSecondsAgo = Locations.SecondsAgo(Path.Combine(folder, f)),
                        SizeInKb = (int)(new FileInfo(Path.Combine(folder, f)).Length / 1024),
                        DownloadUrl = DownloadUrl(authToken, location, Path.Combine(folder, f))
                    }).ToArray()
                });
            }
            return new[] { new TimeslotWithFullFileList { StartTime = DateTime.Now, EndTime = DateTime.Now.AddHours(24), Slides = slides.ToArray() } };
        }

        [OperationContract(Action = "http://tempuri.org/GetSlidesChangesSecondsAgo")]
        public SlideChanges GetSlidesChangesSecondsAgo(string authToken, int slideId, int secondsAgo)
        {
            var folder = locations.SlideFolder(Location(authToken), slideId) ?? throw new FaultException("Unknown slide");
            return new SlideChanges
            {
                UpdatesDownloadUrl = Locations.FilesChangedWithin(folder, secondsAgo).Count == 0 ? null
                    : BaseUrl + "/changes/" + authToken + "/" + slideId + "/" + secondsAgo,
                FilesToDelete = locations.FilesGone(folder)
            };
        }

        [OperationContract(Action = "http://tempuri.org/GetInformationBar")]
        public InformationBarItems GetInformationBar(string authToken)
        {
            var location = Location(authToken);
            var file = Path.Combine(location, "informationBar.xml");
            InformationBarItems bar;
            using (var reader = File.OpenRead(file))
                bar = (InformationBarItems)new XmlSerializer(typeof(InformationBarItems), "http://tempuri.org/").Deserialize(reader);
            bar.LastUpdated = File.GetLastWriteTime(file);
            bar.ImagesDownloadUrl = DownloadUrl(authToken, location, Path.Combine(location, "informationBar")) + ".zip";
            return bar;
        }

        [OperationContract(Action = "http://tempuri.org/GetImagesForALocation")]
        public ImageForLocation[] GetImagesForALocation(string authToken)
        {
            var location = Location(authToken);
            var folder = Path.Combine(location, "images");
            return Locations.FilesOf(folder).Select(f => new ImageForLocation
            {
                FileName = f,
                Url = DownloadUrl(authToken, location, Path.Combine(folder, f)),
                UpdatedSecondsAgo = Locations.SecondsAgo(Path.Combine(folder, f))
            }).ToArray();
        }

        [OperationContract(Action = "http://tempuri.org/SendDeviceDataAndGetCommands")]
        public CommandToRun[] SendDeviceDataAndGetCommands(string authToken, string uniqueDeviceId, string operatingSystem, string deviceData, string availableCommands)
        {
            var location = Location(authToken);
            if (string.IsNullOrEmpty(uniqueDeviceId) || uniqueDeviceId.IndexOfAny(Path.GetInvalidFileNameChars()) > -1)
                throw new FaultException("Invalid device id");
            var deviceFolder = Directory.CreateDirectory(Path.Combine(location, "devices", uniqueDeviceId)).FullName;
            File.WriteAllText(Path.Combine(deviceFolder, "deviceData.json"), deviceData ?? "");
            File.WriteAllText(Path.Combine(deviceFolder, "availableCommands.json"), availableCommands ?? "");
            File.WriteAllText(Path.Combine(deviceFolder, "operatingSystem.txt"), operatingSystem ?? "");

            var commands = new List<CommandToRun>();
            var commandsFolder = Path.Combine(location, "commands");
            if (Directory.Exists(commandsFolder))
            {
                foreach (var file in Directory.GetFiles(commandsFolder, "*.json").OrderBy(f => f))
                {
                    commands.Add(new CommandToRun { command = Path.GetFileNameWithoutExtension(file), options = File.ReadAllText(file) });
                    File.Delete(file);
                }
            }
            return commands.ToArray();
        }
    }
}
