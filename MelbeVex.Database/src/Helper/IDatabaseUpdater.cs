/*
 * Contract for updating a named database and returning a response describing the outcome.
 */
using ServiceContracts.Database;

namespace MelbeVex.Database.Helper;

public interface IDatabaseUpdater
{
    DatabaseOperationResponse DoUpdate(string databaseName);
}
