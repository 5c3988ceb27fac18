/*
 * Holds the settings an importer is built from. ImplementingAssemblies starts as an empty list
 * that cannot be replaced, so callers add to it. The logging handler, GeneralOdfMappingAssembly,
 * publisher manager, message validator, document validator factory and event context are plain
 * settable references. None of them is checked or defaulted here, so any that are never set stay
 * null.
 */
using System.Collections.Generic;
using System.Reflection;
using DradeZa.Feed.DataImport.Infrastructure.Interfaces;
using DradeZa.Feed.DataImport.Interfaces;
using DradeZa.Feed.Extensions.Odf;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices;
using DradeZa.Feed.Validator.Infrastructure.Interfaces;
using DradeZa.Calvilia.Base.Logging.Interface;

namespace DradeZa.Feed.DataImport.ServiceContract.Definitions
{
    public class ImporterConfiguration : I_ImporterConfiguration, IBaseImporterConfiguration
    {
        public IList<Assembly> ImplementingAssemblies { get; } = new List<Assembly>();

        public ILoggingApplicationHandler LoggingApplicationHandler { get; set; }

        public Assembly GeneralOdfMappingAssembly { get; set; }

        public IPublisherManager PublisherManager { get; set; }

        public IMessageValidator MessageValidator { get; set; }

        public IDocumentValidatorFactory DocumentValidatorFactory { get; set; }

        public IEventContext EventContext { get; set; }
    }
}
