/*
 * Stands in for both Zoom servers inside the test process. As its own IHttpClientFactory, it hands
 * out clients that send through this handler. The token path succeeds only for one client
 * credential and refresh token r1, answering with t2 and r2. Any other path needs Bearer t2 and
 * returns the test's answer for that absolute path, or 404. Refreshes counts successful refreshes.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Talmevel.ZoomLib.Tests
{
    /// <summary>
    /// Answers as Zoom's API and OAuth server do, from the answers a test gives by path.
    /// </summary>
    public class FakeZoom : HttpMessageHandler, IHttpClientFactory
    {
        public const string ClientCredentials = "Basic aWQ6c2VjcmV0"; // id:secret
        public readonly Dictionary<string, object> Answers = new Dictionary<string, object>();
        public int Refreshes;

        /// <summary>
        /// disposeHandler false keeps the shared handler alive when a client is disposed. No
        /// BaseAddress is set, so the library's defaults give the paths /v2/… and /oauth/token.
        /// </summary>
        public HttpClient CreateClient(string name) => new HttpClient(this, false);

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var path = request.RequestUri.AbsolutePath;
            if (path == "/oauth/token")
            {
                var form = await request.Content.ReadAsStringAsync();
                // The form is compared as one string, so any change to the refresh request's
                // fields or their order fails here.
                if (request.Headers.Authorization?.ToString() != ClientCredentials || form != "grant_type=refresh_token&refresh_token=r1")
                {
                    return new HttpResponseMessage(HttpStatusCode.Unauthorized);
                }
                Refreshes++;
                // Only r1 is accepted, so a second refresh, which would send r2, gets 401.
                return Json(new { access_token = "t2", refresh_token = "r2", expires_in = 3600 });
            }
            if (request.Headers.Authorization?.ToString() != "Bearer t2")
            {
                return new HttpResponseMessage(HttpStatusCode.Unauthorized);
            }
            return Answers.TryGetValue(path, out var answer) ? Json(answer) : new HttpResponseMessage(HttpStatusCode.NotFound);
        }

        private static HttpResponseMessage Json(object body) =>
            new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json") };
    }
}
