namespace MelbeVex.Database.Helper
{
    using NHibernate.Cfg;

    /// <summary>
    /// IConfiguration helper for the Hibernate database connections
    /// </summary>
    public interface IConfigurationHelper
    {
        /// <summary>
        /// Build the hibernate configuration for database with name
        /// </summary>
        /// <param name="databaseName">Database name</param>
        /// <returns>Configuration</returns>
        Configuration Build(string databaseName);
    }
}
