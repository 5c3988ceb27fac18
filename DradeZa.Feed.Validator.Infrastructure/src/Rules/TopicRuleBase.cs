using System.Collections.Generic;
using Newtonsoft.Json;
using DradeZa.Feed.Validator.Infrastructure.Interfaces;
using Formatting = Newtonsoft.Json.Formatting;

namespace DradeZa.Feed.Validator.Infrastructure.Rules
{
    /// <summary>
    /// JSON shape of a single validator definition.
    /// </summary>
    public class TopicRuleBase
    {
        private bool? _truthValue;

        [JsonProperty("source")]
        public string Source { get; set; }

        [JsonProperty("validator")]
        public string Validator { get; set; }

        /// <summary>
        /// Equals the dynamic value which is going to validate against which equals TRUE in all cases. A false value doesn't have a magic meaning
        /// </summary>
        [JsonProperty("truthValue")]
        public bool? TruthValue
        {
            // An unset value reads as true, so JSON without "truthValue" behaves like true.
            // Setting null also reads back as true.
            get { return _truthValue.GetValueOrDefault(true); } 
            set { _truthValue = value; }
        }

        /// <summary>
        /// If set the rule only applies exactly to that topic for the given combination of properties
        /// </summary>
        [JsonProperty("conditions")]
        public PropertyRuleBase[] Conditions { get; set; }

        [JsonProperty("message")]
        public string ErrorMessage { get; set; }

        [JsonProperty("documentation")]
        public string Documentation { get; set; }

        [JsonProperty("errorLevel")]
        public string ErrorLevel { get; set; }

        [JsonProperty("settings")]
        public Dictionary<string, string> Settings { get; set; }

        [JsonProperty("ruleOrigin")]
        public string RuleOrigin { get; set; }
    }
}
