/*
 * Holds rule set aliases read from a JSON aliases array and exposes them keyed by alias name.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using DradeZa.Feed.Validator.Infrastructure.Interfaces;

namespace DradeZa.Feed.Validator.Infrastructure.Model
{
    public class ValidationRuleSetAliases : IRuleSetAliases
    {
        [JsonProperty("aliases")]
        public RuleSetAlias[] RuleSetAliases { get; set; }

        [JsonIgnore]
        public IReadOnlyDictionary<string, IRuleSetAlias> Dictionary => RuleSetAliases?.ToDictionary(p => p.Name, p => (IRuleSetAlias)p);
    }
}
