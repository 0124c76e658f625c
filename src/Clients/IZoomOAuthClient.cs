using System.Threading.Tasks;

namespace Talmevel.ZoomLib.Clients
{
    public interface IZoomOAuthClient
    {
        /// <summary>
        /// The token to send on API calls, refreshed first when it has expired.
        /// </summary>
        Task<string> GetAccessTokenAsync();
    }
}
