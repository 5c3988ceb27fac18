/*
 * Database administration: back up, restore, create, delete, switch and check databases, and list
 * database and backup names.
 */
namespace ServiceContracts.Database
{
    using ServiceContracts;
    using ServiceContracts.Settings;

    public interface IDatabaseHub
    {
        DatabaseOperationResponse BackupDatabase(BackupDatabaseRequest request);

        DatabaseOperationResponse ChangeDatabase(ChangeDatabaseRequest request);

        /// <summary>
        /// CheckUtf8 returns the same operation response as the other actions.
        /// </summary>
        DatabaseOperationResponse CheckUtf8(CheckDatabaseRequest request);

        DatabaseOperationResponse CreateNewDatabaseFromCurrent(CreateDatabaseRequest request);

        DatabaseOperationResponse DeleteDatabase(DeleteDatabaseRequest request);

        /// <summary>
        /// The three name queries take only a plain Request.
        /// </summary>
        GetBackupNamesResponse GetBackupNames(Request request);
        GetCurrentDatabaseNameResponse GetCurrentDatabaseName(Request request);
        GetDatabaseNamesResponse GetDatabaseNames(Request request);
        DatabaseOperationResponse RestoreDatabase(RestoreDatabaseRequest request);
    }
}
