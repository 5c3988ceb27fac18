/*
 * Loads an ODF function category codes document into a process-wide lookup from code to English
 * description; no records are written. Detect selects the document by the FUNCTION_CATEGORY header
 * code, and Deserialize keeps the parsed Data on the instance. ImportDocument rebuilds the static
 * dictionary from that Data. Other code reads the lookup through GetFunctionCategories, which
 * hands back a copy. The import reports a single success result without calling UpdateOrDelete.
 */
namespace DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Implementations;

using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using EnsureThat;
using DradeZa.Feed.DataImport.Builders;
using DradeZa.Feed.DataImport.Infrastructure.Definitions;
using DradeZa.Feed.DataImport.Infrastructure.Extensions;
using DradeZa.Feed.DataImport.Infrastructure.Interfaces;
using DradeZa.Feed.DataImport.Interfaces;
using DradeZa.Feed.DataImport.Models;
using DradeZa.Feed.DataImport.ServiceContract.Builders;
using DradeZa.Feed.DataImport.ServiceContract.Implementations;
using DradeZa.Feed.Extensions.Odf.Interfaces;
using DradeZa.Feed.Extensions.Odf.Dalvatix.Model;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.ResultTypes;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices;
using DradeZa.Feed.Validator.Infrastructure.Interfaces;
using DradeZa.Calvilia.Base.Logging.Interface;

/// <summary>
/// Implementation for handling the funcitionality of deserializing and interpreting a function category codes document.
/// </summary>
public class OdfDtCodesFunctionCategory : OdfImplementation<OdfDtCodesFunctionCategory>, IBaseDocumentDeserializer<OdfDtCodesFunctionCategory>
{
    /// <summary>
    /// This field is static and public, so every instance and every import in the process shares
    /// it. Each import replaces whatever an earlier import stored.
    /// </summary>
    public static ConcurrentDictionary<string, string> _functionCategories = new();
    private readonly string _discipline;
    private readonly ITournamentNodeIdBuilder _nodeIdBuilder;

    /// <summary>
    /// Initializes a new instance of the <see cref="OdfDtCodesFunctionCategory"/> class.
    /// </summary>
    public OdfDtCodesFunctionCategory(IPublisherManager publisherManager,
                                      IMessageValidator messageValidator,
                                      IOdfDeserializer odfDeserializer,
                                      IEventContext eventContext,
                                      ILoggingApplicationHandler loggingApplicationHandler)
        : base(publisherManager, messageValidator, odfDeserializer, eventContext, loggingApplicationHandler)
    {
        // The null-conditional chain leaves _discipline null when the context or its discipline is
        // missing, instead of throwing.
        _discipline = eventContext?.Discipline?.Code;
        _nodeIdBuilder = new TournamentNodeIdBuilder();
    }

    /// <summary>
    /// Detects the this instance.
    /// </summary>
    /// <param name="fileName">Name of the file.</param>
    /// <param name="header">The header.</param>
    /// <returns></returns>
    public override IBaseDocumentDetectionResult Detect(string fileName, string header)
    {
        return this.DetectOdfCodes(header, this, new[] { "FUNCTION_CATEGORY" });
    }

    /// <summary>
    /// Deserializes the document access.
    /// </summary>
    /// <param name="documentData"></param>
    /// <returns></returns>
    public OdfDtCodesFunctionCategory Deserialize(System.IO.Stream documentData)
    {
        this.Data = this.DeserializeData(documentData);
        return this;
    }

    /// <summary>
    /// Import Olympic Extensions Function Category
    /// </summary>
    /// <param name="document">The document.</param>
    /// <returns></returns>
    public override IDocumentImportResult ImportDocument(OdfDtCodesFunctionCategory document)
    {
        Ensure.That(document, "document").IsNotNull();
        Ensure.That(document.Data, "Data").IsNotNull();
        Ensure.That(document.Data.Root.Competition, "Competition").IsNotNull();

        var documentImportResult = new DocumentImportResult(document);

        // Entries are gathered in a local dictionary first. Add throws ArgumentException on a
        // repeated code, so a document listing a code twice fails before the shared lookup is
        // touched.
        var functionCategrories = new Dictionary<string, string>();
        foreach (CodeSetType codeSet in document.Data.Root.Competition._Items.AsEmptyInsteadOfNull())
        {
            var descriptionFromCodes = codeSet.Language.SingleOrDefault(p => p.Language == "ENG");
            // Code sets without an English entry are left out of the lookup. More than one ENG
            // entry makes SingleOrDefault throw.
            if (descriptionFromCodes == null) continue;
            functionCategrories.Add(codeSet.Code, descriptionFromCodes.Description);
        }

        // After Clear, codes absent from this document disappear from the lookup. Until the loop
        // ends, concurrent readers see only the entries added so far.
        _functionCategories.Clear();
        foreach (var key in functionCategrories.Keys)
        {
            // Both the add path and the update path store the description from this document, so
            // the current import always wins for a key.
            _functionCategories.AddOrUpdate(key, functionCategrories[key], (currentKey, oldValue) => functionCategrories[key]);
        }

        // The only result for this import is a success with an empty message list.
        documentImportResult.ImportResults.Add(new ValidationResult(new SuccessResult(), new List<IMessageValidationResult>()));
        return documentImportResult;
    }

    /// <summary>
    /// ToDictionary copies the current entries, so callers can change the returned dictionary
    /// without affecting the shared lookup. Example: after importing code "C1" with description
    /// "Judge", this returns a new dictionary {"C1": "Judge"}.
    /// </summary>
    public static Dictionary<string, string> GetFunctionCategories() => _functionCategories.ToDictionary(k => k.Key, v => v.Value);
}
