/*
 * Contract for a validator bound to one type that checks a single reflected property and lists its
 * configuration properties.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace DradeZa.Feed.Validator.Infrastructure.Interfaces
{
    public interface IPropertyValidator
    {
        Type ValidForType { get; }

        IEnumerable<IMessageValidationResult> Validate(PropertyInfo property);

        PropertyInfo[] GetConfigurationProperties();
    }
}
