/*
 * A PropertyRule used for the condition entries of a topic rule; it adds nothing of its own.
 */
using Newtonsoft.Json;

namespace DradeZa.Feed.Validator.Infrastructure.Rules
{
    public class ConditionPropertyRule: PropertyRule
    {
    }
}
