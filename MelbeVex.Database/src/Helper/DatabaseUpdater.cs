/*
 * Applies Liquibase migrations to a named database by running liquibase.bat from the application
 * folder. It runs once when the container starts the component, for the configured DbName, and
 * again whenever the hub creates, switches or restores a database. Each run first releases
 * changelog locks and then applies Changelog/changelog-master.xml. The JDBC driver and URL follow
 * the DbType setting. Process failures become error responses, and at startup they are raised as
 * DbUpdateException.
 */
using System;
using System.Diagnostics;
using System.IO;
using Castle.Core;
using MelbeVex.Infrastructure.Common;
using ServiceContracts;
using ServiceContracts.Database;

namespace MelbeVex.Database.Helper
{
    public class DatabaseUpdater : IStartable, IDatabaseUpdater
    {
        public IConfigurationHelper ConfigurationHelper { get; set; }
        public ILoggingWrapper Logger { get; set; }
        public ApplicationEnvironment ApplicationEnvironment { get; set; }

        public DatabaseOperationResponse DoUpdate(string databaseName)
        {
            if (string.IsNullOrEmpty(databaseName))
                return new DatabaseOperationResponse { IsError = true, Message = $"Database name empty. No database update possible." };

            var db = databaseName;
            Logger?.Info($"Starting Db Update for {db} on Machine {ConfigurationHelper.GetAppSettings("DbAddress")}");
            var dbParameters = ConfigurationHelper.GetAppSettings("DbType").ToLower().Equals("mssql") ?
                CreateMsSqlParameter(ConfigurationHelper.GetAppSettings("DbAddress"), db) :
                CreateMySqlParameter(ConfigurationHelper.GetAppSettings("DbAddress"), db);

            // The driver strings start and end with a space, so the line reads " --driver=...
            // --url="..." --classpath=... --username=... --password=... " before the command is
            // appended. GetDirectoryName on "C:\App\" gives "C:\App".
            var parameters =
                $"{dbParameters}--classpath={Path.GetDirectoryName(ApplicationEnvironment.ApplicationPhysicalPath)} " +
                $"--username={ConfigurationHelper.GetAppSettings("DbLogin")} " +
                $"--password={ConfigurationHelper.GetAppSettings("DbPw")} ";

            var processParameters = parameters + "releaseLocks";
            var unlockResponse = GetDatabaseResponse(StartProcess(processParameters));

            // The update runs even when releaseLocks failed; the unlock error then takes
            // precedence in the result.
            processParameters = parameters + "--changeLogFile=Changelog/changelog-master.xml update";
            var updateResponse = GetDatabaseResponse(StartProcess(processParameters));

            return !unlockResponse.IsError ? updateResponse : unlockResponse;
        }

        /// <summary>
        /// Called by the container when it starts the component. Throwing here stops startup when
        /// the configured database cannot be migrated.
        /// </summary>
        public void Start()
        {
            var db = ConfigurationHelper.GetAppSettings("DbName");
            var response = DoUpdate(db);
            if (response.IsError)
                throw new DbUpdateException(response.Message);
        }

        public void Stop()
        {
        }

        private static string CreateMsSqlParameter(string dbAddress, string dbName)
        {
            var param = " --driver=com.microsoft.sqlserver.jdbc.SQLServerDriver " +
                        $"--url=\"jdbc:sqlserver://{dbAddress};databaseName={dbName};useUnicode=true;characterEncoding=UTF-8\" ";
            return param;
        }

        private static string CreateMySqlParameter(string dbAddress, string dbName)
        {
            // createDatabaseIfNotExist=true lets a MySQL migration create a missing database; the
            // MSSQL URL has no such option.
            var param = " --driver=com.mysql.jdbc.Driver " +
                        $"--url=\"jdbc:mysql://{dbAddress}/{dbName}?createDatabaseIfNotExist=true&useUnicode=true&characterEncoding=UTF-8\" ";
            return param;
        }

        private static DatabaseOperationResponse GetDatabaseResponse(string errorString)
        {
            var dbResponse = new DatabaseOperationResponse();
            if (string.IsNullOrEmpty(errorString))
                return dbResponse;

            dbResponse.IsError = true;
            dbResponse.Message = errorString;
            return dbResponse;
        }

        /// <summary>
        /// Standard error is read asynchronously while standard output is read to the end, so
        /// neither redirected pipe fills up and stalls the batch file. Only then does it wait for
        /// exit. It returns null on exit code 0 and error text otherwise.
        /// </summary>
        private string StartProcess(string parameters)
        {
            var psi = new ProcessStartInfo
            {
                FileName = $"{ApplicationEnvironment.ApplicationPhysicalPath}liquibase.bat",
                Arguments = parameters,
                CreateNoWindow = true,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            try
            {
                using (var process = Process.Start(psi))
                {
                    if (process == null)
                        return "Could not start Database Update Process.";
                    var errorTask = process.StandardError.ReadToEndAsync();
                    var output = process.StandardOutput.ReadToEnd();
                    var error = errorTask.Result;
                    process.WaitForExit();
                    var exitCode = process.ExitCode;
                    if (exitCode == 0)
                        return null;

                    var errorInfo =
                        $"Database update Error return code:{exitCode}\nStandard out:{output}\nStandard error:{error}";
                    Logger?.Info(errorInfo);
                    return errorInfo;
                }
            }
            catch (Exception exception)
            {
                return exception.Message;
            }
        }
    }
}
