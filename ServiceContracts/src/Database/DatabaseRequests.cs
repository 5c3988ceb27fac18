/*
 * Contracts for database management: create, change, check, delete, back up and restore by name or
 * file name, and list databases and backups. Some requests derive from Request and some are plain
 * classes. DatabaseOperationResponse reports the result with an IsError flag and an optional
 * Message. GetDatabaseNamesResponse returns all names together with the current one.
 */
namespace ServiceContracts.Database;

public class BackupDatabaseRequest : Request
{
    public string FileName { get; set; } = null!;
}

public class ChangeDatabaseRequest
{
    public string DatabaseName { get; set; } = null!;
}

public class CheckDatabaseRequest
{
    public string DatabaseName { get; set; } = null!;
}

public class CreateDatabaseRequest : Request
{
    /// <summary>
    /// Chooses whether skater data is copied into the new database.
    /// </summary>
    public bool CanCopySkaterData { get; set; }
    public string DatabaseName { get; set; } = null!;
}

public class DatabaseOperationResponse : Response
{
    public bool IsError { get; set; }
    /// <summary>
    /// Nullable, so a response may carry no message.
    /// </summary>
    public string? Message { get; set; }
}

public class DeleteDatabaseRequest
{
    public string DatabaseName { get; set; } = null!;
}

public class GetBackupNamesResponse : Response
{
    public IList<string> Names { get; set; } = null!;
}

public class GetCurrentDatabaseNameResponse
{
    public string? Name { get; set; }
}

public class GetDatabaseNamesResponse : Response
{
    public string Current { get; set; } = null!;
    public IList<string> Names { get; set; } = null!;
}

/// <summary>
/// Needs both the target database name and the backup file name.
/// </summary>
public class RestoreDatabaseRequest : Request
{
    public string DatabaseName { get; set; } = null!;
    public string FileName { get; set; } = null!;
}
