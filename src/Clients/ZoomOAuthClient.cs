/*
 * Holds a single OAuthTokenInfo and hands out its access token. Once the UTC clock reaches
 * Expiration, it first posts a refresh_token grant to oauth/token with HTTP Basic client
 * credentials. On success it replaces the whole token info with the access token, refresh token
 * and lifetime from the reply. After that, the refresh token given to the constructor is no longer
 * used, because later refreshes send the one Zoom returned. Failures are only logged, so callers
 * still get a token string, which may be stale.
 */
using System;
using System.Collections.Generic;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Talmevel.LoggerLib;
using Talmevel.ZoomLib.Models;

namespace Talmevel.ZoomLib.Clients
{
    /// <summary>
    /// Hands out the OAuth token and, once it has expired, first gets a new pair from Zoom with
    /// the refresh token.
    /// </summary>
    public class ZoomOAuthClient : IZoomOAuthClient
    {
        /// <summary>
        /// The named HttpClient used; its BaseAddress, when the caller sets one, replaces Zoom's.
        /// </summary>
        public const string HttpClientName = "ZoomOAuth";
        private static readonly Uri DefaultBaseAddress = new Uri("https://zoom.us/");

        private readonly IHttpClientFactory httpClientFactory;
        private readonly string clientId;
        private readonly string clientSecret;
        /// <summary>
        /// Not readonly because a successful refresh replaces this object as a whole, never field
        /// by field.
        /// </summary>
        private OAuthTokenInfo tokenInfo;

        public ZoomOAuthClient(IHttpClientFactory httpClientFactory, string clientId, string clientSecret, OAuthTokenInfo tokenInfo)
        {
            this.httpClientFactory = httpClientFactory;
            this.clientId = clientId;
            this.clientSecret = clientSecret;
            this.tokenInfo = tokenInfo;
        }

        public async Task<string> GetAccessTokenAsync()
        {
            // Expiration is in UTC.
            if (DateTime.UtcNow >= tokenInfo.Expiration)
            {
                // A failed refresh leaves tokenInfo as it was, so the expired token is returned
                // and the next call tries again.
                await RefreshTokenAsync();
            }

            return tokenInfo.OAuthToken;
        }

        /// <summary>
        /// On failure the token is left as it was and the failure is logged.
        /// </summary>
        private async Task RefreshTokenAsync()
        {
            try
            {
                var client = httpClientFactory.CreateClient(HttpClientName);
                client.BaseAddress ??= DefaultBaseAddress;
                // No leading slash, so the path is resolved under the base address rather than
                // replacing its path.
                var request = new HttpRequestMessage(HttpMethod.Post, "oauth/token")
                {
                    Content = new FormUrlEncodedContent(new Dictionary<string, string>
                    {
                        ["grant_type"] = "refresh_token",
                        ["refresh_token"] = tokenInfo.OAuthRefreshToken
                    })
                };
                // Standard Basic scheme: Base64 of the UTF-8 bytes of "clientId:clientSecret".
                request.Headers.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(clientId + ":" + clientSecret)));
                using (var response = await client.SendAsync(request))
                {
                    var body = await response.Content.ReadAsStringAsync();
                    if (!response.IsSuccessStatusCode)
                    {
                        Logger.LogSafe(EventDefinition.ZoomLib_ZoomOAuthClient_RefreshTokenFailed, (int)response.StatusCode, body);
                        return;
                    }

                    // If expires_in is absent, the int cast throws while the initializer is still
                    // running. tokenInfo is therefore never assigned, and the catch below logs the
                    // failure.
                    var token = JObject.Parse(body);
                    tokenInfo = new OAuthTokenInfo
                    {
                        OAuthToken = (string)token["access_token"],
                        OAuthRefreshToken = (string)token["refresh_token"],
                        Expiration = DateTime.UtcNow.AddSeconds((int)token["expires_in"])
                    };
                }
            }
            catch (Exception e)
            {
                Logger.LogSafe(EventDefinition.ZoomLib_ZoomOAuthClient_RefreshTokenFailed, e);
            }
        }
    }
}
