using EnsureThat;
using System.IO;
using System.Linq;
using DradeZa.Feed.DataImport.Builders;
using DradeZa.Feed.DataImport.Infrastructure.Extensions;
using DradeZa.Feed.DataImport.Infrastructure.Interfaces;
using DradeZa.Feed.DataImport.Interfaces;
using DradeZa.Feed.DataImport.Models;
using DradeZa.Feed.Extensions.Odf.Interfaces;
using DradeZa.Feed.Extensions.Odf.Dalvatix.Model;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices;
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.Validator.Infrastructure.Interfaces;
using DradeZa.Calvilia.Base.Logging.Interface;

namespace DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Implementations;

/// <summary>
///     The importer for ODF VEN_LINKS_CDS document 2.6.x
/// </summary>
public class OdfDtCodesVenueLinks : OdfImplementation<OdfDtCodesVenueLinks>, IBaseDocumentDeserializer<OdfDtCodesVenueLinks>
{
    /// <summary>
    ///     Initializes the class
    /// </summary>
    /// <param name="publisherManager">The publisher manager</param>
    /// <param name="messageValidator">The message validator</param>
    /// <param name="odfDeserializer">The deserializer</param>
    /// <param name="eventContext">The event context</param>
    /// <param name="loggingApplicationHandler">The logger singleton</param>
    public OdfDtCodesVenueLinks(IPublisherManager publisherManager, IMessageValidator messageValidator, IOdfDeserializer odfDeserializer, IEventContext eventContext, ILoggingApplicationHandler loggingApplicationHandler)
        : base(publisherManager, messageValidator, odfDeserializer, eventContext, loggingApplicationHandler)
    {
    }

    /// <inheritdoc />
    public override IBaseDocumentDetectionResult Detect(string fileName, string header)
    {
        // Claims only headers tagged "VENUE_LINKS", which is a separate tag from the venue
        // importer's "VENUE".
        return DetectOdfCodes(header, this, "VENUE_LINKS");
    }

    /// <inheritdoc cref="IBaseDocumentDeserializer{OdfDtCodesVenueLinks}.Deserialize" />
    public OdfDtCodesVenueLinks Deserialize(Stream documentData)
    {
        // The parsed document is kept on this instance, which is then returned as the document to
        // import.
        Data = DeserializeData(documentData);
        return this;
    }

    /// <inheritdoc cref="IBaseImplementation.ImportDocument" />
    public override IDocumentImportResult ImportDocument(OdfDtCodesVenueLinks document)
    {
        // These checks throw before any link is built. Root itself is not checked.
        Ensure.That(document, nameof(document)).IsNotNull();
        Ensure.That(document.Data, nameof(document.Data)).IsNotNull();
        Ensure.That(document.Data.Root.Competition, nameof(document.Data.Root.Competition)).IsNotNull();

        var importResult = new DocumentImportResult(document);

        // A missing item list is treated as empty, so nothing is imported.
        foreach (CodeSetType codeSet in document.Data.Root.Competition._Items.AsEmptyInsteadOfNull())
            ImportCodeSets(codeSet, importResult);

        return importResult;
    }

    private void ImportCodeSets(CodeSetType codeSet, IDocumentImportResult importResult)
    {
        // Throws if a code set has more than one English entry. Unlike the other importers, a
        // missing English entry does not skip the link.
        _ = codeSet.Language.SingleOrDefault(p => p.Language == "ENG");

        // Code and Region get the same prefixes as the venue and weather region importers, so
        // venue "ABC" in region "R1" links "Venue.ABC" to "Region.R1".
        var relation = new MappingDelegateBuilder<Rel_VenueLocation_VenueLocation>(Log)
           .MapString(p => p.VenueLocationId, OdfDtCodesVenue.AddVenue(codeSet.Code))
           .MapString(p => p.ParentVenueLocationId, OdfDtCodesVenue.AddRegion(codeSet.Region))
            ;

        UpdateOrDelete(relation, importResult);
    }
}
