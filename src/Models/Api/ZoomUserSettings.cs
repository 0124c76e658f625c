/*
 * Deserialization shapes for user settings, where UserSettings wraps one recording block whose
 * lowercase property names match the JSON fields directly, with no attributes.
 */
namespace Talmevel.ZoomLib.Models.Api
{
    public class UserRecordingSettings
    {
        public bool local_recording { get; set; }
        public bool cloud_recording { get; set; }
        public bool record_speaker_view { get; set; }
        public bool record_gallery_view { get; set; }
        public bool record_audio_file { get; set; }
        public bool save_chat_text { get; set; }
        public bool show_timestamp { get; set; }
        public bool recording_audio_transcript { get; set; }
        /// <summary>
        /// auto_recording is a string, unlike the boolean switches around it.
        /// </summary>
        public string auto_recording { get; set; }
        public bool host_pause_stop_recording { get; set; }
        public bool auto_delete_cmr { get; set; }
        /// <summary>
        /// auto_delete_cmr_days is a day count that goes with the auto_delete_cmr switch.
        /// </summary>
        public int auto_delete_cmr_days { get; set; }
    }

    public class UserSettings
    {
        public UserRecordingSettings recording { get; set; }
    }
}
