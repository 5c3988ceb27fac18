namespace DradeZa.Feed.ServiceContract.Extensions.Interfaces
{
    /// <summary>
    /// Repo is mandatory for configuration validation service, no some logic needed to do a lookup for events, disciplines and phases before validating the configurations
    /// </summary>
    /// <typeparam name="TAliases"></typeparam>
    public interface IValidationConfigurationAliasesRepository<out TAliases>
        where TAliases : class, new()
    {
        /// <summary>
        /// The new() constraint lets an implementation return an empty instance when no aliases
        /// exist.
        /// </summary>
        TAliases GetAliases();
    }
}
