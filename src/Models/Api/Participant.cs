/*
 * Holds a participant's id and name, both as plain strings.
 */
namespace Talmevel.ZoomLib.Models.Api
{
    public class Participant
    {
        public string id { get; set; }
        public string name { get; set; }
    }
}
