namespace DradeZa.Feed.Validator.Infrastructure.Interfaces
{
    public interface IRule
    {
        /// <summary>
        /// Points back to the owning configuration; this cycle is why DisabledCustomValidators is
        /// kept out of JSON.
        /// </summary>
        ITopicValidatorConfiguration Configuration { get; set; } //allows for failsafe reference back (cycle)
        bool Enabled { get; } //allows to reactivate a rule without removing it
        string PropertyName { get; }
        string[] ValidatorNames { get; }
        string RuleOrigin { get; } //what was the origin of this rule? Used to allow for self-healing rules. as in "this comes from the webapi csharp type 'xyz'"
    }
}
