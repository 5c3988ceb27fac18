using System;
using System.Collections.Generic;

namespace DradeZa.Feed.Validator.Infrastructure.Interfaces
{
    /// <summary>
    /// An RuleSet can have a type among it's members
    /// This type is then probed for RuleSetAliases, if it has any
    /// If it has matching RuleSetAliases, all rules among them are enabled on the rule set target type
    /// </summary>
    public interface IRuleSetAlias
    {
        string Name { get; }

        /// <summary>
        /// In which type is this rule set defined?
        /// It is for being resolvable in an array, somewhere in a location in an object model
        /// </summary>
        Type DataType { get; }

        IRule[] Rules { get; }
    }

    public interface IRuleSetAliases
    {
        IReadOnlyDictionary<string, IRuleSetAlias> Dictionary { get; }
    }
}
