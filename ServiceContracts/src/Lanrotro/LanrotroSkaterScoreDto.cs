/*
 * A participant's overall standing: a rank, a nullable total score, and an irm string that is
 * omitted from the JSON when null.
 */
namespace ServiceContracts.Lanrotro
{
    public class LanrotroSkaterScoreDto
    {
        [Newtonsoft.Json.JsonProperty("irm", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Irm { get; set; }

        [Newtonsoft.Json.JsonProperty("rank")]
        public int Rank { get; set; }

        [Newtonsoft.Json.JsonProperty("totalScore")]
        public decimal? TotalScore { get; set; }
    }
}
