using EnsureThat;
using System;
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
///     The importer for ODF VEN_CDS document 2.6.x
/// </summary>
public class OdfDtCodesVenue : OdfImplementation<OdfDtCodesVenue>, IBaseDocumentDeserializer<OdfDtCodesVenue>
{
    /// <summary>
    ///     Initializes the class
    /// </summary>
    /// <param name="publisherManager">The publisher manager</param>
    /// <param name="messageValidator">The message validator</param>
    /// <param name="odfDeserializer">The deserializer</param>
    /// <param name="eventContext">The event context</param>
    /// <param name="loggingApplicationHandler">The logger singleton</param>
    public OdfDtCodesVenue(IPublisherManager publisherManager, IMessageValidator messageValidator, IOdfDeserializer odfDeserializer, IEventContext eventContext, ILoggingApplicationHandler loggingApplicationHandler)
        : base(publisherManager, messageValidator, odfDeserializer, eventContext, loggingApplicationHandler)
    {
    }

    /// <inheritdoc />
    public override IBaseDocumentDetectionResult Detect(string fileName, string header)
    {
        // Claims only code-list headers tagged "VENUE". Each venue-family importer passes its own
        // tag, so detection stays unambiguous only while the tags differ.
        return DetectOdfCodes(header, this, "VENUE");
    }

    /// <inheritdoc cref="IBaseDocumentDeserializer{OdfDtCodesVenue}.Deserialize" />
    public OdfDtCodesVenue Deserialize(Stream documentData)
    {
        // The parsed document is kept on this instance and the instance itself is returned, so the
        // same object is later handed to ImportDocument as its document argument.
        Data = DeserializeData(documentData);
        return this;
    }

    /// <inheritdoc cref="IBaseImplementation.ImportDocument" />
    public override IDocumentImportResult ImportDocument(OdfDtCodesVenue document)
    {
        // These checks throw before any record is built. Root itself is not checked, so the
        // Competition check assumes Root is present.
        Ensure.That(document, nameof(document)).IsNotNull();
        Ensure.That(document.Data, nameof(document.Data)).IsNotNull();
        Ensure.That(document.Data.Root.Competition, nameof(document.Data.Root.Competition)).IsNotNull();

        var importResult = new DocumentImportResult(document);

        // A missing item list is treated as empty, so a document with no code sets imports nothing
        // and still returns an empty result.
        foreach (CodeSetType codeSet in document.Data.Root.Competition._Items.AsEmptyInsteadOfNull())
            ImportCodeSets(codeSet, importResult);

        return importResult;
    }

    /// <summary>
    /// Imports one venue code as a venue location plus two parent links, one to a city and one to a
    /// cluster, both keyed by the same region code.
    /// </summary>
    private void ImportCodeSets(CodeSetType codeSet, IDocumentImportResult importResult)
    {
        // SingleOrDefault throws if a code set carries more than one English entry. None yields
        // null and the code set is skipped.
        var target = codeSet.Language.SingleOrDefault(p => p.Language == "ENG");

        // Code sets without an English description produce no venue and no links.
        if (null == target)
            return;

        // The id gets the "Venue." prefix, so code "ABC" becomes "Venue.ABC". Any other importer
        // that refers to this venue must apply the same prefix. Name and ShortName both take the
        // short description. Type "O", in any case, marks the venue outdoor; anything else,
        // including null, marks it indoor.
        var venueLocation = new MappingDelegateBuilder<VenueLocation>(Log)
           .MapString(p => p.VenueLocationId, AddVenue(codeSet.Code))
           .MapIf(p => null == p.Name, p => p.Name = new BaseFormattedName())
           .MapString(p => p.Name.Name, target.Description)
           .MapString(p => p.Name.ShortName, target.Description)
           .MapString(p => p.Name.LongName, target.LongDescription)
           .MapUnchecked(p => p.IsOutdoor = "O".Equals(codeSet.Type, StringComparison.InvariantCultureIgnoreCase))
           .MapUnchecked(p => p.Type = VenueLocationTypeKind.VENUE)
           .MapUnchecked(p => p.IsCompetition = codeSet.Competition.IsTruth())
            ;

        UpdateOrDelete(venueLocation, importResult);

        // The parent ids are derived from the region code. Region "XYZ" gives "City.XYZ" here and
        // "Cluster.XYZ" in the second link.
        var relation = new MappingDelegateBuilder<Rel_VenueLocation_VenueLocation>(Log);
        relation
           .MapString(p => p.VenueLocationId, AddVenue(codeSet.Code))
           .MapString(p => p.ParentVenueLocationId, AddCity(codeSet.Region))
            ;

        UpdateOrDelete(relation, importResult);

        // The same builder instance is mapped again with the cluster parent and then submitted as
        // a second relation.
        relation
           .MapString(p => p.VenueLocationId, AddVenue(codeSet.Code))
           .MapString(p => p.ParentVenueLocationId, AddCluster(codeSet.Region))
            ;

        UpdateOrDelete(relation, importResult);
    }

    /// <summary>
    ///     Generates a venue location id for the Point type
    /// </summary>
    /// <param name="venueLocationId">The venue id</param>
    public static string AddPoint(string venueLocationId)
    {
        // Plain prefixing: "123" becomes "Point.123". No separator escaping is done, so a dot
        // inside the id stays as part of the id.
        return $"Point.{venueLocationId}";
    }

    /// <summary>
    ///     Generates a venue location id for the WeatherPoint type
    /// </summary>
    /// <param name="venueLocationId">The venue id</param>
    public static string AddWeatherPoint(string venueLocationId)
    {
        // "123" becomes "WPoint.123", which keeps weather points apart from ordinary points that
        // share the same code.
        return $"WPoint.{venueLocationId}";
    }

    /// <summary>
    ///     Generates a venue location id for the document sub code type
    /// </summary>
    /// <param name="documentSubCode">The document Sub Code</param>
    /// <param name="venueLocationId">The venue id</param>
    public static string AddPoint(string documentSubCode, string venueLocationId)
    {
        // The sub code goes between the prefix and the id. Sub code "S1" and id "123" give
        // "Point.S1.123".
        return AddPoint($"{documentSubCode}.{venueLocationId}");
    }

    /// <summary>
    ///     Generates a venue location id for the location type
    /// </summary>
    /// <param name="venueLocationId">The venue id</param>
    public static string AddLocation(string venueLocationId)
    {
        return $"Location.{venueLocationId}";
    }

    /// <summary>
    ///     Generates a venue location id for the venue type
    /// </summary>
    /// <param name="venueLocationId">The venue id</param>
    public static string AddVenue(string venueLocationId)
    {
        // Used both for the venue record and for its links, so the two ids always match.
        return $"Venue.{venueLocationId}";
    }

    /// <summary>
    ///     Generates a venue location id for the city type
    /// </summary>
    /// <param name="venueLocationId">The venue id</param>
    public static string AddCity(string venueLocationId)
    {
        return $"City.{venueLocationId}";
    }

    /// <summary>
    ///     Generates a venue location id for the cluster type
    /// </summary>
    /// <param name="venueLocationId">The venue id</param>
    public static string AddCluster(string venueLocationId)
    {
        return $"Cluster.{venueLocationId}";
    }

    /// <summary>
    ///     Generates a venue location id for the region type
    /// </summary>
    /// <param name="venueLocationId">The venue id</param>
    public static string AddRegion(string venueLocationId)
    {
        // Shared with the weather region importer, which builds "Region.{code}" ids through this
        // method.
        return $"Region.{venueLocationId}";
    }
}
