/*
 * Exposes hub operations that list, switch, create, copy, back up, restore and drop the
 * application's databases. Backups and restores run mysqldump or mysql through cmd.exe and pipe
 * the data through xz into compressed files in a Backup folder under the application path. Each
 * external step's failure text is turned into a DatabaseOperationResponse. Switching databases
 * replaces the ISessionFactory registered in the Windsor container, so every later Resolve in the
 * hub works against the new database. Schema migrations after create, switch or restore go through
 * IDatabaseUpdater. The first error wins; otherwise the response carries a warning when the
 * database or its tables are not UTF-8.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using MelbeVex.Database.Helper;
using MelbeVex.Infrastructure;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Clock;
using MelbeVex.Infrastructure.Extensions;
using Microsoft.AspNetCore.SignalR;
using NHibernate;
using NHibernate.Metadata;
using ServiceContracts;
using ServiceContracts.Database;

namespace MelbeVex.Database
{
    [AuthorizeClients(Clients = "FullAccess")]
    public class DatabaseHub : Hub, IDatabaseHub
    {
        /// <summary>
        /// App-settings key for the folder that holds mysql and mysqldump; when its value is empty
        /// the bare executable names are passed to cmd instead.
        /// </summary>
        private const string DATABASE_BIN_PATH = "DatabaseBinPath";
        private const string MY_SQL_DUMP_EXE_NAME = "mysqldump.exe";
        private const string MY_SQL_EXE_NAME = "mysql.exe";
        /// <summary>
        /// Suffix added to every backup file written by GetBackupArguments; GetBackupNames lists
        /// only files ending with it.
        /// </summary>
        private const string ZIP_TYPE = ".sql.7z";

        private readonly IDatabaseConfigurationHelper _databaseConfigurationHelper;
        private readonly IWindsorContainer _windsorContainer;

        /// <summary>
        /// Set by the container after construction. ConfigurationHelper, DatabaseUpdater and
        /// ApplicationEnvironment are used without null checks, while Logger, RunSegmentCache and
        /// StateMachine are optional and reached with ?.
        /// </summary>
        public IConfigurationHelper ConfigurationHelper { get; set; }
        public IDatabaseUpdater DatabaseUpdater { get; set; }
        public ILoggingWrapper Logger { get; set; }
        public IRunSegmentCache RunSegmentCache { get; set; }
        public IStateMachine StateMachine { get; set; }
        public ApplicationEnvironment ApplicationEnvironment { get; set; }

        public DatabaseHub(IWindsorContainer windsorContainer, IDatabaseConfigurationHelper databaseConfigurationHelper)
        {
            _windsorContainer = windsorContainer;
            _databaseConfigurationHelper = databaseConfigurationHelper;
        }

        /// <summary>
        /// Removes spaces and then strips characters that are illegal in file names. Because that
        /// strip also removes path separators, the file always lands directly in the Backup folder.
        /// For example, "My Backup" is written as Backup\MyBackup.sql.7z. A process error is
        /// returned in place of the UTF-8 warning.
        /// </summary>
        public DatabaseOperationResponse BackupDatabase(BackupDatabaseRequest request)
        {
            var cleanName = RemoveSpacesFrom(request.FileName);
            if (string.IsNullOrEmpty(cleanName))
                return new DatabaseOperationResponse { IsError = true, Message = "Backup path is empty." };

            var databaseName = GetCurrentDatabaseName();
            var fileName = RemoveIllegalFileNameChars(cleanName);
            // A double quote would end the quoted path argument early and % would be expanded by
            // cmd, so such names are refused rather than stripped.
            if (HasCommandLineSpecialChars(fileName))
                return new DatabaseOperationResponse { IsError = true, Message = "Backup file name contains invalid characters." };
            var path = Path.Combine(GetBackupDirectoryPath(), fileName);
            // The UTF-8 result picks the character-set flags of the dump and also feeds the
            // warning that is returned.
            var isUtf8 = CheckUtf8(databaseName);
            var checkUtf8Response = GetCheckUtf8Response(databaseName, isUtf8);
            var arguments = GetBackupArguments(databaseName, path, isUtf8);
            var dbResponse = GetDatabaseResponse(StartProcess(arguments, "Could not start the database backup."));

            return dbResponse.IsError ? dbResponse : checkUtf8Response;
        }

        /// <summary>
        /// The order matters: stop the state machine, migrate the target, evict the old factory's
        /// caches, register a new factory, then dispose the old one and persist the name. The
        /// factory is swapped whatever the update result, and an update error is what the caller
        /// sees.
        /// </summary>
        public DatabaseOperationResponse ChangeDatabase(ChangeDatabaseRequest request)
        {
            var cleanName = RemoveSpacesFrom(request.DatabaseName);
            if (string.IsNullOrEmpty(cleanName))
                return new DatabaseOperationResponse { IsError = true, Message = "Database name is empty." };

            if (HasCommandLineSpecialChars(cleanName))
                return new DatabaseOperationResponse { IsError = true, Message = "Database name contains invalid characters." };

            // Interrupted first so it stops using the session factory that is about to be
            // replaced.
            StateMachine?.Interrupt();

            var newDatabaseName = GetCorrectDatabaseName(cleanName);
            var updateResponse = DatabaseUpdater.DoUpdate(newDatabaseName);
            var sessionFactory = _windsorContainer.Resolve<ISessionFactory>();
            // Cached queries and entities from the old database are evicted so nothing stale
            // survives the switch.
            ClearFactoryCache(sessionFactory);

            var newFactory = _databaseConfigurationHelper.Build(newDatabaseName).BuildSessionFactory();
            // OverridesExistingRegistration makes every later Resolve<ISessionFactory> return the
            // new factory.
            _windsorContainer.Register(
                Component.For<ISessionFactory>().Instance(newFactory).OverridesExistingRegistration());

            // The old factory is released and disposed only after the new one is registered, so a
            // Resolve in between still gets an open factory.
            _windsorContainer.Release(sessionFactory);
            sessionFactory.Dispose();

            RunSegmentCache?.Init();
            // Saving DbName makes DatabaseUpdater.Start migrate this database on the next start.
            ConfigurationHelper.ChangeAppSettings("DbName", newDatabaseName);
            ConfigurationHelper.Save();

            // Runs through the newly registered factory and looks the schema up by name in
            // information_schema.
            var isUtf8 = CheckUtf8(cleanName);
            var checkUtf8Response = GetCheckUtf8Response(cleanName, isUtf8);
            return updateResponse.IsError ? updateResponse : checkUtf8Response;
        }

        /// <summary>
        /// Unlike the other operations, the name is used exactly as given, spaces included.
        /// </summary>
        public DatabaseOperationResponse CheckUtf8(CheckDatabaseRequest request)
        {
            if (string.IsNullOrEmpty(request.DatabaseName))
                return new DatabaseOperationResponse { IsError = true, Message = "Database name is empty." };

            var isUtf8 = CheckUtf8(request.DatabaseName);
            return GetCheckUtf8Response(request.DatabaseName, isUtf8);
        }

        /// <summary>
        /// Creates an empty utf8mb4 database. If CanCopySkaterData is false it only migrates it.
        /// Otherwise it dumps the current database to a temporary file, restores that file into the
        /// new database, migrates, deletes the file and truncates tables with DeleteTables.sql.
        /// </summary>
        public DatabaseOperationResponse CreateNewDatabaseFromCurrent(CreateDatabaseRequest request)
        {
            var cleanName = RemoveSpacesFrom(request.DatabaseName);
            if (string.IsNullOrEmpty(cleanName))
                return new DatabaseOperationResponse { IsError = true, Message = "Database name is empty." };

            cleanName = RemoveIllegalFileNameChars(cleanName);
            if (HasCommandLineSpecialChars(cleanName))
                return new DatabaseOperationResponse { IsError = true, Message = "Database name contains invalid characters." };
            var newDatabaseName = ModifyDatabaseName(cleanName);

            var databases = GetDatabaseNames(new Request());
            // List Contains compares exactly, so a name differing only in case is not treated as
            // existing here.
            if (databases.Names.Contains(newDatabaseName))
                return new DatabaseOperationResponse { IsError = true, Message = $"Database name {newDatabaseName} already exists." };

            CreateDatabase(newDatabaseName);

            DatabaseOperationResponse operationResponse;
            if (request.CanCopySkaterData)
            {
                // A GUID name keeps the temporary dump apart from user backups. GetBackupArguments
                // appends ZIP_TYPE on its own, so the suffix is added here only for the restore
                // and delete that follow.
                var tempBackupFileName = Guid.NewGuid().ToString();
                var backupResponse = BackupDatabaseTablesFromCurrent(databases.Current, tempBackupFileName);
                tempBackupFileName += ZIP_TYPE;
                var restoreResponse = RestoreDatabaseTables(newDatabaseName, tempBackupFileName);
                var updateResponse = DatabaseUpdater.DoUpdate(cleanName);
                // The temporary file is deleted whatever the backup or restore returned.
                DeleteTempBackupFile(tempBackupFileName);
                var truncateResponse = TruncateResultTables(newDatabaseName);
                // Precedence is backup error, then update error, then restore error, then the
                // truncate result. The UTF-8 warning replaces the response only when none of these
                // is an error.
                operationResponse = backupResponse.IsError ? backupResponse :
                                        updateResponse.IsError ? updateResponse :
                                            restoreResponse.IsError ? restoreResponse :
                                                truncateResponse;
            }
            else
            {
                operationResponse = DatabaseUpdater.DoUpdate(cleanName);
            }

            var isUtf8 = CheckUtf8(newDatabaseName);
            var checkUtf8Response = GetCheckUtf8Response(newDatabaseName, isUtf8);
            return operationResponse.IsError ? operationResponse : checkUtf8Response;
        }

        /// <summary>
        /// The comparison with the current database ignores case. The name, with spaces removed,
        /// goes into DROP DATABASE IF EXISTS, so an unknown name still returns success.
        /// </summary>
        public DatabaseOperationResponse DeleteDatabase(DeleteDatabaseRequest request)
        {
            var cleanName = RemoveSpacesFrom(request.DatabaseName);
            if (string.IsNullOrEmpty(cleanName))
                return new DatabaseOperationResponse { IsError = true, Message = "Database name is empty." };

            if (string.Equals(GetCurrentDatabaseName(), cleanName, StringComparison.OrdinalIgnoreCase))
                return new DatabaseOperationResponse { IsError = true, Message = "Cannot delete current database." };

            DeleteDatabase(cleanName);

            return new DatabaseOperationResponse();
        }

        public GetBackupNamesResponse GetBackupNames(Request request)
        {
            // Returns bare file names with the suffix, the form RestoreDatabase expects in
            // FileName.
            var files = Directory.GetFiles(GetBackupDirectoryPath(), $"*{ZIP_TYPE}", SearchOption.TopDirectoryOnly);
            return new GetBackupNamesResponse { Names = files.Select(Path.GetFileName).ToList() };
        }

        public GetCurrentDatabaseNameResponse GetCurrentDatabaseName(Request request)
        {
            return new GetCurrentDatabaseNameResponse { Name = GetCurrentDatabaseName() };
        }

        public GetDatabaseNamesResponse GetDatabaseNames(Request request)
        {
            var sessionFactory = _windsorContainer.Resolve<ISessionFactory>();
            var response = new GetDatabaseNamesResponse { Current = GetCurrentDatabaseName() };

            using (var session = sessionFactory.OpenSession())
            {
                // On MSSQL the system databases are excluded by name. Otherwise SHOW DATABASES
                // drops names ending in "sql" or "schema", such as mysql, information_schema and
                // performance_schema.
                response.Names = ConfigurationHelper.GetAppSettings("DbType").ToLower().Equals("mssql") ?
                    session.CreateSQLQuery("SELECT * FROM master.sys.databases WHERE name NOT IN ('master', 'tempdb', 'model', 'msdb', 'ReportServer', 'ReportServerTempDB')")
                        .AddScalar("name", NHibernate.NHibernateUtil.String).List<string>() :
                    session.CreateSQLQuery("SHOW DATABASES WHERE `Database` NOT LIKE '%sql' AND `Database` NOT LIKE '%schema'")
                        .AddScalar("Database", NHibernate.NHibernateUtil.String).List<string>();
            }

            return response;
        }

        /// <summary>
        /// FileName must be a bare name of an existing file in the Backup folder. The target name
        /// must not exist yet. The method creates it, pipes the decompressed dump into mysql,
        /// migrates it, evicts the current factory's caches and reinitialises RunSegmentCache. The
        /// active database is not switched, and a restore error takes precedence over the update
        /// result.
        /// </summary>
        public DatabaseOperationResponse RestoreDatabase(RestoreDatabaseRequest request)
        {
            var cleanName = RemoveSpacesFrom(request.FileName);
            var newDatabaseName = RemoveSpacesFrom(request.DatabaseName);
            if (string.IsNullOrEmpty(cleanName))
                return new DatabaseOperationResponse { IsError = true, Message = "Restore file name is empty." };

            // Path.GetFileName differs from the input whenever it has a directory part, so
            // "..\x.sql.7z" is refused.
            if (HasCommandLineSpecialChars(cleanName) || cleanName != Path.GetFileName(cleanName))
                return new DatabaseOperationResponse { IsError = true, Message = "Restore file name contains invalid characters." };

            // Checked before illegal characters are stripped, because a stripped quote would
            // otherwise hide a problem from this check.
            if (HasCommandLineSpecialChars(newDatabaseName))
                return new DatabaseOperationResponse { IsError = true, Message = "Database name contains invalid characters." };

            var path = Path.Combine(GetBackupDirectoryPath(), cleanName);
            if (!File.Exists(path))
                return new DatabaseOperationResponse { IsError = true, Message = $"Restore file {path} not exists." };

            newDatabaseName = RemoveIllegalFileNameChars(newDatabaseName);
            var databaseName = ModifyDatabaseName(newDatabaseName);

            var databases = GetDatabaseNames(new Request());
            if (databases.Names.Contains(databaseName))
                return new DatabaseOperationResponse { IsError = true, Message = $"Database name {databaseName} already exists." };

            CreateDatabase(databaseName);
            var arguments = GetRestoreArguments(databaseName, path);
            var dbResponse = GetDatabaseResponse(StartProcess(arguments, "Could not start the database restore."));
            var updateResponse = DatabaseUpdater.DoUpdate(newDatabaseName);
            ClearFactoryCache(_windsorContainer.Resolve<ISessionFactory>());
            RunSegmentCache?.Init();

            return dbResponse.IsError ? dbResponse : updateResponse;
        }

        // === Private helpers ===

        private DatabaseOperationResponse BackupDatabaseTablesFromCurrent(string databaseName, string backupFileName)
        {
            var path = Path.Combine(GetBackupDirectoryPath(), backupFileName);
            var isUtf8 = CheckUtf8(databaseName);
            var arguments = GetBackupArguments(databaseName, path, isUtf8);
            return GetDatabaseResponse(StartProcess(arguments, "Could not start the database backup."));
        }

        /// <summary>
        /// True only when the schema's default character set contains "UTF8" in any case and every
        /// non-null table collation contains it too. "utf8mb4_unicode_ci" passes and
        /// "latin1_swedish_ci" fails. A database that does not exist yields false because no
        /// character-set row comes back. Both names are bound as parameters.
        /// </summary>
        private bool CheckUtf8(string databaseName)
        {
            using var session = _windsorContainer.Resolve<ISessionFactory>().OpenSession();
            var dbCharacterSet = session.CreateSQLQuery("SELECT default_character_set_name as 'CharacterSet' FROM information_schema.SCHEMATA S WHERE SCHEMA_NAME = :databaseName")
                .AddScalar("CharacterSet", NHibernate.NHibernateUtil.String)
                .SetParameter("databaseName", databaseName)
                .List<string>()
                .FirstOrDefault();
            var tableCharacterSets = session.CreateSQLQuery("SELECT TABLE_COLLATION as 'CharacterSets' FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_SCHEMA = :databaseName")
                .AddScalar("CharacterSets", NHibernate.NHibernateUtil.String)
                .SetParameter("databaseName", databaseName)
                .List<string>();

            var isTableCharacterSetUtf8 = true;
            foreach (var characterSet in tableCharacterSets)
            {
                if (characterSet != null && !characterSet.ToUpper().Contains("UTF8"))
                    isTableCharacterSetUtf8 = false;
            }

            return !string.IsNullOrEmpty(dbCharacterSet) && dbCharacterSet.ToUpper().Contains("UTF8") && isTableCharacterSetUtf8;
        }

        /// <summary>
        /// Walks every collection role and entity class known to the factory's metadata and evicts
        /// each from the second-level cache, after clearing cached queries.
        /// </summary>
        private static void ClearFactoryCache(ISessionFactory sessionFactory)
        {
            sessionFactory.EvictQueries();
            foreach (var pair in sessionFactory.GetAllCollectionMetadata())
            {
                sessionFactory.EvictCollection(pair.Key);
            }
            foreach (var pair in sessionFactory.GetAllClassMetadata())
            {
                sessionFactory.EvictEntity(pair.Key);
            }
        }

        private void CreateDatabase(string databaseName)
        {
            using var session = _windsorContainer.Resolve<ISessionFactory>().OpenSession();
            // Doubling backticks keeps the name one quoted identifier, so "a`b" becomes `a``b`.
            // New databases are always utf8mb4.
            session.CreateSQLQuery("CREATE DATABASE IF NOT EXISTS `" + databaseName.Replace("`", "``") + "` CHARACTER SET utf8mb4 COLLATE utf8mb4_unicode_ci").ExecuteUpdate();
        }

        private void DeleteDatabase(string databaseName)
        {
            using var session = _windsorContainer.Resolve<ISessionFactory>().OpenSession();
            session.CreateSQLQuery("DROP DATABASE IF EXISTS `" + databaseName.Replace("`", "``") + "`").ExecuteUpdate();
        }

        private void DeleteTempBackupFile(string backupFileName)
        {
            var path = Path.Combine(GetBackupDirectoryPath(), backupFileName);
            // A missing file is not an error, so a failed backup does not make cleanup throw.
            if (!File.Exists(path))
                return;
            File.Delete(path);
        }

        /// <summary>
        /// Builds one cmd /c line: mysqldump with credentials and host from settings, piped into xz
        /// -9 and redirected to the path plus ZIP_TYPE. For example, database club and path
        /// Backup\x give ... "club" | xz.exe -9 &gt; "Backup\x.sql.7z". Non-UTF-8 databases are
        /// dumped as latin1 with --skip-set-charset, and --add-drop-table and --routines include
        /// table drops and stored routines.
        /// </summary>
        private string GetBackupArguments(string databaseName, string backupFilePath, bool isUtf8)
        {
            var exePath = GetZipExePath();
            var characterSet = isUtf8 ?
                "--default-character-set=utf8mb4" :
                "--default-character-set=latin1 --skip-set-charset";
            var param = "/c " + GetMySqlDumpExe()
                              + " -u" + ConfigurationHelper.GetAppSettings("DbLogin")
                              + " -p" + ConfigurationHelper.GetAppSettings("DbPw")
                              + " -h" + ConfigurationHelper.GetAppSettings("DbAddress")
                              + " --add-drop-table --routines " + characterSet + " \"" + databaseName + "\" | "
                              + exePath + " -9 > \"" + backupFilePath + ZIP_TYPE + "\"";
            return param;
        }

        private string GetBackupDirectoryPath()
        {
            // The folder is created on demand, so every caller can assume it exists.
            var path = Path.Combine(ApplicationEnvironment.ApplicationPhysicalPath, "Backup");
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
            return path;
        }

        private static DatabaseOperationResponse GetCheckUtf8Response(string databaseName, bool isUtf8)
        {
            // Never an error; an empty message means the check passed.
            return new DatabaseOperationResponse { Message = isUtf8 ? string.Empty : $"Database {databaseName} is not UTF8 formatted!" };
        }

        private static string GetCorrectDatabaseName(string databaseName)
        {
            return databaseName;
        }

        /// <summary>
        /// Asks the server which database the registered factory's connection uses, so it reflects
        /// the last switch rather than the DbName setting. It returns null when no row comes back.
        /// </summary>
        private string GetCurrentDatabaseName()
        {
            using var session = _windsorContainer.Resolve<ISessionFactory>().OpenSession();
            return ConfigurationHelper.GetAppSettings("DbType").ToLower().Equals("mssql") ?
                session.CreateSQLQuery("SELECT DB_NAME() as 'Database'").AddScalar("Database", NHibernate.NHibernateUtil.String).List<string>().FirstOrDefault() :
                session.CreateSQLQuery("SELECT DATABASE() as 'Database'").AddScalar("Database", NHibernate.NHibernateUtil.String).List<string>().FirstOrDefault();
        }

        private string GetDatabaseBinPath()
        {
            var databaseBinPath = ConfigurationHelper.GetAppSettings(DATABASE_BIN_PATH);
            return databaseBinPath;
        }

        private static DatabaseOperationResponse GetDatabaseResponse(string errorString)
        {
            var dbResponse = new DatabaseOperationResponse();
            // A null or empty error string from StartProcess means success.
            if (string.IsNullOrEmpty(errorString))
                return dbResponse;

            dbResponse.IsError = true;
            dbResponse.Message = errorString;
            return dbResponse;
        }

        private string GetMySqlDumpExe()
        {
            var databaseBinPath = GetDatabaseBinPath();
            // The full path is quoted because the bin folder may contain spaces.
            return !string.IsNullOrEmpty(databaseBinPath) ?
                $"\"{Path.Combine(databaseBinPath, MY_SQL_DUMP_EXE_NAME)}\"" :
                MY_SQL_DUMP_EXE_NAME;
        }

        private string GetMySqlExe()
        {
            var databaseBinPath = GetDatabaseBinPath();
            return !string.IsNullOrEmpty(databaseBinPath) ?
                $"\"{Path.Combine(databaseBinPath, MY_SQL_EXE_NAME)}\"" :
                MY_SQL_EXE_NAME;
        }

        /// <summary>
        /// xz -dc decompresses to standard output, and the result is piped into mysql for the
        /// target database. The client always uses utf8mb4, whatever character set the dump was
        /// written with.
        /// </summary>
        private string GetRestoreArguments(string databaseName, string backupFilePath)
        {
            var exePath = GetZipExePath();
            var param = "/c " + exePath + " -dc \"" + backupFilePath + "\" | " + GetMySqlExe()
                              + " -u" + ConfigurationHelper.GetAppSettings("DbLogin")
                              + " -p" + ConfigurationHelper.GetAppSettings("DbPw")
                              + " -h" + ConfigurationHelper.GetAppSettings("DbAddress")
                              + " --default-character-set=utf8mb4 \"" + databaseName + "\"";
            return param;
        }

        private string GetZipExePath()
        {
            // Run from the application folder (StartProcess's working directory): a quoted first
            // token with more quotes after it would make cmd strip the wrong quotes on restore.
            var exePath = "xz.exe";
            return exePath;
        }

        private static bool HasCommandLineSpecialChars(string input)
        {
            // True only for non-empty input that contains a double quote, a percent sign or a
            // control character. These would break the double-quoted cmd arguments or be expanded
            // by cmd.
            return !string.IsNullOrEmpty(input) && input.Any(c => c == '"' || c == '%' || char.IsControl(c));
        }

        private static string ModifyDatabaseName(string databaseName)
        {
            return databaseName;
        }

        private static string RemoveIllegalFileNameChars(string input)
        {
            var invalidFileNameChars = Path.GetInvalidFileNameChars();
            // Strips characters rather than rejecting the name; for example, "a/b:c" becomes
            // "abc".
            var nameWithoutInvalidChars = new string(input.Where(c => !invalidFileNameChars.Contains(c)).ToArray());
            return nameWithoutInvalidChars;
        }

        private static string RemoveSpacesFrom(string input)
        {
            // Null becomes an empty string, so the callers' IsNullOrEmpty checks catch both cases.
            // Only the space character is removed; tabs are control characters and are rejected
            // later.
            return !string.IsNullOrEmpty(input) ? input.Replace(" ", string.Empty) : string.Empty;
        }

        private DatabaseOperationResponse RestoreDatabaseTables(string databaseName, string backupFileName)
        {
            var path = Path.Combine(GetBackupDirectoryPath(), backupFileName);
            var arguments = GetRestoreArguments(databaseName, path);
            var processResponse = GetDatabaseResponse(StartProcess(arguments, "Could not start the database restore."));
            return processResponse;
        }

        /// <summary>
        /// Runs the argument line in cmd.exe with the application folder as working directory,
        /// which is where the bare xz.exe is found. It blocks until the process exits. It returns
        /// null on exit code 0; otherwise it returns the exit code with both captured streams,
        /// logged at Info. It returns the given message if Process.Start returns null, and the
        /// exception message if starting throws.
        /// </summary>
        private string StartProcess(string arguments, string message)
        {
            var psi = new ProcessStartInfo
            {
                FileName = "cmd.exe",
                Arguments = arguments,
                WorkingDirectory = ApplicationEnvironment.ApplicationPhysicalPath,
                CreateNoWindow = false,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            try
            {
                using (var process = Process.Start(psi))
                {
                    if (process == null)
                        return message;
                    process.WaitForExit();
                    var exitCode = process.ExitCode;
                    if (exitCode == 0)
                        return null;

                    var output = process.StandardOutput.ReadToEnd();
                    var error = process.StandardError.ReadToEnd();
                    var errorInfo =
                        $"Database management Error return code:{exitCode}\nStandard out:{output}\nStandard error:{error}";
                    Logger?.Info(errorInfo);
                    return errorInfo;
                }
            }
            catch (Exception exception)
            {
                return exception.Message;
            }
        }

        private DatabaseOperationResponse TruncateResultTables(string newDatabaseName)
        {
            // Built by plain concatenation, so ApplicationPhysicalPath must end with a path
            // separator.
            var sqlFilePath = $"{ApplicationEnvironment.ApplicationPhysicalPath}DeleteTables.sql";
            // The SQL file is fed to mysql's standard input through a cmd redirection on the new
            // database.
            var arguments = "/c " + GetMySqlExe()
                              + " -u" + ConfigurationHelper.GetAppSettings("DbLogin")
                              + " -p" + ConfigurationHelper.GetAppSettings("DbPw")
                              + " -h" + ConfigurationHelper.GetAppSettings("DbAddress")
                              + " --default-character-set=utf8mb4 \"" + newDatabaseName + "\" < \"" + sqlFilePath + "\"";
            return GetDatabaseResponse(StartProcess(arguments, "Could not truncate tables."));
        }
    }
}
