using DradeZa.Feed.DataImport.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices;
using DradeZa.Feed.Validator.Infrastructure.Interfaces;

namespace DradeZa.Feed.DataImport.Interfaces
{
  /// <summary>
  /// This interface provides the configuration for the importer.
  /// </summary>
  public interface I_ImporterConfiguration : IBaseImporterConfiguration
  {
    #region public methods

    /// <summary>
    /// Gets the PublisherManager for the importer.
    /// </summary>
    IPublisherManager PublisherManager { get; }

    /// <summary>
    /// Gets the MessageValidator for the importer.
    /// </summary>
    IMessageValidator MessageValidator { get; }

    /// <summary>
    /// Gets the DocumentValidatorFactory for the importer.
    /// </summary>
    IDocumentValidatorFactory DocumentValidatorFactory { get; }

    /// <summary>
    /// Gets the EventContext for the importer.
    /// </summary>
    IEventContext EventContext { get;  }

    #endregion
  }
}
