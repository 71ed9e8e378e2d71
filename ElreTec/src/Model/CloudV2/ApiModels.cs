/*
 * Data classes that Newtonsoft.Json maps to and from JSON. Each JsonProperty string names the JSON
 * field its property reads and writes, so a C# property can be renamed but the string must keep
 * the API's spelling. Paginated<T> wraps a page of any of these types. MeDto nests the profile and
 * the membership list, and its JsonIgnore members are computed on read and never written out.
 * MqttCredentialResult has no attributes, so any JSON made from it uses its C# property names.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace ElreTec.Model.CloudV2 {
    public class Paginated<T> {
        /// <summary>
        /// Count is read as sent and is not checked against Results.Count. Next and Previous are
        /// links kept as strings, and are null when the JSON has null or leaves them out.
        /// </summary>
        [JsonProperty("count")] public int Count { get; set; }
        [JsonProperty("next")] public string Next { get; set; }
        [JsonProperty("previous")] public string Previous { get; set; }
        [JsonProperty("results")] public List<T> Results { get; set; }
    }

    public class TokenResponse {
        [JsonProperty("access")] public string Access { get; set; }
        [JsonProperty("refresh")] public string Refresh { get; set; }
    }

    public class AuthErrorResponse {
        /// <summary>
        /// Both fields stay null when an error body lacks them.
        /// </summary>
        [JsonProperty("detail")] public string Detail { get; set; }
        [JsonProperty("code")] public string Code { get; set; }
    }

    public class MeDto {
        [JsonProperty("id")] public long Id { get; set; }
        [JsonProperty("email")] public string Email { get; set; }
        [JsonProperty("first_name")] public string FirstName { get; set; }
        [JsonProperty("last_name")] public string LastName { get; set; }
        [JsonProperty("profile")] public ProfileDto Profile { get; set; }
        [JsonProperty("memberships")] public List<MembershipDto> Memberships { get; set; }

        /// <summary>
        /// First + Last name joined, or e-mail if both are empty.
        /// </summary>
        [JsonIgnore]
        public string DisplayName {
            // A missing name counts as empty. FirstName null and LastName "Berg" gives " Berg",
            // trimmed to "Berg". Both null gives " ", trimmed to empty, so Email is returned, and
            // Email may itself be null.
            get {
                string n = ((FirstName ?? "") + " " + (LastName ?? "")).Trim();
                return string.IsNullOrEmpty(n) ? Email : n;
            }
        }
    }

    public class MembershipDto {
        [JsonProperty("id")] public long Id { get; set; }
        [JsonProperty("customer_id")] public long CustomerId { get; set; }
        [JsonProperty("customer_name")] public string CustomerName { get; set; }
        [JsonProperty("role")] public string Role { get; set; }

        /// <summary>
        /// Compares Role with "readonly" ignoring case, so "ReadOnly" also counts. A null or any
        /// other Role gives false.
        /// </summary>
        [JsonIgnore]
        public bool IsReadOnly => string.Equals(Role, "readonly", StringComparison.OrdinalIgnoreCase);
    }

    public class ProfileDto {
        [JsonProperty("api_key")] public string ApiKey { get; set; }
    }

    public class SiteDto {
        [JsonProperty("id")] public long Id { get; set; }
        /// <summary>
        /// LegacyId is nullable, so a site without one reads as null rather than 0. Customer is not
        /// nullable, and an absent field leaves it 0.
        /// </summary>
        [JsonProperty("legacy_id")] public long? LegacyId { get; set; }
        [JsonProperty("customer")] public long Customer { get; set; }
        [JsonProperty("name")] public string Name { get; set; }
        [JsonProperty("description")] public string Description { get; set; }
    }

    public class SoundMeterDto {
        [JsonProperty("id")] public long Id { get; set; }
        [JsonProperty("serial_no")] public long? SerialNo { get; set; }
        [JsonProperty("customer")] public long Customer { get; set; }
        [JsonProperty("name")] public string Name { get; set; }
        [JsonProperty("placement")] public string Placement { get; set; }
        [JsonProperty("note")] public string Note { get; set; }
    }

    public class LocationDto {
        [JsonProperty("id")] public long Id { get; set; }
        [JsonProperty("site")] public long Site { get; set; }
        /// <summary>
        /// SoundMeter is nullable, so a location with no meter reads as null. An absent is_deleted
        /// leaves IsDeleted false, so the location reads as not deleted.
        /// </summary>
        [JsonProperty("sound_meter")] public long? SoundMeter { get; set; }
        [JsonProperty("name")] public string Name { get; set; }
        [JsonProperty("timezone")] public string Timezone { get; set; }
        [JsonProperty("is_deleted")] public bool IsDeleted { get; set; }
    }

    public class MeasurementDatesDto {
        /// <summary>
        /// The dates stay as the raw JSON strings; nothing here parses them.
        /// </summary>
        [JsonProperty("dates")] public List<string> Dates { get; set; }
    }

    public class MeasurementDto {
        /// <summary>
        /// Datetime is not nullable, so a record without it keeps DateTime.MinValue. Every level
        /// and counter is nullable, so a value the API omits reads as null, not 0.
        /// </summary>
        [JsonProperty("datetime")] public DateTime Datetime { get; set; }
        [JsonProperty("location")] public long? Location { get; set; }
        [JsonProperty("LAFmax")] public double? LAFmax { get; set; }
        [JsonProperty("LAeq1sMax")] public double? LAeq1sMax { get; set; }
        [JsonProperty("LASmax")] public double? LASmax { get; set; }
        [JsonProperty("LCpeak")] public double? LCpeak { get; set; }
        [JsonProperty("LCFmax")] public double? LCFmax { get; set; }
        [JsonProperty("LCSmax")] public double? LCSmax { get; set; }
        [JsonProperty("LCeq1sMax")] public double? LCeq1sMax { get; set; }
        [JsonProperty("LAeq1min")] public double? LAeq1min { get; set; }
        [JsonProperty("LAeq10min")] public double? LAeq10min { get; set; }
        [JsonProperty("LAeq15min")] public double? LAeq15min { get; set; }
        [JsonProperty("LAeq60min")] public double? LAeq60min { get; set; }
        [JsonProperty("LCeq1min")] public double? LCeq1min { get; set; }
        [JsonProperty("LCeq10min")] public double? LCeq10min { get; set; }
        [JsonProperty("LCeq15min")] public double? LCeq15min { get; set; }
        [JsonProperty("LCeq60min")] public double? LCeq60min { get; set; }
        [JsonProperty("LCpeak105dBCount")] public int? LCpeak105dBCount { get; set; }
        [JsonProperty("LCpeak110dBCount")] public int? LCpeak110dBCount { get; set; }
        [JsonProperty("LCpeak115dBCount")] public int? LCpeak115dBCount { get; set; }
        [JsonProperty("LCpeak120dBCount")] public int? LCpeak120dBCount { get; set; }
        [JsonProperty("email_alarm_counter")] public int? EmailAlarmCounter { get; set; }
    }

    public class MqttCredentialResult {
        /// <summary>
        /// Nothing here ties Outcome to which of the other members are set. Port stays 0 when
        /// unset.
        /// </summary>
        public MqttCredentialOutcome Outcome { get; set; }

        public string Username { get; set; }
        public string Secret { get; set; }
        public string Url { get; set; }
        public int Port { get; set; }

        public string Reason { get; set; }
    }

    public class ClientVersionDto {
        /// <summary>
        /// Versions are kept as strings, and nothing here compares them.
        /// </summary>
        [JsonProperty("minimum_required")] public string MinimumRequired { get; set; }
        [JsonProperty("latest")] public string Latest { get; set; }
        [JsonProperty("deprecation_notice")] public string DeprecationNotice { get; set; }
    }
}
