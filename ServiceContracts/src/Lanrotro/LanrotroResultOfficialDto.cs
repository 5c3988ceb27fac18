/*
 * An official assigned to a segment. It has a single optional official type, unlike the catalog
 * entry, which holds a list.
 */
using ServiceContracts.Lanrotro.Enums;

namespace ServiceContracts.Lanrotro
{
    public class LanrotroResultOfficialDto
    {
        [Newtonsoft.Json.JsonProperty("firstName")]
        public string FirstName { get; set; }

        [Newtonsoft.Json.JsonProperty("internalId")]
        public int InternalId { get; set; }

        [Newtonsoft.Json.JsonProperty("lastName")]
        public string LastName { get; set; }

        /// <summary>
        /// Written by name through StringEnumConverter. A missing type still produces
        /// "officialType": null, while a missing personId drops its key.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("officialType", NullValueHandling = Newtonsoft.Json.NullValueHandling.Include)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public OfficialTypeEnum? OfficialType { get; set; }

        [Newtonsoft.Json.JsonProperty("personId", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? PersonId { get; set; }

        [Newtonsoft.Json.JsonProperty("role")]
        public string Role { get; set; }
    }
}
