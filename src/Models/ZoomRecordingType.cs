using System;

namespace Talmevel.ZoomLib.Models
{
    /// <summary>
    /// Zoom's recording_type values, one bit each so that the types of a recording can be combined.
    /// </summary>
    [Flags]
    public enum ZoomRecordingType
    {
        None = 0,
        ActiveSpeaker = 1,
        AudioOnly = 2,
        AudioTranscript = 4,
        SharedScreen = 8,
        Gallery = 16,
        GalleryWithSharedScreen = 32,
        ActiveSpeakerWithSharedScreen = 64
    }
}
