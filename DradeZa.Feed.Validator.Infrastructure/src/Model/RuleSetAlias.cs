/*
 * A named rule set read from JSON, holding a data type given as a type name string and its topic
 * rule definitions. The interface exposes these as a resolved Type and as IRule items.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using DradeZa.Feed.Validator.Infrastructure.Interfaces;
using DradeZa.Feed.Validator.Infrastructure.Rules;

namespace DradeZa.Feed.Validator.Infrastructure.Model
{
    public class RuleSetAlias: IRuleSetAlias
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonIgnore]
        public Type DataType => Type.GetType(DataType_);

        [JsonIgnore]
        public IRule[] Rules => Rules_?.Cast<IRule>().ToArray();

        [JsonProperty("dataType")]
        public string DataType_ { get; set; }

        [JsonProperty("definitions")]
        public TopicRule[] Rules_ { get; set; }
    }
}
