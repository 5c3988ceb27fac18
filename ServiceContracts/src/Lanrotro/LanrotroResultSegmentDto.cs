/*
 * Definition and status of one segment within a category, with its component criteria and assigned
 * officials. Times are kept as strings and passed through unparsed, so their format is whatever
 * the producer wrote. Of the fields with an explicit null setting, only segmentId is dropped when
 * null; the others are written as null.
 */
using ServiceContracts.Events.Segments;
using ServiceContracts.Lanrotro.Enums;
using System.Collections.Generic;

namespace ServiceContracts.Lanrotro
{
    public class LanrotroResultSegmentDto
    {
        [Newtonsoft.Json.JsonProperty("iceRinkId", NullValueHandling = Newtonsoft.Json.NullValueHandling.Include)]
        public int? IceRinkId { get; set; }

        [Newtonsoft.Json.JsonProperty("internalId")]
        public int InternalId { get; set; }

        [Newtonsoft.Json.JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// An int with no null form, so an unset order writes 0.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("order")]
        public int Order { get; set; }

        [Newtonsoft.Json.JsonProperty("performanceTime", NullValueHandling = Newtonsoft.Json.NullValueHandling.Include)]
        public string PerformanceTime { get; set; }

        /// <summary>
        /// Non-nullable and written by name, so an unset value serializes as "StartList", the
        /// enum's first member.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("resultStatus")]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public SegmentResultStatusEnum ResultStatus { get; set; }

        /// <summary>
        /// Likewise non-nullable, so an unset schedule status serializes as "Cancelled", the zero
        /// member.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("scheduleStatus")]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public SegmentScheduleStatusEnum ScheduleStatus { get; set; }

        [Newtonsoft.Json.JsonProperty("segmentId", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SegmentId { get; set; }

        [Newtonsoft.Json.JsonProperty("shortName")]
        public string ShortName { get; set; }

        [Newtonsoft.Json.JsonProperty("startSecondHalf", NullValueHandling = Newtonsoft.Json.NullValueHandling.Include)]
        public string StartSecondHalf { get; set; }

        [Newtonsoft.Json.JsonProperty("startTime", NullValueHandling = Newtonsoft.Json.NullValueHandling.Include)]
        public string StartTime { get; set; }

        [Newtonsoft.Json.JsonProperty("verificationRuleName", NullValueHandling = Newtonsoft.Json.NullValueHandling.Include)]
        public string VerificationRuleName { get; set; }

        /// <summary>
        /// Nullable, unlike the two status fields, so an absent value stays distinguishable from
        /// None.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("verificationType", NullValueHandling = Newtonsoft.Json.NullValueHandling.Include)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public VerificationTypeEnum? VerificationType { get; set; }

        [Newtonsoft.Json.JsonProperty("componentCriteria")]
        public List<LanrotroComponentCriterionDto> ComponentCriteria { get; set; } = new List<LanrotroComponentCriterionDto>();

        [Newtonsoft.Json.JsonProperty("officials")]
        public List<LanrotroResultOfficialDto> Officials { get; set; } = new List<LanrotroResultOfficialDto>();
    }
}
