using System;

namespace Talmevel.ZoomLib.Models
{
    /// <summary>
    /// A Zoom recording file as the import sees it.
    /// </summary>
    public class RecordingFile
    {
        public string DownloadUrl { get; set; }
        public string FileName { get; set; }
        public ZoomFileType Type { get; set; }
        public long FileSize { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        /// <summary>
        /// Null when Zoom's recording_type is blank or not known.
        /// </summary>
        public ZoomRecordingType? RecordingType { get; set; }
    }
}
