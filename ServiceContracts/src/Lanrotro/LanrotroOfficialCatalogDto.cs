/*
 * Catalog entry for an official in a results category: names, an internal id, a role, and a list
 * of official types.
 */
using ServiceContracts.Lanrotro.Enums;
using System.Collections.Generic;

namespace ServiceContracts.Lanrotro
{
    public class LanrotroOfficialCatalogDto
    {
        [Newtonsoft.Json.JsonProperty("firstName")]
        public string FirstName { get; set; }

        [Newtonsoft.Json.JsonProperty("internalId")]
        public int InternalId { get; set; }

        [Newtonsoft.Json.JsonProperty("lastName")]
        public string LastName { get; set; }

        /// <summary>
        /// Ignore drops the personId key entirely when it is null, instead of writing "personId":
        /// null.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("personId", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? PersonId { get; set; }

        [Newtonsoft.Json.JsonProperty("role")]
        public string Role { get; set; }

        /// <summary>
        /// ItemConverterType applies StringEnumConverter to each list item, so every type is
        /// written as its member name; the list starts empty and writes [] when nothing is added.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("officialType", ItemConverterType = typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public List<OfficialTypeEnum> OfficialType { get; set; } = new List<OfficialTypeEnum>();
    }
}
