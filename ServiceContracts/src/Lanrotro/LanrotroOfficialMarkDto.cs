/*
 * One official's score for a result item; personId is left out of the JSON when null.
 */
namespace ServiceContracts.Lanrotro
{
    public class LanrotroOfficialMarkDto
    {
        [Newtonsoft.Json.JsonProperty("personId", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? PersonId { get; set; }

        [Newtonsoft.Json.JsonProperty("score")]
        public decimal Score { get; set; }
    }
}
