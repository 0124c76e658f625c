/*
 * Newtonsoft binds Zoom's recording JSON onto these property names as written. SessionRecording
 * carries the meeting and its host, and each SessionRecordingFile describes one file of it.
 */
using System;
using System.Collections.Generic;

namespace Talmevel.ZoomLib.Models.Api
{
    /// <summary>
    /// Lower-case names match the JSON fields of Zoom's meeting recordings.
    /// </summary>
    public class SessionRecording
    {
        public long id { get; set; }
        public string account_id { get; set; }
        public string host_id { get; set; }
        public string host_email { get; set; }
        public string topic { get; set; }
        public DateTime start_time { get; set; }
        /// <summary>
        /// In minutes.
        /// </summary>
        public int duration { get; set; }
        public List<SessionRecordingFile> recording_files { get; set; }
    }

    public class SessionRecordingFile
    {
        /// <summary>
        /// The file start and end stay raw strings, unlike start_time, so turning them into times
        /// is left to whoever reads them.
        /// </summary>
        public string recording_start { get; set; }
        public string recording_end { get; set; }
        public string file_type { get; set; }
        public long file_size { get; set; }
        public string download_url { get; set; }
        public string recording_type { get; set; }
    }
}
