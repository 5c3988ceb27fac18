/*
 * Imports snow and ice condition codes into SnowCondition records. Detect accepts a header
 * carrying either "WTHR_SNOW" or "WEATHER_COND_SNOW", Deserialize fills Data on this same
 * instance, and ImportDocument sends one mapping per code set that has an English entry to
 * UpdateOrDelete. The flow matches the weather condition importer apart from the target type and
 * the id field.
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
///     The importer for ODF WTHR_SNOW document 2.6.x
/// </summary>
public class OdfDtCodesWeatherSnow : OdfImplementation<OdfDtCodesWeatherSnow>, IBaseDocumentDeserializer<OdfDtCodesWeatherSnow>
{
    /// <summary>
    ///     Initializes the class
    /// </summary>
    /// <param name="publisherManager">The publisher manager</param>
    /// <param name="messageValidator">The message validator</param>
    /// <param name="odfDeserializer">The deserializer</param>
    /// <param name="eventContext">The event context</param>
    /// <param name="loggingApplicationHandler">The logger singleton</param>
    public OdfDtCodesWeatherSnow(IPublisherManager publisherManager, IMessageValidator messageValidator, IOdfDeserializer odfDeserializer, IEventContext eventContext, ILoggingApplicationHandler loggingApplicationHandler)
        : base(publisherManager, messageValidator, odfDeserializer, eventContext, loggingApplicationHandler)
    {
    }

    /// <inheritdoc />
    public override IBaseDocumentDetectionResult Detect(string fileName, string header)
    {
        // Both codes are handed to DetectOdfCodes in one call, so the header is checked against
        // either name for this importer.
        return DetectOdfCodes(header, this, "WTHR_SNOW", "WEATHER_COND_SNOW");
    }

    /// <inheritdoc cref="IBaseDocumentDeserializer{OdfDtCodesWeatherSnow}.Deserialize" />
    public OdfDtCodesWeatherSnow Deserialize(Stream documentData)
    {
        Data = DeserializeData(documentData);
        return this;
    }

    /// <inheritdoc cref="IBaseImplementation.ImportDocument" />
    public override IDocumentImportResult ImportDocument(OdfDtCodesWeatherSnow document)
    {
        Ensure.That(document, nameof(document)).IsNotNull();
        Ensure.That(document.Data, nameof(document.Data)).IsNotNull();
        Ensure.That(document.Data.Root.Competition, nameof(document.Data.Root.Competition)).IsNotNull();

        // The result is created only after the checks pass, and it is passed to every
        // UpdateOrDelete call made in the loop below.
        var importResult = new DocumentImportResult(document);

        foreach (CodeSetType codeSet in document.Data.Root.Competition._Items.AsEmptyInsteadOfNull())
            ImportCodeSets(codeSet, importResult);

        return importResult;
    }

    private void ImportCodeSets(CodeSetType codeSet, IDocumentImportResult importResult)
    {
        // A code set whose Language collection has no "ENG" item yields null and is left out. Two
        // "ENG" items make SingleOrDefault throw, and that exception leaves ImportDocument and
        // stops the whole import.
        var target = codeSet.Language.SingleOrDefault(p => p.Language == "ENG");

        if (null == target)
            return;

        // The code goes unprefixed into SnowIceConditionId and the English Description goes into
        // Description. No other field of SnowCondition is set here.
        var venueLocation = new MappingDelegateBuilder<SnowCondition>(Log)
           .MapString(p => p.SnowIceConditionId, codeSet.Code)
           .MapString(p => p.Description, target.Description)
            ;

        UpdateOrDelete(venueLocation, importResult);
    }
}
