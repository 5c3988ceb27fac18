/*
 * One deduction applied to a performance, with its value, optional fall counts and per-judge
 * marks. fallIn, fallOut and type are written as null when unset.
 */
using System;
using System.Collections.Generic;

namespace ServiceContracts.Lanrotro
{
    public class LanrotroSegmentDeductionResultDto
    {
        [Newtonsoft.Json.JsonProperty("fallIn", NullValueHandling = Newtonsoft.Json.NullValueHandling.Include)]
        public int? FallIn { get; set; }

        [Newtonsoft.Json.JsonProperty("fallOut", NullValueHandling = Newtonsoft.Json.NullValueHandling.Include)]
        public int? FallOut { get; set; }

        [Newtonsoft.Json.JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// A free-text string rather than an enum, so any value passes through unchecked.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("type", NullValueHandling = Newtonsoft.Json.NullValueHandling.Include)]
        public string Type { get; set; }

        [Newtonsoft.Json.JsonProperty("value")]
        public decimal Value { get; set; }

        /// <summary>
        /// Starts empty, giving [] when no marks are added.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("judgeScores")]
        public List<LanrotroOfficialMarkDto> JudgeScores { get; set; } = new List<LanrotroOfficialMarkDto>();
    }
}
