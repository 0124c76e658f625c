namespace Talmevel.ZoomLib.Models
{
    public class ZoomSessionUploadInfo
    {
        // Data required to call the Zoom API to get all of the info about session.
        public string AccountId { get; set; }
        /// <summary>
        /// Together with AccountId these identify the recording to fetch from the Zoom API.
        /// </summary>
        public string RecordingId { get; set; }
        public string MeetingId { get; set; }

    }
}
