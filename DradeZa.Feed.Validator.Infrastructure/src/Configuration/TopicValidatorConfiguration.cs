/*
 * Holds one topic's validation settings as stored in JSON: disabled custom validator names, type
 * rules and property rules. Disabled names travel as a string array in JSON but live in memory as
 * CustomValidator objects that point back to this instance. Name lookups ignore case, and the
 * rename and copy methods edit PropertyRules in place, so later lookups see the change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using DradeZa.Feed.Validator.Infrastructure.Interfaces;
using DradeZa.Feed.Validator.Infrastructure.Rules;
using Formatting = Newtonsoft.Json.Formatting;

namespace DradeZa.Feed.Validator.Infrastructure.Configuration
{
    /// <summary>
    /// configuration of disabled rules for one topic
    /// </summary>
    public class TopicValidatorConfiguration : ITopicValidatorConfiguration
    {
        //serialization
        [JsonProperty("disabledCustomValidators")]
        public string[] DisabledCustomValidatorsStringArray
        {
            // Turns each CustomValidator back into its name when writing JSON; a null list gives a
            // null array.
            get => this.DisabledCustomValidators?.Select(p => p.Validator).ToArray();
            set
            {
                // Runs when JSON is read: each name becomes a CustomValidator whose Configuration
                // is this instance; a null array leaves the list null.
                this.DisabledCustomValidators = value?.Select(p => new CustomValidator
                {
                    Configuration = this
                    , Validator = p
                }).ToList();
            }
        }

        /// <summary>
        /// Left out of JSON; its content is written and read only through the
        /// disabledCustomValidators name array above.
        /// </summary>
        [JsonIgnore] 
        public List<CustomValidator> DisabledCustomValidators { get; set; }
        [JsonProperty("typeRules")]
        public List<TopicRule> TopicRules { get; set; }
        [JsonProperty("propertyRules")]
        public List<PropertyRule> PropertyRules { get; set; } //those are rules acting on specific properties


        [JsonIgnore]
        public IValidationContext ValidationContext { get; set; }
        [JsonIgnore]
        public Type Type { get; set; }


        #region public functions
        // ITopicValidatorConfiguration
        public bool IsCustomValidatorDisabled(IValidator validator)
        {
            // Only the runtime type's simple name is compared, without namespace, so equally named
            // classes in different namespaces match the same entry; validator must not be null.
            var validatorName = validator.GetType().GetTypeInfo().Name;
            var mark = this.DisabledCustomValidators?.Any(p =>
                validatorName.Equals(p.Validator, StringComparison.InvariantCultureIgnoreCase));

            // mark is null when no list was loaded, which counts as not disabled.
            if (mark == true)
                return true;

            return false;
        }

        // ITopicValidatorConfiguration
        public IEnumerable<TopicRule> GetTopicRules()
        {
            return this.TopicRules ?? Enumerable.Empty<TopicRule>();
        }

        // ITopicValidatorConfiguration
        public PropertyRule GetPropertyRules(string propertyName)
        {
            // Property names match ignoring case. If two rules share a name, which CopyProperty can
            // produce when the target already exists, the first one is returned.
            var prop = this.PropertyRules?.Where(p => p.PropertyName.Equals(propertyName, StringComparison.InvariantCultureIgnoreCase)).Select(p => p).FirstOrDefault();
            return prop;
        }

        // ITopicValidatorConfiguration
        public IEnumerable<string> GetConfiguredProperties()
        {
            // Distinct compares with case, so Foo and foo both appear here although
            // GetPropertyRules treats them as one name.
            return this.PropertyRules?.Select(p => p.PropertyName).Distinct() ?? Enumerable.Empty<string>();
        }

        // ITopicValidatorConfiguration
        public void RenameProperty(string propertyName, string newPropertyName)
        {
            if (this.PropertyRules == null)
                return;

            foreach (var propertyRuleInfo in this.PropertyRules.Where(p => p.PropertyName.Equals(propertyName, StringComparison.InvariantCultureIgnoreCase)))
            {
                propertyRuleInfo.PropertyName = newPropertyName;
            }
        }
        // ITopicValidatorConfiguration
        /// <summary>
        /// Copy an existing property configuration as a new property configuration
        /// </summary>
        /// <param name="sourceProperty">The old name</param>
        /// <param name="targetProperty">The new name</param>
        public void CopyProperty(string sourceProperty, string targetProperty)
        {
            if (this.PropertyRules == null)
                return;

            // ToArray takes a snapshot first; adding to PropertyRules while the Where query still
            // enumerates it would throw InvalidOperationException.
            foreach (var oldRule in this.PropertyRules.Where(p => p.PropertyName.Equals(sourceProperty, StringComparison.InvariantCultureIgnoreCase)).ToArray())
            {
                var newRule = oldRule.Clone();
                newRule.PropertyName = targetProperty;
                // Copies are appended at the end, after any rule already named targetProperty.
                this.PropertyRules.Add(newRule);
            }
        }

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }
        #endregion

    }
}
