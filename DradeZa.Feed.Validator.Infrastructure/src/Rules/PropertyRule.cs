/*
 * A rule for one property path read from JSON, whose definitions are topic rules. It adds an
 * enabled state, the list of validator names and cloning.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using DradeZa.Feed.Validator.Infrastructure.Interfaces;

namespace DradeZa.Feed.Validator.Infrastructure.Rules
{
    public class PropertyRule: PropertyRuleBase, IRule
    {
        [JsonProperty("definitions")]
        public TopicRule[] Rules { get; set; }
        public override string ToString()
        {
            return $"{PropertyName} ({Rules?.Count(p => p.Enabled) ?? 0} rules)";
        }
        [JsonIgnore]
        public bool Enabled => Rules != null ? Rules.All(p => p.Enabled) : false;

        [JsonIgnore]
        public Type PropertyType { get; set; }

        [JsonIgnore]
        public string[] ValidatorNames => Rules?.Select(p => p.Validator).ToArray() ?? null;

        [JsonIgnore]
        public ITopicValidatorConfiguration Configuration { get; set; }

        /// <summary>
        /// Each topic rule is cloned, but PropertyType and Configuration are not copied. A null
        /// Rules makes this throw.
        /// </summary>
        public PropertyRule Clone()
        {
            return new PropertyRule
            {
                Source = Source,
                PropertyName = PropertyName,
                RuleOrigin = RuleOrigin,
                ErrorMessage = ErrorMessage,
                ErrorLevel = ErrorLevel,
                Rules = Rules.Select(x => x.Clone()).ToArray()
            };
        }
    }
}
