/*
 * One participant's performance in one segment: score totals, rank, and lists of component,
 * deduction and element results. The segment link is internalSegmentId, which is always written.
 * The optional segmentId is dropped when null, while a missing startNumber is written as null.
 */
using System.Collections.Generic;

namespace ServiceContracts.Lanrotro
{
    public class LanrotroResultPerformanceDto
    {
        /// <summary>
        /// The property name Bonus differs from its JSON key technicalElementBonus, so code uses
        /// Bonus while the JSON carries the longer key.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("technicalElementBonus")]
        public decimal Bonus { get; set; }

        [Newtonsoft.Json.JsonProperty("internalSegmentId")]
        public int InternalSegmentId { get; set; }

        /// <summary>
        /// Omitted when null, so a performance without it simply lacks the "irm" key.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("irm", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Irm { get; set; }

        [Newtonsoft.Json.JsonProperty("programComponentScore")]
        public decimal ProgramComponentScore { get; set; }

        [Newtonsoft.Json.JsonProperty("rank")]
        public int Rank { get; set; }

        [Newtonsoft.Json.JsonProperty("segmentId", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SegmentId { get; set; }

        [Newtonsoft.Json.JsonProperty("startNumber", NullValueHandling = Newtonsoft.Json.NullValueHandling.Include)]
        public int? StartNumber { get; set; }

        [Newtonsoft.Json.JsonProperty("technicalElementScore")]
        public decimal TechnicalElementScore { get; set; }

        [Newtonsoft.Json.JsonProperty("totalDeductions")]
        public decimal TotalDeductions { get; set; }

        /// <summary>
        /// The totals are plain stored values; nothing here checks them against the element,
        /// component or deduction scores.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("totalPoints")]
        public decimal TotalPoints { get; set; }

        [Newtonsoft.Json.JsonProperty("varietyBonus")]
        public decimal VarietyBonus { get; set; }

        [Newtonsoft.Json.JsonProperty("components")]
        public List<LanrotroProgramComponentResultDto> Components { get; set; } = new List<LanrotroProgramComponentResultDto>();

        [Newtonsoft.Json.JsonProperty("deductions")]
        public List<LanrotroSegmentDeductionResultDto> Deductions { get; set; } = new List<LanrotroSegmentDeductionResultDto>();

        [Newtonsoft.Json.JsonProperty("elements")]
        public List<LanrotroTechnicalElementResultDto> Elements { get; set; } = new List<LanrotroTechnicalElementResultDto>();
    }
}
