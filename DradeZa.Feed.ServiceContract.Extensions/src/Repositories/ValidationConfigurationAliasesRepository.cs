/*
 * Reads aliases from the single fixed source "rules.Aliases" through the inherited reader and
 * deserializes them into TAliases, with no topic or scope codes in the name.
 */
using Newtonsoft.Json;
using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Repositories
{
    public class ValidationConfigurationAliasesRepository<TAliases>
        : RepositoryReader, IValidationConfigurationAliasesRepository<TAliases>
        where TAliases : class, new()
    {
        public ValidationConfigurationAliasesRepository(JsonSerializer serializer, IRuleRepositoryHandler ruleRepositoryHandler = null)
            : base(serializer, ruleRepositoryHandler)
        {
        }

        #region IValidationConfigurationAliasesRepository<TAliases> members

        public TAliases GetAliases()
        {
            // Takes no parameters, so every caller resolves the same alias source regardless of
            // the message being validated.
            return ReadAndDeserialize<TAliases>("rules.Aliases");
        }

        #endregion
    }
}
