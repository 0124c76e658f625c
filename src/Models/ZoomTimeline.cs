/*
 * Shapes for a timeline document, where each element pairs a ts string with the users present at
 * that point, and property names match the JSON fields.
 */
namespace Talmevel.ZoomLib.Models
{
    public class ZoomTimeline
    {
        public ZoomTimelineElement[] timeline { get; set; }
    }

    public class ZoomTimelineElement
    {
        public ZoomTimelineUser[] users { get; set; }
        /// <summary>
        /// ts stays raw text, so callers must parse it.
        /// </summary>
        public string ts { get; set; }
    }

    public class ZoomTimelineUser
    {
        public string avatar_url { get; set; }
        public int client_type { get; set; }
        public string email_address { get; set; }
        public bool multiple_people { get; set; }
        /// <summary>
        /// user_id is a long, so values beyond int range still fit.
        /// </summary>
        public long user_id { get; set; }
        public string username { get; set; }
        public string zoom_userid { get; set; }
    }
}
