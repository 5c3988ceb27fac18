/*
 * Builds an NHibernate Configuration for a named database and caches it on the instance. The
 * "DbType" app setting chooses SQL Server or MySQL; either branch sets the dialect, driver,
 * exception converter and connection provider, then a connection string built from the DbAddress,
 * DbLogin and DbPw settings. Mappings are then compiled from the types of the assembly that holds
 * ExecutedProgram, with every decimal property given precision 10 and scale 2. ConfigurationHelper
 * must be set before Build runs.
 */
using MelbeVex.Infrastructure;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Infrastructure.ExceptionManagement;
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Connection;
using NHibernate.Dialect;
using NHibernate.Driver;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Impl;

namespace MelbeVex.Database.Helper;

public class DatabaseConfigurationHelper : IDatabaseConfigurationHelper
{
    /// <summary>
    /// Starts as null despite its non-nullable type, so Build fails unless this is assigned first.
    /// </summary>
    public IConfigurationHelper ConfigurationHelper { get; set; } = null!;

    /// <summary>
    /// Once set, Build returns this and ignores its databaseName argument.
    /// </summary>
    private Configuration? _config;

    public Configuration Build(string databaseName)
    {
        if (_config != null)
        {
            return _config;
        }

        // This runs after the cache check, so an empty name is rejected only on the first build.
        if (string.IsNullOrEmpty(databaseName))
        {
            throw new DbUpdateException("Database name is empty. Check database name in appsettings.json");
        }

        var dbName = databaseName;

        // The value is lower-cased first, so "MSSQL" or "MsSql" pick SQL Server; any other value,
        // including a misspelt one, falls through to MySQL.
        _config = ConfigurationHelper.GetAppSettings("DbType").ToLower().Equals("mssql")
            ? CreateMsSqlConfiguration(dbName)
            : CreateMySqlConfiguration(dbName);

        // false.ToString() gives "False", which turns off echoing of generated SQL.
        _config.SetProperty("show_sql", false.ToString());

        AddMappingsToConfig(_config);

        return _config;
    }

    private static void AddMappingsToConfig(Configuration config)
    {
        var mapper = new ModelMapper();
        // Runs before each property is mapped; only decimal properties are changed.
        mapper.BeforeMapProperty += delegate(IModelInspector inspector, PropertyPath member,
            IPropertyMapper customizer)
        {
            if (member.LocalMember.GetPropertyOrFieldType() != typeof(decimal))
            {
                return;
            }

            // Precision 10 with scale 2 leaves 8 digits before the point, so 12345678.90 fits but
            // 123456789.00 does not.
            customizer.Precision(10);
            customizer.Scale(2);
        };

        // Every type of the assembly is handed over, and the mapper picks out the mapping classes
        // among them.
        var itemsToMap = typeof(ExecutedProgram).Assembly.GetTypes();
        mapper.AddMappings(itemsToMap);

        // One compiled mapping covers all entities added above, and it is added in a single call.
        var hostMapping = mapper.CompileMappingForAllExplicitlyAddedEntities();
        config.AddMapping(hostMapping);
    }

    private Configuration CreateMsSqlConfiguration(string dbName)
    {
        var config = new Configuration();

        config
            .SetProperty("dialect", typeof(MsSql2012Dialect).AssemblyQualifiedName)
            .SetProperty("connection.driver_class", typeof(MicrosoftDataSqlClientDriver).AssemblyQualifiedName)
            .SetProperty("sql_exception_converter", typeof(MsSqlExceptionConverter).AssemblyQualifiedName)
            .SetProperty("connection.provider", typeof(DriverConnectionProvider).AssemblyQualifiedName);

        // For DbAddress "sqlhost" and dbName "Perf" this gives "Server=sqlhost;User
        // Id=…;Password=…;Initial Catalog=Perf".
        var connString = $"Server={ConfigurationHelper.GetAppSettings("DbAddress")};" +
                         $"User Id={ConfigurationHelper.GetAppSettings("DbLogin")};" +
                         $"Password={ConfigurationHelper.GetAppSettings("DbPw")};" +
                         $"Initial Catalog={dbName}";

        config.SetProperty("connection.connection_string", connString);

        return config;
    }

    private Configuration CreateMySqlConfiguration(string dbName)
    {
        var config = new Configuration();

        config
            .SetProperty("dialect", typeof(MySQL5Dialect).AssemblyQualifiedName)
            .SetProperty("connection.driver_class", typeof(MySqlDataDriver).AssemblyQualifiedName)
            .SetProperty("sql_exception_converter", typeof(MySqlExceptionConverter).AssemblyQualifiedName)
            .SetProperty("connection.provider", typeof(DriverConnectionProvider).AssemblyQualifiedName);

        // Uses the MySQL keywords Uid, Pwd and Database in place of the SQL Server ones.
        var connString = $"Server = {ConfigurationHelper.GetAppSettings("DbAddress")}; " +
                         $"Uid = {ConfigurationHelper.GetAppSettings("DbLogin")}; " +
                         $"Pwd = {ConfigurationHelper.GetAppSettings("DbPw")}; " +
                         $"Database = {dbName}";

        config.SetProperty("connection.connection_string", connString);

        return config;
    }
}
