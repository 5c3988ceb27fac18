/*
 * Imports weather regions as venue locations of type REGION. Detect matches the "WEATHER_REGION"
 * code, Deserialize fills Data on this instance, and ImportDocument passes one VenueLocation
 * mapping per code set with an English entry to UpdateOrDelete. The ids come from
 * OdfDtCodesVenue.AddRegion, the same helper OdfDtCodesVenueLinks uses for parent ids, so a link's
 * ParentVenueLocationId and the region imported here share one key.
 */
using EnsureThat;
using System.IO;
using System.Linq;
using DradeZa.Feed.DataImport.Builders;
using DradeZa.Feed.DataImport.Infrastructure.Definitions;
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
///     The importer for ODF WEATHER_REGION document 2.6.x
/// </summary>
public class OdfDtCodesWeatherRegion : OdfImplementation<OdfDtCodesWeatherRegion>, IBaseDocumentDeserializer<OdfDtCodesWeatherRegion>
{
    /// <summary>
    ///     Initializes the class
    /// </summary>
    /// <param name="publisherManager">The publisher manager</param>
    /// <param name="messageValidator">The message validator</param>
    /// <param name="odfDeserializer">The deserializer</param>
    /// <param name="eventContext">The event context</param>
    /// <param name="loggingApplicationHandler">The logger singleton</param>
    public OdfDtCodesWeatherRegion(IPublisherManager publisherManager, IMessageValidator messageValidator, IOdfDeserializer odfDeserializer, IEventContext eventContext, ILoggingApplicationHandler loggingApplicationHandler)
        : base(publisherManager, messageValidator, odfDeserializer, eventContext, loggingApplicationHandler)
    {
    }

    /// <inheritdoc />
    public override IBaseDocumentDetectionResult Detect(string fileName, string header)
    {
        return DetectOdfCodes(header, this, "WEATHER_REGION");
    }

    /// <inheritdoc cref="IBaseDocumentDeserializer{OdfDtCodesWeatherRegion}.Deserialize" />
    public OdfDtCodesWeatherRegion Deserialize(Stream documentData)
    {
        Data = DeserializeData(documentData);
        return this;
    }

    /// <inheritdoc cref="IBaseImplementation.ImportDocument" />
    public override IDocumentImportResult ImportDocument(OdfDtCodesWeatherRegion document)
    {
        Ensure.That(document, nameof(document)).IsNotNull();
        Ensure.That(document.Data, nameof(document.Data)).IsNotNull();
        // Only document, Data and Competition are checked, and a null here throws before the
        // result object is created.
        Ensure.That(document.Data.Root.Competition, nameof(document.Data.Root.Competition)).IsNotNull();

        var importResult = new DocumentImportResult(document);

        foreach (CodeSetType codeSet in document.Data.Root.Competition._Items.AsEmptyInsteadOfNull())
            ImportCodeSets(codeSet, importResult);

        return importResult;
    }

    private void ImportCodeSets(CodeSetType codeSet, IDocumentImportResult importResult)
    {
        // Code sets without an "ENG" entry are skipped with no mapping, and more than one such
        // entry makes SingleOrDefault throw.
        var target = codeSet.Language.SingleOrDefault(p => p.Language == "ENG");

        if (null == target)
            return;

        // Region code "R1" becomes id "Region.R1". The prefix keeps region ids apart from the
        // venue, city and cluster ids built by the other OdfDtCodesVenue helpers.
        var venueLocation = new MappingDelegateBuilder<VenueLocation>(Log)
           .MapString(p => p.VenueLocationId, OdfDtCodesVenue.AddRegion(codeSet.Code))
           .MapUnchecked(p => p.Type = VenueLocationTypeKind.REGION)
           .MapIf(p => null == p.Name, p => p.Name = new BaseFormattedName())
           .MapString(p => p.Name.ShortName, target.Description)
           .MapString(p => p.Name.Name, target.Description)
           .MapString(p => p.Name.LongName, target.Description)
            ;

        UpdateOrDelete(venueLocation, importResult);
    }
}
