/*
 * Gathers what is known about validators for a model: custom validators and property validators
 * grouped by type, general validator types, and the tag tree. Callers set the mutable
 * dictionaries, and the read-only views wrap them for IValidatorInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DradeZa.Feed.Validator.Infrastructure.Interfaces;

namespace DradeZa.Feed.Validator.Infrastructure.Model
{
    public class ValidatorInfo: IValidatorInfo
    {
        public Dictionary<Type, List<PropertyInfo>> CustomValidatorsDictionary { get; set; }
        /// <summary>
        /// The outer dictionary is new on each read, but its lists are the same instances, so
        /// changes to them show through. A null dictionary makes this throw.
        /// </summary>
        public IReadOnlyDictionary<Type, IReadOnlyList<PropertyInfo>> CustomValidators => CustomValidatorsDictionary.ToDictionary(p => p.Key, p => (IReadOnlyList<PropertyInfo>)p.Value);

        public Type[] GeneralValidators { get; set; }

        public Dictionary<Type, List<PropertyValidatorInfo>> PropertyValidatorsDictionary { get; set; }
        public IReadOnlyDictionary<Type, IReadOnlyList<PropertyValidatorInfo>> PropertyValidators => PropertyValidatorsDictionary.ToDictionary(p => p.Key, p => (IReadOnlyList<PropertyValidatorInfo>)p.Value);

        public TagInfos TagInfos { get; set; }
    }
}
