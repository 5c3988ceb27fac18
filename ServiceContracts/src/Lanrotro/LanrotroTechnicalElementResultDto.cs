/*
 * One executed technical element within a performance, with its base values, bonus, goe, score and
 * per-judge marks.
 */
using System.Collections.Generic;

namespace ServiceContracts.Lanrotro
{
    public class LanrotroTechnicalElementResultDto
    {
        [Newtonsoft.Json.JsonProperty("baseValue")]
        public decimal BaseValue { get; set; }

        [Newtonsoft.Json.JsonProperty("baseValueWithBonus")]
        public decimal BaseValueWithBonus { get; set; }

        [Newtonsoft.Json.JsonProperty("bonus")]
        public decimal Bonus { get; set; }

        /// <summary>
        /// Unlike the deduction's nullable fallIn, this is an int, so an element with no fall is
        /// written as 0.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("fallIn")]
        public int FallIn { get; set; }

        [Newtonsoft.Json.JsonProperty("goe")]
        public decimal Goe { get; set; }

        /// <summary>
        /// Dropped from the JSON when null rather than written as null.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("info", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Info { get; set; }

        [Newtonsoft.Json.JsonProperty("isSecondHalf")]
        public bool IsSecondHalf { get; set; }

        [Newtonsoft.Json.JsonProperty("name")]
        public string Name { get; set; }

        [Newtonsoft.Json.JsonProperty("score")]
        public decimal Score { get; set; }

        /// <summary>
        /// Starts empty, so an element without judge marks writes [].
        /// </summary>
        [Newtonsoft.Json.JsonProperty("judgeScores")]
        public List<LanrotroOfficialMarkDto> JudgeScores { get; set; } = new List<LanrotroOfficialMarkDto>();
    }
}
