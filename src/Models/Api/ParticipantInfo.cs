using System.Collections.Generic;

namespace Talmevel.ZoomLib.Models.Api
{
    /// <summary>
    /// Lower-case names match the JSON fields of Zoom's past meeting participants.
    /// </summary>
    public class ParticipantInfo
    {
        public List<Participant> participants { get; set; }
    }
}
