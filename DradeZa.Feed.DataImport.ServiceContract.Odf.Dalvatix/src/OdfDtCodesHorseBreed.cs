/*
 * Turns an ODF horse breed codes document into animal specification records. Detect selects the
 * document by the HORSE_BREED header code, and Deserialize stores the parsed Data on the same
 * instance that ImportDocument reads. Each code set with an English description becomes one horse
 * entry in the BREED category. That entry is written through the inherited UpdateOrDelete with
 * CreateOrUpdate, and code sets without English text are skipped.
 */
namespace DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Implementations;

using System.Linq;
using EnsureThat;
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

/// <summary>
/// Implementation for handling the funcitionality of deserializing and interpreting a horse breed codes document.
/// </summary>
public class OdfDtCodesHorseBreed : OdfImplementation<OdfDtCodesHorseBreed>, IBaseDocumentDeserializer<OdfDtCodesHorseBreed>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="OdfDtCodesHorseBreed"/> class.
    /// </summary>
    public OdfDtCodesHorseBreed(IPublisherManager publisherManager,
                                IMessageValidator messageValidator,
                                IOdfDeserializer odfDeserializer,
                                IEventContext eventContext,
                                ILoggingApplicationHandler loggingApplicationHandler)
        : base(publisherManager, messageValidator, odfDeserializer, eventContext, loggingApplicationHandler)
    {
    }

    /// <summary>
    /// Detects the this instance.
    /// </summary>
    /// <param name="fileName">Name of the file.</param>
    /// <param name="header">The header.</param>
    /// <returns></returns>
    public override IBaseDocumentDetectionResult Detect(string fileName, string header)
    {
        // The shared helper checks the header against the single code HORSE_BREED.
        return this.DetectOdfCodes(header, this, new[] { "HORSE_BREED" });
    }

    /// <summary>
    /// Deserializes the document access.
    /// </summary>
    /// <param name="documentData"></param>
    /// <returns></returns>
    public OdfDtCodesHorseBreed Deserialize(System.IO.Stream documentData)
    {
        // The returned object is this instance, now holding Data, and it is the one ImportDocument
        // expects.
        this.Data = this.DeserializeData(documentData);
        return this;
    }

    /// <summary>
    /// Import Olympic Extensions Horse Breed
    /// </summary>
    /// <param name="document">The document.</param>
    /// <returns></returns>
    public override IDocumentImportResult ImportDocument(OdfDtCodesHorseBreed document)
    {
        Ensure.That(document, "document").IsNotNull();
        Ensure.That(document.Data, "Data").IsNotNull();
        // A missing document, Data or Competition throws here before any record is written.
        Ensure.That(document.Data.Root.Competition, "Competition").IsNotNull();

        var documentImportResult = new DocumentImportResult(document);

        // With no items, the result returned has no import entries. Each item is cast to
        // CodeSetType by the foreach.
        foreach (CodeSetType codeSet in document.Data.Root.Competition._Items.AsEmptyInsteadOfNull())
        {
            this.ImportCodeSets(codeSet, documentImportResult);
        }

        return documentImportResult;
    }

    /// <summary>
    /// Writes one AnimalSpecification for a code set, or returns early when the set has no English
    /// description.
    /// </summary>
    private void ImportCodeSets(CodeSetType codeSet, IDocumentImportResult importResult)
    {
        // SingleOrDefault returns null for no ENG entry, which skips the set, and throws for more
        // than one.
        var description = codeSet.Language.SingleOrDefault(p => p.Language == "ENG");
        if (description == null)
        {
            return;
        }

        var mappingDelegate = new MappingDelegateBuilder<AnimalSpecification>(Log);
        // Example: Code "B01" with ENG description "Example breed" maps to SpecieId HORSE,
        // CategoryId "BREED", CodeId "B01" and Description "Example breed". The species is set
        // directly, not through a string mapping.
        mappingDelegate
            .MapUnchecked(p => p.SpecieId = AnimalSpecieKind.HORSE)
            .MapString(p => p.CategoryId, "BREED")
            .MapString(p => p.CodeId, codeSet.Code)
            .MapString(p => p.Description, description.Description);

        // Every breed goes through CreateOrUpdate, and each write adds its outcome to the shared
        // import result.
        this.UpdateOrDelete(mappingDelegate, importResult, CrudState.CreateOrUpdate);
    }
}
