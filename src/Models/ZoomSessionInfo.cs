using System;
using System.Collections.Generic;

namespace Talmevel.ZoomLib.Models
{
    /// <summary>
    /// UserNameToEmailDictionary may be null and may hold empty e-mails for users without one;
    /// HostEmail is compared to its values case-sensitively.
    /// </summary>
    public class ZoomSessionInfo
    {
        // Title based on meeting setting or content title setting
        public string Title { get; set; }

        // Description based on meeting settings or content description setting
        public string Description { get; set; }

        // Host Email should be in lower case.  Used as our unique identifier for users
        public string HostEmail { get; set; }
        
        // Host name may be manually typed in by user
        public string HostName { get; set; }

        // Local time when session started
        public DateTime SessionStartTime { get; set; }

        public List<RecordingFile> RecordingFiles { get; set; }

        public List<RecordingFile> ChatFiles { get; set; }

        public List<RecordingFile> TranscriptionFiles { get; set; }

        public List<RecordingFile> TimelineFiles { get; set; }

        /// <summary>
        /// Keyed by display name, so two participants with the same name share one entry.
        /// </summary>
        public Dictionary<string, string> UserNameToEmailDictionary { get; set; }
    }
}
