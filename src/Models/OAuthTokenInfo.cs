using System;

namespace Talmevel.ZoomLib.Models
{
    /// <summary>
    /// Created from an oauth provider
    /// </summary>
    public class OAuthTokenInfo
    {
        /// <summary>
        /// OAuthToken is sent on API calls; OAuthRefreshToken is used to get a new one after
        /// Expiration.
        /// </summary>
        public string OAuthToken { get; set; }
        public string OAuthRefreshToken { get; set; }
        public DateTime Expiration { get; set; }
    }
}
