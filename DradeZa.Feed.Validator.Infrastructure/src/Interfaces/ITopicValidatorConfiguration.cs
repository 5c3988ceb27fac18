using System;
using System.Collections.Generic;
using DradeZa.Feed.Validator.Infrastructure.Rules;

namespace DradeZa.Feed.Validator.Infrastructure.Interfaces
{
    public interface ITopicValidatorConfiguration
    {
        IValidationContext ValidationContext { get; }
        Type Type { get; }

        /// <summary>
        /// Check if this validator is mentioned as disabled in this configuration
        /// </summary>
        bool IsCustomValidatorDisabled(IValidator validator);
        
        /// <summary>
        /// What so called type rules apply for this topic?
        /// </summary>
        IEnumerable<TopicRule> GetTopicRules();

        /// <summary>
        /// What are the PropertyRules for this topic?
        /// </summary>
        PropertyRule GetPropertyRules(string propertyName);
        
        /// <summary>
        /// Return an enumeration of all configured properties
        /// </summary>
        IEnumerable<string> GetConfiguredProperties();

        void RenameProperty(string propertyName, string newPropertyName);
        
        void CopyProperty(string sourceProperty, string targetProperty);
    }
}
