/*
 * Contract for producing an NHibernate Configuration for a named database.
 */
using NHibernate.Cfg;

namespace MelbeVex.Database.Helper;

public interface IDatabaseConfigurationHelper
{
    Configuration Build(string databaseName);
}
