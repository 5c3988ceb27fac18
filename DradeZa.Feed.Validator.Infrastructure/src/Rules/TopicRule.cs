/*
 * One validator entry with its settings, optional conditions and message. It adds an enabled
 * state, cloning, and an equality test based on the validator and its conditions.
 */
using System;
using EnsureThat;
using Newtonsoft.Json;
using DradeZa.Feed.Validator.Infrastructure.Extensions;
using DradeZa.Feed.Validator.Infrastructure.Interfaces;
using Formatting = Newtonsoft.Json.Formatting;

namespace DradeZa.Feed.Validator.Infrastructure.Rules
{
    public class TopicRule: TopicRuleBase, IRule
    {
        /// <summary>
        /// A shallow copy: the conditions array, settings dictionary and configuration are shared
        /// with the original. TruthValue is read through its getter, so an unset value becomes an
        /// explicit true in the clone.
        /// </summary>
        public TopicRule Clone()
        {
            return new TopicRule
            {
                Conditions = Conditions,
                Configuration = Configuration,
                Documentation = Documentation,
                ErrorLevel = ErrorLevel,
                ErrorMessage = ErrorMessage,
                RuleOrigin = RuleOrigin,
                Settings = Settings,
                Source = Source,
                TruthValue = TruthValue,
                Validator = Validator
            };
        }

        /// <summary>
        /// If set the rule only applies exactly to that topic for the given combination of properties
        /// </summary>
        [JsonProperty("conditions")]
        public ConditionPropertyRule[] Conditions { get; set; }

        [JsonIgnore]
        public bool Enabled => Validator?.StartsWith("~") == false;

        [JsonIgnore]
        public string PropertyName => null;

        [JsonIgnore]
        public string[] ValidatorNames => new [] { Validator };

        [JsonIgnore]
        public ITopicValidatorConfiguration Configuration { get; set; }

        public override string ToString()
        {
            return Validator ?? "";
        }

        /// <summary>
        /// A null rule on either side gives false, and so does conditions present on only one side.
        /// Two rules match when IsSameValidator accepts their validators and their conditions
        /// serialize to the same JSON, compared by MD5 hash. When both are null, each serializes as
        /// an empty object and they match, but a different order of conditions does not match.
        /// </summary>
        public static bool IsEqual(TopicRule ruleA, TopicRule ruleB)
        {
            if (ruleA == null || ruleB == null)
                return false;

            // Only focus on cases where there are conditions
            if ((ruleA.Conditions == null && ruleB.Conditions != null) || (ruleA.Conditions != null && ruleB.Conditions == null))
                return false;

            var hashA = JsonConvert.SerializeObject(ruleA.Conditions ?? new Object()).GetMd5HashCode();
            var hashB = JsonConvert.SerializeObject(ruleB.Conditions ?? new Object()).GetMd5HashCode();
            
            return ruleA.Validator.IsSameValidator(ruleB.Validator) && hashA.Equals(hashB);
        }
    }
}
