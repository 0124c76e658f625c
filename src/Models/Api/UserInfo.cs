namespace Talmevel.ZoomLib.Models.Api
{
    /// <summary>
    /// Lower-case names match the JSON fields of Zoom's users.
    /// </summary>
    public class UserInfo
    {
        public string id { get; set; }
        public string account_id { get; set; }
        public string email { get; set; }
        public string first_name { get; set; }
        public string last_name { get; set; }
    }
}
