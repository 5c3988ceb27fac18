/*
 * Builds and caches an NHibernate configuration for a named database, targeting MS SQL or MySQL
 * according to the DbType setting. Build checks the cache and validates the name, then hands off
 * to one of two factory methods. Each sets the dialect, driver, exception converter and provider,
 * and a connection string made from the address and credential settings. Build then turns SQL
 * logging off and registers the by-code mappings found in the assembly that holds ExecutedProgram.
 */
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Infrastructure.ExceptionManagement;
using NHibernate.Cfg;
using NHibernate.Connection;
using NHibernate.Dialect;
using NHibernate.Driver;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Impl;
using System;
using System.Reflection;

namespace MelbeVex.Database.Helper
{
    /// <summary>
    /// Configuration of database.
    /// </summary>
    public class ConfigurationHelper : IConfigurationHelper
    {
        /// <summary>
        /// Holds the first configuration built; it is kept for the life of this instance.
        /// </summary>
        private Configuration _config;

        /// <summary>
        /// Method for building configuration. If it already exists it will just return that configuration
        /// </summary>
        /// <param name="databaseName">Name of database to connect</param>
        /// <returns>NHibernate configuration</returns>
        public Configuration Build(string databaseName)
        {
            // The cache is checked before the name, so a later call with a different or empty name
            // still gets the first database's configuration.
            if (_config != null)
                return _config;

            if (string.IsNullOrEmpty(databaseName))
                throw new DbUpdateException("Database name is empty. Check database name in machine.config");

            var dbName = databaseName;
            // The lowercased comparison makes "MSSQL" and "MsSql" both select MS SQL; any other
            // value falls through to MySQL.
            _config = Properties.Settings.Default.DbType.ToLower().Equals("mssql") ? CreateMsSqlConfiguration(dbName) : CreateMySqlConfiguration(dbName);
            _config.SetProperty("show_sql", false.ToString());
            AddMappingsToConfig(_config);

            return _config;
        }

        private static void AddMappingsToConfig(Configuration config)
        {
            var mapper = new ModelMapper();
            // Gives every decimal property or field precision 10 and scale 2, so the largest
            // storable value is 99999999.99.
            mapper.BeforeMapProperty += delegate (IModelInspector inspector, PropertyPath member, IPropertyMapper customizer)
            {
                if (member.LocalMember.GetPropertyOrFieldType() != typeof(decimal))
                    return;

                customizer.Precision(10);
                customizer.Scale(2);
            };

            // Passes every type in that assembly; AddMappings keeps only the class-mapping types
            // among them.
            mapper.AddMappings(typeof(ExecutedProgram).Assembly.GetTypes());
            config.AddMapping(mapper.CompileMappingForAllExplicitlyAddedEntities());
        }

        private static Configuration CreateMsSqlConfiguration(string dbName)
        {
            var config = new Configuration();

            config.SetProperty("dialect", typeof(MsSql2012Dialect).AssemblyQualifiedName)
                .SetProperty("connection.driver_class", typeof(SqlClientDriver).AssemblyQualifiedName)
                .SetProperty("sql_exception_converter", typeof(MsSqlExceptionConverter).AssemblyQualifiedName)
                .SetProperty("connection.provider", typeof(DriverConnectionProvider).AssemblyQualifiedName);

            // Uses MS SQL connection keywords, with the database name as Initial Catalog.
            var connectionString = "Server=" + Properties.Settings.Default.DbAddress +
                ";User Id=" + Properties.Settings.Default.DbLogin +
                ";Password=" + Properties.Settings.Default.DbPw +
                ";Initial Catalog=" + dbName;
            config.SetProperty("connection.connection_string", connectionString);

            return config;
        }

        private static Configuration CreateMySqlConfiguration(string dbName)
        {
            var config = new Configuration();

            config.SetProperty("dialect", typeof(MySQL5Dialect).AssemblyQualifiedName)
                .SetProperty("connection.driver_class", typeof(MySqlDataDriver).AssemblyQualifiedName)
                .SetProperty("sql_exception_converter", typeof(MySqlExceptionConverter).AssemblyQualifiedName)
                .SetProperty("connection.provider", typeof(DriverConnectionProvider).AssemblyQualifiedName);

            // Uses MySQL connection keywords (Uid, Pwd, Database) for the same settings.
            var connectionString = "Server = " + Properties.Settings.Default.DbAddress +
                "; Uid = " + Properties.Settings.Default.DbLogin +
                "; Pwd = " + Properties.Settings.Default.DbPw +
                "; Database = " + dbName;
            config.SetProperty("connection.connection_string", connectionString);

            return config;
        }
    }
}
