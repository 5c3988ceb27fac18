/*
 * Imports a DISCIPLINE_CLASS codes document into a process-wide cache of para classes instead of
 * publishing entities. ImportDocument collects the code and English description of each code set
 * for the event's discipline, then replaces the static dictionary with them. OdfDtCodesDiscipline
 * reads the cache through GetParaClasses, so this import has to run before the discipline import
 * for para-class categories to be written.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DradeZa.Feed.DataImport.Builders;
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
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.Validator.Infrastructure.Interfaces;
using DradeZa.Calvilia.Base.Logging.Interface;
using Ensure = EnsureThat.Ensure;

namespace DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Implementations
{
  public class OdfDtCodesDisciplineClass : OdfImplementation<OdfDtCodesDisciplineClass>,
                                           IBaseDocumentDeserializer<OdfDtCodesDisciplineClass>
  {
    private readonly string _discipline;
    private readonly ITournamentNodeIdBuilder _nodeIdBuilder;

    public OdfDtCodesDisciplineClass(IPublisherManager publisherManager,
                                     IMessageValidator messageValidator,
                                     IOdfDeserializer odfDeserializer,
                                     IEventContext eventContext,
                                     ILoggingApplicationHandler loggingApplicationHandler)
      : base(publisherManager,
             messageValidator,
             odfDeserializer, eventContext,
             loggingApplicationHandler)
    {
      _discipline = eventContext?.Discipline?.Code;
      _nodeIdBuilder = new TournamentNodeIdBuilder();
    }

    public override IBaseDocumentDetectionResult Detect(string fileName, string header)
    {
      return DetectOdfCodes(header, this,
                             "DISCIPLINE_CLASS");
    }

    public OdfDtCodesDisciplineClass Deserialize(Stream documentData)
    {
      Data = DeserializeData(documentData);
      return this;
    }

    /// <inheritdoc />
    public override IDocumentImportResult ImportDocument(OdfDtCodesDisciplineClass document)
    {
      Ensure.That(document, nameof(document)).IsNotNull();
      Ensure.That(document.Data, nameof(document.Data)).IsNotNull();
      Ensure.That(document.Data.Root.Competition, nameof(document.Data.Root.Competition)).IsNotNull();

      IDocumentImportResult result = new DocumentImportResult(document);

      Dictionary<string, string> paraClasses = new Dictionary<string, string>();

      foreach (CodeSetType codeSet in document.Data.Root.Competition._Items.AsEmptyInsteadOfNull())
      {
        // Ordinal, case-sensitive match with no trimming; when the event has no discipline, only
        // code sets without one are kept.
        if (codeSet.Discipline != _discipline) continue;

        CodeSetLanguageType description = codeSet.Language.SingleOrDefault(p => p.Language == "ENG");
        // Code sets without an English entry are dropped; two or more English entries make
        // SingleOrDefault throw.
        if (description == null) continue;

        // Dictionary.Add throws on a repeated code, which stops the import before the cache is
        // touched.
        paraClasses.Add(codeSet.Code, description.Description);
      }

      // The cache is emptied first so that classes missing from this document do not linger from
      // an earlier import.
      _paraClasses.Clear();

      foreach (var key in paraClasses.Keys)
      {
        _paraClasses.AddOrUpdate(key, paraClasses[key],
                                 (currentKey, oldValue) => paraClasses[key]);
      }

      // Records one successful validation with no messages, since nothing is published and the
      // import result still needs an entry.
      result.ImportResults.Add(new ValidationResult(new SuccessResult(), new List<IMessageValidationResult>()));

      return result;
    }

    /// <summary>
    /// Static, so every instance and OdfDtCodesDiscipline share one cache, keyed by class code with
    /// the English description as value.
    /// </summary>
    public static ConcurrentDictionary<string, string> _paraClasses = new ConcurrentDictionary<string, string>();

    public static Dictionary<string, string> GetParaClasses()
    {
      // Returns a new dictionary on each call, so callers get a copy that later imports do not
      // change.
      return _paraClasses.ToDictionary(k => k.Key, v => v.Value);
    }
  }
}
