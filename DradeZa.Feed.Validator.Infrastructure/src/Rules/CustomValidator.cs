/*
 * Pairs a validator name with a topic validator configuration.
 */
using Newtonsoft.Json;
using DradeZa.Feed.Validator.Infrastructure.Interfaces;

namespace DradeZa.Feed.Validator.Infrastructure.Rules
{
    public class CustomValidator
    {
        public ITopicValidatorConfiguration Configuration { get; set; }
        public string Validator { get; set; }
    }
}
