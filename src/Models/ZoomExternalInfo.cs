namespace Talmevel.ZoomLib.Models
{
    /// <summary>
    /// Ids of session resource and external provider resource
    /// </summary>
    public class ZoomExternalInfo
    {
        /// <summary>
        /// Links a platform session to the Zoom meeting and account it came from.
        /// </summary>
        public string ZoomSessionId { get; set; }
        public string AccountId { get; set; }
        public int ExternalZoomProviderId { get; set; }
    }
}
