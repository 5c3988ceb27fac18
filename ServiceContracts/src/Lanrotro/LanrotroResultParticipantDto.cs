/*
 * One participant's entry in a category: identity, club and nationality, the overall score, and a
 * list of performances. Null handling differs by field. The optional ids categoryId, personId and
 * registeredPartnerPersonId disappear from the JSON when null. The internal competitor id, the
 * internal person id and teamId are written as explicit nulls.
 */
using System.Collections.Generic;

namespace ServiceContracts.Lanrotro
{
    public class LanrotroResultParticipantDto
    {
        [Newtonsoft.Json.JsonProperty("categoryId", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? CategoryId { get; set; }

        [Newtonsoft.Json.JsonProperty("clubName")]
        public string ClubName { get; set; }

        /// <summary>
        /// Non-nullable, so an unset value is written as 0.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("internalCategoryId")]
        public int InternalCategoryId { get; set; }

        [Newtonsoft.Json.JsonProperty("internalCompetitorId", NullValueHandling = Newtonsoft.Json.NullValueHandling.Include)]
        public int? InternalCompetitorId { get; set; }

        [Newtonsoft.Json.JsonProperty("internalPersonId", NullValueHandling = Newtonsoft.Json.NullValueHandling.Include)]
        public int? InternalPersonId { get; set; }

        [Newtonsoft.Json.JsonProperty("nationality")]
        public string Nationality { get; set; }

        [Newtonsoft.Json.JsonProperty("participantName")]
        public string ParticipantName { get; set; }

        [Newtonsoft.Json.JsonProperty("personId", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? PersonId { get; set; }

        [Newtonsoft.Json.JsonProperty("registeredPartnerPersonId", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RegisteredPartnerPersonId { get; set; }

        /// <summary>
        /// Has no initializer, so it stays null until set; a null is then handled by the
        /// serializer's own null setting, since no attribute overrides it here.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("score")]
        public LanrotroSkaterScoreDto Score { get; set; }

        [Newtonsoft.Json.JsonProperty("teamId", NullValueHandling = Newtonsoft.Json.NullValueHandling.Include)]
        public int? TeamId { get; set; }

        /// <summary>
        /// Starts empty, so a participant without performances writes [].
        /// </summary>
        [Newtonsoft.Json.JsonProperty("performances")]
        public List<LanrotroResultPerformanceDto> Performances { get; set; } = new List<LanrotroResultPerformanceDto>();
    }
}
