/*
 * Catalogs validators: custom validators with their reflected properties per type, general
 * validator types, property validator details per type, and tag information.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using DradeZa.Feed.Validator.Infrastructure.Model;

namespace DradeZa.Feed.Validator.Infrastructure.Interfaces
{
    public interface IValidatorInfo
    {
        IReadOnlyDictionary<Type, IReadOnlyList<PropertyInfo>> CustomValidators { get; }

        Type[] GeneralValidators { get; }

        IReadOnlyDictionary<Type, IReadOnlyList<PropertyValidatorInfo>> PropertyValidators { get; }

        TagInfos TagInfos { get; }
    }
}
