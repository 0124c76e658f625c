/*
 * Wraps GET requests to Zoom's REST API v2. Each public method builds a relative path with the id
 * escaped and passes it to GetAsync. GetAsync asks the OAuth client for a token on every request,
 * sends it as a Bearer header, and deserializes the JSON body with Newtonsoft. A non-success
 * status or any exception is logged and returned as (false, default) instead of being thrown, so
 * callers must check Item1 before using Item2. GetUsersInfoAsync builds on GetUserInfoAsync,
 * awaiting one user at a time.
 */
using System;
using System.Collections.Generic;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Talmevel.LoggerLib;
using Talmevel.ZoomLib.Models.Api;

namespace Talmevel.ZoomLib.Clients
{
    /// <summary>
    /// Calls Zoom's REST API v2 with the OAuth client's token.
    /// </summary>
    public class ZoomApiClient
    {
        /// <summary>
        /// The named HttpClient used; its BaseAddress, when the caller sets one, replaces Zoom's.
        /// </summary>
        public const string HttpClientName = "ZoomApi";
        /// <summary>
        /// The trailing slash matters because the paths are relative and resolved against this
        /// address. Without it, "meetings/…" would replace the "v2" segment instead of following
        /// it.
        /// </summary>
        private static readonly Uri DefaultBaseAddress = new Uri("https://api.zoom.us/v2/");

        private readonly IHttpClientFactory httpClientFactory;
        private readonly IZoomOAuthClient oAuthClient;

        public ZoomApiClient(IHttpClientFactory httpClientFactory, IZoomOAuthClient oAuthClient)
        {
            this.httpClientFactory = httpClientFactory;
            this.oAuthClient = oAuthClient;
        }

        public Task<(bool, SessionRecording)> GetRecordingInformationAsync(string recordingId)
        {
            // Escaping keeps an id that holds '/' or other reserved characters inside a single
            // path segment.
            return GetAsync<SessionRecording>($"meetings/{Uri.EscapeDataString(recordingId)}/recordings");
        }

        public Task<(bool, ParticipantInfo)> GetParticipantsForMeetingAsync(string meetingId)
        {
            return GetAsync<ParticipantInfo>($"past_meetings/{Uri.EscapeDataString(meetingId)}/participants");
        }

        /// <summary>
        /// "me" is the user the token belongs to.
        /// </summary>
        public Task<(bool, UserInfo)> GetUserInfoAsync(string userId)
        {
            return GetAsync<UserInfo>($"users/{Uri.EscapeDataString(userId)}");
        }

        public Task<(bool, UserSettings)> GetUserSettingsAsync(string userId)
        {
            return GetAsync<UserSettings>($"users/{Uri.EscapeDataString(userId)}/settings");
        }

        /// <summary>
        /// Keyed by the id asked for; users that fail are left out and repeated ids are asked once.
        /// </summary>
        public async Task<Dictionary<string, UserInfo>> GetUsersInfoAsync(List<string> userIds)
        {
            var users = new Dictionary<string, UserInfo>();
            foreach (var userId in userIds)
            {
                // Only ids whose request succeeded are stored, so this check skips ids already
                // fetched successfully.
                if (!users.ContainsKey(userId))
                {
                    var result = await GetUserInfoAsync(userId);
                    if (result.Item1)
                    {
                        users[userId] = result.Item2;
                    }
                }
            }

            return users;
        }

        private async Task<(bool, T)> GetAsync<T>(string path)
        {
            try
            {
                var client = httpClientFactory.CreateClient(HttpClientName);
                // The example leaves BaseAddress null when no URL is configured. In that case
                // Zoom's address is filled in here, before the client's first send.
                client.BaseAddress ??= DefaultBaseAddress;
                var request = new HttpRequestMessage(HttpMethod.Get, path);
                // The token is fetched per request, so the first call after expiry triggers the
                // refresh. If the refresh failed, the old token goes out and the rejection is
                // logged below as a failed request.
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", await oAuthClient.GetAccessTokenAsync());
                using (var response = await client.SendAsync(request))
                {
                    // The body is read before the status check so that an error body can be
                    // logged.
                    var body = await response.Content.ReadAsStringAsync();
                    if (!response.IsSuccessStatusCode)
                    {
                        Logger.LogSafe(EventDefinition.ZoomLib_ZoomApiClient_RequestFailed, path, (int)response.StatusCode, body);
                        return (false, default);
                    }

                    return (true, JsonConvert.DeserializeObject<T>(body));
                }
            }
            catch (Exception e)
            {
                Logger.LogSafe(EventDefinition.ZoomLib_ZoomApiClient_RequestFailed, path, e);
                return (false, default);
            }
        }
    }
}
