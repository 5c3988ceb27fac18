/*
 * Common JSON fields for a property rule: source, property path, origin, message, error level and
 * a definitions array.
 */
using Newtonsoft.Json;
using DradeZa.Feed.Validator.Infrastructure.Interfaces;
using Formatting = Newtonsoft.Json.Formatting;

namespace DradeZa.Feed.Validator.Infrastructure.Rules
{
    public class PropertyRuleBase
    {
        [JsonProperty("source")]
        public string Source { get; set; }

        /// <summary>
        /// Property name including sub objects using a dot
        /// </summary>
        [JsonProperty("property")]
        public string PropertyName { get; set; }

        [JsonProperty("ruleOrigin")]
        public string RuleOrigin { get; set; }

        [JsonProperty("message")]
        public string ErrorMessage { get; set; }

        [JsonProperty("errorLevel")]
        public string ErrorLevel { get; set; }

        [JsonProperty("definitions")]
        public TopicRuleBase[] Rules { get; set; }
    }
}
