/*
 * Declares importer configuration: a logging handler, a general mapping assembly and a list of
 * implementing assemblies, all exposed as read-only properties.
 */
using System.Collections.Generic;
using System.Reflection;
using DradeZa.Calvilia.Base.Logging.Interface;

namespace DradeZa.Feed.DataImport.Infrastructure.Interfaces
{
    public interface IBaseImporterConfiguration
    {
        /// <summary>
        /// Gets an instance of the LoggingApplicationHandler.
        /// </summary>
        ILoggingApplicationHandler LoggingApplicationHandler { get; }

        Assembly GeneralOdfMappingAssembly { get; }

        IList<Assembly> ImplementingAssemblies { get; }
    }
}
