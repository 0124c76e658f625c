using System;

namespace Talmevel.ZoomLib.Models
{
    /// <summary>
    /// Note that this is not the same as the ChatMessage in the ChatFile as we are trying
    /// to get around the serialization and time issue with that class.
    /// By using a completely different entity, we can have more control
    /// </summary>
    public class ZoomChatMessage
    {
        /// <summary>
        /// TimeOffset is relative to the recording start; the parser sets only TimeOffset, UserName
        /// and Message.
        /// </summary>
        public DateTime CreationTime { get; set; }
        public TimeSpan TimeOffset { get; set; }
        public string UserName { get; set; }
        public string Message { get; set; }
    }
}
