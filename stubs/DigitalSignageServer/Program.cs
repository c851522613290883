// Stand-in for the site's SOAP service (ASMX, document/literal, namespace http://tempuri.org/),
// which can't be had here. It answers the calls the app makes, computed from a data folder with
// one sub-folder per auth code (a location):
//   <location>/slides/<slide id> <title>/   a slide's files
//   <location>/informationBar.xml, <location>/informationBar/   the information bar and its images
//   <location>/images/                     desktop background / lock screen images
//   <location>/commands/<command>.json     a command queued for the location, handed out once
//   <location>/devices/<device id>/        the device data and available commands last sent
//   index.htm                              the page DownloadIndex.ashx hands out
// Usage: dotnet run --project stubs/DigitalSignageServer -- <data folder> <port>
using SoapCore;
using DigitalSignageServer;

var dataFolder = Path.GetFullPath(args.Length > 0 ? args[0] : "sample-data");
var port = args.Length > 1 ? args[1] : "5080";

var builder = WebApplication.CreateBuilder();
builder.WebHost.UseUrls("http://127.0.0.1:" + port);
builder.Logging.SetMinimumLevel(LogLevel.Warning);
builder.Services.AddSoapCore();
builder.Services.AddHttpContextAccessor();
builder.Services.AddSingleton(new Locations(dataFolder));
builder.Services.AddSingleton<DigitalSignageService>();

var app = builder.Build();
((IApplicationBuilder)app).UseSoapEndpoint<DigitalSignageService>("/modules/digitalsignage/webservice/digitalsignage.asmx",
    new SoapEncoderOptions(), SoapSerializer.XmlSerializer, caseInsensitivePath: true);

var locations = app.Services.GetRequiredService<Locations>();

app.MapGet("/modules/digitalsignage/downloadindex.ashx", () => Results.File(Path.Combine(dataFolder, "index.htm"), "text/html"));

// A file of the location, or a folder of it zipped when the address names "<folder>.zip".
app.MapGet("/download/{token}/{**path}", (string token, string path) =>
{
    var location = locations.LocationOfToken(token);
    if (location == null)
        return Results.StatusCode(403);
    var fullPath = Path.GetFullPath(Path.Combine(location, path));
    if (!fullPath.StartsWith(location + Path.DirectorySeparatorChar))
        return Results.NotFound();
    if (File.Exists(fullPath))
        return Results.File(fullPath, "application/octet-stream");
    var folder = fullPath.EndsWith(".zip") ? fullPath[..^4] : null;
    if (folder == null || !Directory.Exists(folder))
        return Results.NotFound();
    locations.RememberServedFiles(folder);
    return Results.File(Locations.Zip(folder, Locations.FilesOf(folder)), "application/zip");
});

// The files of a slide changed within the given seconds, zipped.
app.MapGet("/changes/{token}/{slideId:int}/{secondsAgo:int}", (string token, int slideId, int secondsAgo) =>
{
    var location = locations.LocationOfToken(token);
    var folder = location == null ? null : locations.SlideFolder(location, slideId);
    if (folder == null)
        return Results.NotFound();
    locations.RememberServedFiles(folder);
    return Results.File(Locations.Zip(folder, Locations.FilesChangedWithin(folder, secondsAgo)), "application/zip");
});

app.Run();
