/*
 * One scored program component within a performance, pointing at a criterion through componentRef
 * and listing per-judge marks. mapIndex and type are handled like the criterion's: each goes
 * through its converter and is written as null when unset.
 */
using ServiceContracts.Events.Segments;
using System;
using System.Collections.Generic;

namespace ServiceContracts.Lanrotro
{
    public class LanrotroProgramComponentResultDto
    {
        /// <summary>
        /// A plain integer reference; nothing here checks that a criterion with this id exists.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("componentRef")]
        public int ComponentRef { get; set; }

        [Newtonsoft.Json.JsonProperty("factor")]
        public decimal Factor { get; set; }

        /// <summary>
        /// Stored as given; no code here derives it from Score and Factor.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("factoredScore")]
        public decimal FactoredScore { get; set; }

        [Newtonsoft.Json.JsonProperty("mapIndex", NullValueHandling = Newtonsoft.Json.NullValueHandling.Include)]
        [Newtonsoft.Json.JsonConverter(typeof(LanrotroMapIndexJsonConverter))]
        public string MapIndex { get; set; }

        [Newtonsoft.Json.JsonProperty("name")]
        public string Name { get; set; }

        [Newtonsoft.Json.JsonProperty("score")]
        public decimal Score { get; set; }

        [Newtonsoft.Json.JsonProperty("shortName")]
        public string ShortName { get; set; }

        [Newtonsoft.Json.JsonProperty("type", NullValueHandling = Newtonsoft.Json.NullValueHandling.Include)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public SkatingComponentTypeEnum? Type { get; set; }

        /// <summary>
        /// Starts empty, so a component with no judge marks serializes as [].
        /// </summary>
        [Newtonsoft.Json.JsonProperty("judgeScores")]
        public List<LanrotroOfficialMarkDto> JudgeScores { get; set; } = new List<LanrotroOfficialMarkDto>();
    }
}
