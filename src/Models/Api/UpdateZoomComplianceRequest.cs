/*
 * Newtonsoft.Json shapes for a compliance payload: ComplianceRequest carries client, user and
 * account ids, a nested DeauthorizationInfo and a completion flag, with each JsonProperty
 * attribute binding a C# property to its snake_case JSON field.
 */
using System;
using Newtonsoft.Json;

namespace Talmevel.ZoomLib.Models.Api
{
    public class ComplianceRequest
    {
        [JsonProperty(PropertyName = "client_id")]
        public string ClientId { get; set; }

        [JsonProperty(PropertyName = "user_id")]
        public string UserId { get; set; }

        [JsonProperty(PropertyName = "account_id")]
        public string AccountId { get; set; }

        [JsonProperty(PropertyName = "deauthorization_event_received")]
        public DeauthorizationInfo DeauthorizationEventReceived { get; set; }

        /// <summary>
        /// Bound to compliance_completed; it stays false when the field is missing on
        /// deserialization.
        /// </summary>
        [JsonProperty(PropertyName = "compliance_completed")]
        public bool ComplianceCompleted { get; set; }
    }

    public class DeauthorizationInfo
    {
        [JsonProperty(PropertyName = "account_id")]
        public string AccountId { get; set; }

        /// <summary>
        /// The C# name differs from its JSON field user_data_retention, and the binding follows the
        /// attribute, not the property name.
        /// </summary>
        [JsonProperty(PropertyName = "user_data_retention")]
        public bool UserDataRetentionAllowed { get; set; }

        [JsonProperty(PropertyName = "user_id")]
        public string UserId { get; set; }

        [JsonProperty(PropertyName = "signature")]
        public string Signature { get; set; }

        /// <summary>
        /// Newtonsoft parses the deauthorization_time text into this DateTime.
        /// </summary>
        [JsonProperty(PropertyName = "deauthorization_time")]
        public DateTime DeauthorizationTime { get; set; }

        [JsonProperty(PropertyName = "client_id")]
        public string ClientId { get; set; }
    }
}
