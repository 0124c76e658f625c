/*
 * Declares the manager's three lookups; both the session info and the host settings are keyed by a
 * recording id.
 */
using System.Threading.Tasks;
using Talmevel.ZoomLib.Models;
using Talmevel.ZoomLib.Models.Api;

namespace Talmevel.ZoomLib.Manager
{
    public interface IZoomSessionApiManager
    {
        Task<ZoomSessionInfo> GetRecordingInfoAsync(string recordingId);

        Task<string> GetAccountIdAsync();

        Task<UserSettings> GetHostUserSettingsAsync(string recordingId);
    }
}
