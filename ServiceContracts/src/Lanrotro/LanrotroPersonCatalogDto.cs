/*
 * Catalog entry for a person referenced in a results category, keyed by an internal id. When
 * personId is null, its key is left out of the JSON.
 */
namespace ServiceContracts.Lanrotro
{
    public class LanrotroPersonCatalogDto
    {
        [Newtonsoft.Json.JsonProperty("firstName")]
        public string FirstName { get; set; }

        [Newtonsoft.Json.JsonProperty("internalId")]
        public int InternalId { get; set; }

        [Newtonsoft.Json.JsonProperty("lastName")]
        public string LastName { get; set; }

        [Newtonsoft.Json.JsonProperty("personId", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? PersonId { get; set; }
    }
}
