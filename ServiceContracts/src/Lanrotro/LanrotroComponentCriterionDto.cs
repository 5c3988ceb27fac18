/*
 * Describes one program-component criterion of a segment as written to the results JSON. Key never
 * reaches the JSON. Type is written by its enum name, and as an explicit null when unset.
 */
using ServiceContracts.Events.Segments;
using System;

namespace ServiceContracts.Lanrotro
{
    public class LanrotroComponentCriterionDto
    {
        [Newtonsoft.Json.JsonProperty("factor")]
        public decimal Factor { get; set; }

        [Newtonsoft.Json.JsonProperty("id")]
        public int Id { get; set; }

        /// <summary>
        /// Excluded from serialization, so it lives only in memory and reads back as null after
        /// deserializing.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string Key { get; set; }

        /// <summary>
        /// MapIndex goes through LanrotroMapIndexJsonConverter, and a null is still written as an
        /// explicit null.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("mapIndex", NullValueHandling = Newtonsoft.Json.NullValueHandling.Include)]
        [Newtonsoft.Json.JsonConverter(typeof(LanrotroMapIndexJsonConverter))]
        public string MapIndex { get; set; }

        [Newtonsoft.Json.JsonProperty("name")]
        public string Name { get; set; }

        [Newtonsoft.Json.JsonProperty("shortName")]
        public string ShortName { get; set; }

        /// <summary>
        /// StringEnumConverter writes the member name, and Include keeps the key with a null value
        /// when no type is set.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("type", NullValueHandling = Newtonsoft.Json.NullValueHandling.Include)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public SkatingComponentTypeEnum? Type { get; set; }
    }
}
