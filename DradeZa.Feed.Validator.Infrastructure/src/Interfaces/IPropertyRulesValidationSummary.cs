using System;

namespace DradeZa.Feed.Validator.Infrastructure.Interfaces
{
    public interface IPropertyRulesValidationSummary
    {
        /// <summary>
        /// indicates whether
        /// the property (or a rule acting on a property of this name) really exists in the underlying model
        /// </summary>
        bool ExistsInModel { get; }
        bool HasRules { get; }

        IRule[] Rules { get; }
        
        Type Type { get; }
    }
}
