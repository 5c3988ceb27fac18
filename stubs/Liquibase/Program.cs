// Stands in for the Liquibase tool (not served). Understands the calls MelbeVex.Database's DatabaseUpdater
// makes: --url=jdbc:mysql://host[:port]/db[?createDatabaseIfNotExist=true...] --username
// --password --classpath [--changeLogFile=...] and the commands "releaseLocks" and "update".
// A changelog holds <include file=.../> and <changeSet id author> with <sql> or <sqlFile path>;
// each changeSet runs once, recorded in DATABASECHANGELOG, through the mariadb client.
using System.Diagnostics;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;

namespace Liquibase;

internal static class Program
{
    private const string CHANGELOG_TABLE = "CREATE TABLE IF NOT EXISTS DATABASECHANGELOG (ID VARCHAR(255) NOT NULL, AUTHOR VARCHAR(255) NOT NULL, FILENAME VARCHAR(255) NOT NULL, DATEEXECUTED DATETIME NOT NULL, ORDEREXECUTED INT NOT NULL, EXECTYPE VARCHAR(10) NOT NULL, MD5SUM VARCHAR(35), DESCRIPTION VARCHAR(255), COMMENTS VARCHAR(255), TAG VARCHAR(255), LIQUIBASE VARCHAR(20), CONTEXTS VARCHAR(255), LABELS VARCHAR(255), DEPLOYMENT_ID VARCHAR(10));";
    private const string LOCK_TABLE = "CREATE TABLE IF NOT EXISTS DATABASECHANGELOGLOCK (ID INT NOT NULL, LOCKED TINYINT(1) NOT NULL, LOCKGRANTED DATETIME NULL, LOCKEDBY VARCHAR(255) NULL, CONSTRAINT PK_DATABASECHANGELOGLOCK PRIMARY KEY (ID)); INSERT IGNORE INTO DATABASECHANGELOGLOCK (ID, LOCKED) VALUES (1, 0);";

    private static int Main(string[] args)
    {
        try
        {
            var options = args.Where(a => a.StartsWith("--")).Select(a => a.Substring(2).Split('=', 2))
                .ToDictionary(p => p[0], p => p.Length > 1 ? p[1] : "", StringComparer.OrdinalIgnoreCase);
            var command = args.LastOrDefault(a => !a.StartsWith("--"));
            var db = Database.FromUrl(Get(options, "url"), Get(options, "username"), Get(options, "password"));
            db.Prepare();

            switch (command)
            {
                case "releaseLocks":
                    db.Run("UPDATE DATABASECHANGELOGLOCK SET LOCKED = 0, LOCKGRANTED = NULL, LOCKEDBY = NULL WHERE ID = 1;");
                    Console.WriteLine("Successfully released all database change log locks");
                    return 0;
                case "update":
                    var classpath = options.TryGetValue("classpath", out var cp) ? cp : "";
                    Update(db, classpath, Get(options, "changeLogFile"));
                    Console.WriteLine("Liquibase: Update has been successful.");
                    return 0;
                default:
                    Console.Error.WriteLine($"Unknown command '{command}'. Known: update, releaseLocks.");
                    return 1;
            }
        }
        catch (Exception ex)
        {
            Console.Error.WriteLine("Unexpected error running Liquibase: " + ex.Message);
            return 1;
        }
    }

    private static string Get(Dictionary<string, string> options, string name)
    {
        return options.TryGetValue(name, out var value) && value.Length > 0
            ? value
            : throw new ArgumentException($"Missing --{name}.");
    }

    /// <summary>
    /// Unlike Liquibase, update never takes the DATABASECHANGELOGLOCK lock, so a lock that is set
    /// does not stop it. It also never compares the stored MD5SUM of a changeSet that has already
    /// run, so a changed changeSet is skipped silently, where Liquibase fails validation.
    /// </summary>
    private static void Update(Database db, string classpath, string changeLogFile)
    {
        var changeSets = new List<ChangeSet>();
        Read(classpath, Resolve(classpath, changeLogFile), changeLogFile, changeSets);

        var applied = db.Query("SELECT CONCAT(ID, ':', AUTHOR, ':', FILENAME) FROM DATABASECHANGELOG;").ToHashSet();
        var order = db.Query("SELECT COUNT(*) FROM DATABASECHANGELOG;").Select(int.Parse).FirstOrDefault();
        foreach (var changeSet in changeSets.Where(c => !applied.Contains($"{c.Id}:{c.Author}:{c.FileName}")))
        {
            order++;
            // The record is written in the same client run, after the change, so a failing change
            // stops the client before it is recorded.
            var record = "INSERT INTO DATABASECHANGELOG (ID, AUTHOR, FILENAME, DATEEXECUTED, ORDEREXECUTED, EXECTYPE, MD5SUM, DESCRIPTION, LIQUIBASE) VALUES ("
                         + $"{Quote(changeSet.Id)}, {Quote(changeSet.Author)}, {Quote(changeSet.FileName)}, NOW(), {order}, 'EXECUTED', {Quote(changeSet.Checksum)}, 'sql', 'stand-in');";
            db.Run(changeSet.Sql + "\n;\n" + record);
        }
    }

    private static string Resolve(string classpath, string file)
    {
        if (Path.IsPathRooted(file) || string.IsNullOrEmpty(classpath))
            return Path.GetFullPath(file);
        var inClasspath = Path.Combine(classpath, file);
        return File.Exists(inClasspath) ? inClasspath : Path.GetFullPath(file);
    }

    private static void Read(string classpath, string path, string logicalName, List<ChangeSet> changeSets)
    {
        if (!File.Exists(path))
            throw new FileNotFoundException($"The file {logicalName} was not found in the classpath.");

        var directory = Path.GetDirectoryName(path)!;
        var logicalDirectory = Path.GetDirectoryName(logicalName) ?? "";
        foreach (var element in XDocument.Load(path).Root!.Elements())
        {
            // Root elements other than include and changeSet, such as includeAll or property, are
            // skipped without effect, whereas Liquibase acts on them.
            switch (element.Name.LocalName)
            {
                case "include":
                    var file = (string)element.Attribute("file")!;
                    var relative = (string)element.Attribute("relativeToChangelogFile") == "true";
                    Read(classpath, relative ? Path.Combine(directory, file) : Resolve(classpath, file),
                        relative ? Path.Combine(logicalDirectory, file) : file, changeSets);
                    break;
                case "changeSet":
                    var sql = new StringBuilder();
                    // Each child's SQL is appended in order. An sqlFile path is always resolved
                    // against this changelog's folder, whereas Liquibase uses the classpath unless
                    // relativeToChangelogFile is true. Any child other than sql, sqlFile or
                    // comment throws here, including Liquibase's rollback and preConditions and
                    // typed changes such as createTable.
                    foreach (var change in element.Elements())
                    {
                        if (change.Name.LocalName == "sql")
                            sql.AppendLine(change.Value);
                        else if (change.Name.LocalName == "sqlFile")
                            sql.AppendLine(File.ReadAllText(Path.Combine(directory, (string)change.Attribute("path")!)));
                        else if (change.Name.LocalName != "comment")
                            throw new NotSupportedException($"Change type '{change.Name.LocalName}' in changeSet {element.Attribute("id")} is not supported; use sql or sqlFile.");
                    }
                    changeSets.Add(new ChangeSet((string)element.Attribute("id")!, (string)element.Attribute("author")!, logicalName, sql.ToString()));
                    break;
            }
        }
    }

    private static string Quote(string value)
    {
        return "'" + value.Replace("\\", "\\\\").Replace("'", "''") + "'";
    }

    private sealed record ChangeSet(string Id, string Author, string FileName, string Sql)
    {
        public string Checksum => "9:" + Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(Sql))).ToLowerInvariant();
    }

    private sealed class Database
    {
        private string _host = "";
        private string _port = "3306";
        private string _name = "";
        private bool _createIfMissing;
        private string _user = "";
        private string _password = "";

        public static Database FromUrl(string url, string user, string password)
        {
            const string prefix = "jdbc:mysql://";
            if (!url.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                throw new NotSupportedException($"Only {prefix} urls are supported, not '{url}'.");
            var rest = url.Substring(prefix.Length);
            var query = rest.Contains('?') ? rest.Substring(rest.IndexOf('?') + 1) : "";
            rest = rest.Split('?')[0];
            var hostPort = rest.Split('/', 2)[0].Split(':');
            var db = new Database
            {
                _host = hostPort[0],
                _name = rest.Contains('/') ? rest.Split('/', 2)[1] : "",
                _createIfMissing = query.Split('&').Contains("createDatabaseIfNotExist=true", StringComparer.OrdinalIgnoreCase),
                _user = user,
                _password = password
            };
            if (hostPort.Length > 1)
                db._port = hostPort[1];
            if (db._name.Length == 0)
                throw new ArgumentException($"No database name in '{url}'.");
            return db;
        }

        public void Prepare()
        {
            if (_createIfMissing)
                Client(null, $"CREATE DATABASE IF NOT EXISTS `{_name.Replace("`", "``")}` CHARACTER SET utf8mb4 COLLATE utf8mb4_unicode_ci;", false);
            Run(CHANGELOG_TABLE + LOCK_TABLE);
        }

        public void Run(string sql)
        {
            Client(_name, sql, false);
        }

        public IEnumerable<string> Query(string sql)
        {
            return Client(_name, sql, true).Split('\n', StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Statements go through the mariadb command-line client, which must be on PATH. Liquibase
        /// itself connects through the JDBC driver found on --classpath, which this stub uses only
        /// to locate changelog files.
        /// </summary>
        private string Client(string database, string sql, bool batch)
        {
            var psi = new ProcessStartInfo("mariadb")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false
            };
            foreach (var arg in new[] { "--protocol=TCP", "-h", _host, "-P", _port, "-u", _user, "--default-character-set=utf8mb4" })
                psi.ArgumentList.Add(arg);
            if (batch)
            {
                psi.ArgumentList.Add("-N");
                psi.ArgumentList.Add("-B");
            }
            if (database != null)
                psi.ArgumentList.Add(database);
            psi.Environment["MYSQL_PWD"] = _password;

            using var process = Process.Start(psi)!;
            var output = process.StandardOutput.ReadToEndAsync();
            var error = process.StandardError.ReadToEndAsync();
            try
            {
                process.StandardInput.Write(sql);
                process.StandardInput.Close();
            }
            catch (IOException)
            {
                // The client stopped before reading its input (e.g. a refused login); its error
                // output says why.
            }
            process.WaitForExit();
            if (process.ExitCode != 0)
                throw new InvalidOperationException(error.Result.Trim());
            return output.Result;
        }
    }
}
