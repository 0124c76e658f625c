namespace Talmevel.ZoomLib.Models
{
    /// <summary>
    /// What a recording file becomes in the import.
    /// </summary>
    public enum ZoomFileType
    {
        Unknown,
        PrimaryStream,
        SecondaryStream,
        Timeline,
        Transcript,
        ChatContents
    }
}
