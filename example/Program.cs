// Plays the caller's part: sets up the library as a back end does and prints what it gives for the
// recording id on the command line. Settings come from the environment: ZOOM_API_URL and
// ZOOM_OAUTH_URL (Zoom's own addresses when unset), ZOOM_CLIENT_ID, ZOOM_CLIENT_SECRET,
// ZOOM_REFRESH_TOKEN, and ZOOM_TIME_ZONE (UTC when unset).
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using Talmevel.ZoomLib.Clients;
using Talmevel.ZoomLib.Manager;
using Talmevel.ZoomLib.Models;
using Talmevel.ZoomLib.Providers;
using Talmevel.ZoomLib.Utils;

string Setting(string name) => Environment.GetEnvironmentVariable(name);
var recordingId = args[0];

var services = new ServiceCollection();
services.AddHttpClient(ZoomApiClient.HttpClientName, client => client.BaseAddress = Setting("ZOOM_API_URL") is string url ? new Uri(url) : null);
services.AddHttpClient(ZoomOAuthClient.HttpClientName, client => client.BaseAddress = Setting("ZOOM_OAUTH_URL") is string url ? new Uri(url) : null);
var httpClientFactory = services.BuildServiceProvider().GetRequiredService<IHttpClientFactory>();

// No valid access token yet, so the first call refreshes it.
var oAuthClient = new ZoomOAuthClient(httpClientFactory, Setting("ZOOM_CLIENT_ID"), Setting("ZOOM_CLIENT_SECRET"),
    new OAuthTokenInfo { OAuthRefreshToken = Setting("ZOOM_REFRESH_TOKEN") });
var timeZone = Setting("ZOOM_TIME_ZONE") is string zone ? TimeZoneInfo.FindSystemTimeZoneById(zone) : TimeZoneInfo.Utc;
IZoomSessionApiManager manager = new ZoomSessionApiManager(httpClientFactory, oAuthClient, new ZoomResourceProvider(timeZone));

var accountId = await manager.GetAccountIdAsync();
Console.WriteLine(accountId == "" ? "No account id: the token's user could not be read." : $"Account id: {accountId}");

var info = await manager.GetRecordingInfoAsync(recordingId);
if (info == null)
{
    Console.WriteLine($"No session found for recording {recordingId}.");
}
else
{
    Console.WriteLine($"Title: {info.Title}\nDescription:\n{info.Description}\nHost e-mail: {info.HostEmail}");
    foreach (var file in info.RecordingFiles.Concat(info.ChatFiles ?? new List<RecordingFile>()).Concat(info.TranscriptionFiles).Concat(info.TimelineFiles))
    {
        Console.WriteLine(file == null ? "File: none recorded for a chosen stream" : $"File: {file.Type} {file.FileName} {file.RecordingType}");
    }
    foreach (var (name, email) in info.UserNameToEmailDictionary)
    {
        Console.WriteLine($"Participant: {name} <{email}>");
    }
    Console.WriteLine($"E-mails: {string.Join(", ", ZoomEmailMapper.GetAllUserEmailsFromRecordingInfo(info))}");
}

var settings = await manager.GetHostUserSettingsAsync(recordingId);
Console.WriteLine(settings == null ? "No host recording settings." : $"Host recording settings: {JsonConvert.SerializeObject(settings.recording)}");
