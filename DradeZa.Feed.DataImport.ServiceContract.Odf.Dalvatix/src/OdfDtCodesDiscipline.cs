/*
 * Imports a DISCIPLINE codes document into sport, category and tournament-node entities. Detect
 * recognises the document, Deserialize loads it into Data, and ImportDocument sends each code set
 * that names a sport to ImportCodeSets. ImportCodeSets maps each entity with a
 * MappingDelegateBuilder and hands it to UpdateOrDelete, which adds to the shared import result.
 * Para-class categories come from the static cache that OdfDtCodesDisciplineClass fills, so a
 * DISCIPLINE_CLASS document must be imported first for those categories and links to appear.
 */
using System;
using System.IO;
using System.Linq;
using DradeZa.Feed.DataImport.Builders;
using DradeZa.Feed.DataImport.Extensions;
using DradeZa.Feed.DataImport.Infrastructure.Extensions;
using DradeZa.Feed.DataImport.Infrastructure.Interfaces;
using DradeZa.Feed.DataImport.Interfaces;
using DradeZa.Feed.DataImport.Models;
using DradeZa.Feed.DataImport.ServiceContract.Builders;
using DradeZa.Feed.Extensions.Odf.Interfaces;
using DradeZa.Feed.Extensions.Odf.Dalvatix.Model;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices;
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.Validator.Infrastructure.Interfaces;
using DradeZa.Calvilia.Base.Logging.Interface;
using Ensure = EnsureThat.Ensure;

namespace DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Implementations
{
  /// <summary>
  /// Handles one document type: it detects, deserializes and imports discipline code sets for the
  /// event held in the event context.
  /// </summary>
  public class OdfDtCodesDiscipline : OdfImplementation<OdfDtCodesDiscipline>,
                                      IBaseDocumentDeserializer<OdfDtCodesDiscipline>
  {
    /// <summary>
    /// Discipline code of the current event, or null when the context or its discipline is missing;
    /// null turns off the discipline filter in ImportCodeSets.
    /// </summary>
    private readonly string _discipline;
    private readonly ITournamentNodeIdBuilder _nodeIdBuilder;

    public OdfDtCodesDiscipline(IPublisherManager publisherManager,
                                IMessageValidator messageValidator,
                                IOdfDeserializer odfDeserializer,
                                IEventContext eventContext,
                                ILoggingApplicationHandler loggingApplicationHandler)
      : base(publisherManager, messageValidator, odfDeserializer, eventContext, loggingApplicationHandler)
    {
      _discipline = eventContext?.Discipline?.Code;
      _nodeIdBuilder = new TournamentNodeIdBuilder();
    }

    public override IBaseDocumentDetectionResult Detect(string fileName, string header)
    {
      // Matching depends only on the header and the DISCIPLINE code type; the file name is not
      // used.
      return DetectOdfCodes(header, this,
                             "DISCIPLINE");
    }

    public OdfDtCodesDiscipline Deserialize(Stream documentData)
    {
      // Keeps the parsed document on this instance and returns the instance, so the same object is
      // then passed to ImportDocument.
      Data = DeserializeData(documentData);
      return this;
    }

    /// <inheritdoc />
    public override IDocumentImportResult ImportDocument(OdfDtCodesDiscipline document)
    {
      Ensure.That(document, nameof(document)).IsNotNull();
      Ensure.That(document.Data, nameof(document.Data)).IsNotNull();
      Ensure.That(document.Data.Root.Competition, nameof(document.Data.Root.Competition)).IsNotNull();

      IDocumentImportResult result = new DocumentImportResult(document);

      // A missing item list counts as empty, so the result then carries no entity updates.
      foreach (CodeSetType codeSet in document.Data.Root.Competition._Items.AsEmptyInsteadOfNull())
      {
        // Code sets with a blank sport cannot produce the discipline-to-sport link, so they are
        // skipped.
        if (!string.IsNullOrWhiteSpace(codeSet.Sport))
        {
          ImportCodeSets(codeSet, result);
        }
      }

      return result;
    }

    private void ImportCodeSets(CodeSetType codeSet, IDocumentImportResult importResult)
    {
      // Needs exactly one English entry: with none the code set is skipped, and SingleOrDefault
      // throws if there are two or more.
      CodeSetLanguageType description = codeSet.Language.SingleOrDefault(p => p.Language == "ENG");
      if (description == null)
        return;

      string disciplineCode = codeSet.Discipline?.Trim();
      // Skips the set only when both codes are known and differ ignoring case; e.g. event "swm"
      // and set " SWM " match after the trim, and a set without a discipline is always kept.
      if (_discipline != null && disciplineCode != null && !_discipline.Equals(disciplineCode, StringComparison.OrdinalIgnoreCase))
        return;

      {
        var categoryTypeBuilder = new MappingDelegateBuilder<CategoryType>(Log);

        // The GEN_PARA_CLASS category type is only written once a DISCIPLINE_CLASS import has
        // filled the para-class cache.
        if (OdfDtCodesDisciplineClass.GetParaClasses().Count > 0)
        {
          categoryTypeBuilder.MapString(p => p.CategoryTypeId, "GEN_PARA_CLASS")
                             .MapListBaseCodeValue(p => p.Codes, BaseCode.Parse("DESCRIPTION"), BaseValue.Parse("General Para Class"));

          UpdateOrDelete(categoryTypeBuilder, importResult);
        }

        categoryTypeBuilder.MapString(p => p.CategoryTypeId, "GEN_TOURNAMENTNODE_GROUP")
                           .MapListBaseCodeValue(p => p.Codes, BaseCode.Parse("DESCRIPTION"), BaseValue.Parse("General Tournament Grouping like Training, Medal, Draw, etc."));

        UpdateOrDelete(categoryTypeBuilder, importResult);
      }

      var categoryBuilder = new MappingDelegateBuilder<Category>(Log);
      var catRelationBuilder = new MappingDelegateBuilder<Rel_TournamentNode_Category>(Log);
      var nodeBuilder = new MappingDelegateBuilder<TournamentNode>(Log);

      // Id of the discipline node, built from the result-system code and the event; it keys the
      // node and the category link.
      string disciplineId =
        _nodeIdBuilder.ToEnhancedTournamentNodeId(codeSet.Code, Event);

      // Writes the four fixed grouping categories under GEN_TOURNAMENTNODE_GROUP, each described
      // as "<name> group", e.g. "PHASE group".
      foreach (var category in "EVENT|GENDER|DISCIPLINE|PHASE".Split('|'))
      {
        categoryBuilder.MapString(p => p.CategoryId, category)
                       .MapString(p => p.CategoryTypeId, "GEN_TOURNAMENTNODE_GROUP")
                       .MapListBaseCodeValue(p => p.Codes, BaseCode.Parse("DESCRIPTION"), BaseValue.Parse($"{category} group"));

        UpdateOrDelete(categoryBuilder, importResult);
      }

      MappingDelegateBuilder<Sport> sportBuilder = new MappingDelegateBuilder<Sport>(Log);

      // The sport id is the discipline code, not the sport code; Name is created first when
      // missing so its three parts can be set.
      sportBuilder.MapString(p => p.SportId, codeSet.Discipline)
                  .MapIf(p => p.Name == null, p => p.Name = new BaseFormattedName())
                  .MapString(p => p.Name.Name, description.Description)
                  .MapString(p => p.Name.ShortName, description.Description)
                  .MapString(p => p.Name.LongName, description.Description)
                  .MapString(p => p.OrganizationId, codeSet.Group);

      UpdateOrDelete(sportBuilder, importResult);

      {
        var sportRelationBuilder = new MappingDelegateBuilder<Rel_Sport_Sport>(Log);

        // Links the discipline to its parent sport, e.g. discipline SWM under sport AQU.
        sportRelationBuilder.MapString(p => p.SportId, codeSet.Discipline)
                            .MapString(p => p.ParentSportId, codeSet.Sport);

        UpdateOrDelete(sportRelationBuilder, importResult);
      }

      // The node stores the raw code as ResultSystemCode and the discipline as Code; schedule and
      // order go into Details as SCHEDULE and ORDER values.
      nodeBuilder.MapString(p => p.TournamentNodeId, disciplineId)
                 .MapUnchecked(p => p.Type = TournamentNodeTypeKind.DISCIPLINE)
                 .MapString(p => p.ResultSystemCode, codeSet.Code)
                 .MapString(p => p.Code, codeSet.Discipline)
                 .MapIf(p => p.Name == null, p => p.Name = new BaseFormattedName())
                 .MapString(p => p.Name.Name, description.Description)
                 .MapString(p => p.Name.ShortName, description.Description)
                 .MapString(p => p.Name.LongName, description.Description)
                 .MapListBaseExtension(p => p.Details, BaseCode.Parse("SCHEDULE"), BaseType.Null(), BaseUnit.Null(), BaseValue.Parse(codeSet.Schedule))
                 .MapListBaseExtension(p => p.Details, BaseCode.Parse("ORDER"), BaseType.Null(), BaseUnit.Null(), BaseValue.Parse(codeSet.Order));

      UpdateOrDelete(nodeBuilder, importResult);

      // Puts the discipline node in the DISCIPLINE category written in the loop above.
      catRelationBuilder.MapString(p => p.TournamentNodeId, disciplineId)
                        .MapString(p => p.CategoryId, "DISCIPLINE");

      UpdateOrDelete(catRelationBuilder, importResult);

      {
        MappingDelegateBuilder<Rel_TournamentNode_TournamentNode> tournamentNodeRelationBuilder = new MappingDelegateBuilder<Rel_TournamentNode_TournamentNode>(Log);

        // Places the discipline node directly under the event's competition node as a first-order
        // hierarchy link; the child id is built the same way as disciplineId.
        tournamentNodeRelationBuilder.MapString(p => p.TournamentNodeId, _nodeIdBuilder.ToEnhancedTournamentNodeId(codeSet.Code, this.Event))
                                     .MapString(p => p.ParentTournamentNodeId, _nodeIdBuilder.GetCompetitionId(Event))
                                     .MapUnchecked(p => p.Order = 1)
                                     .MapUnchecked(p => p.Type = Rel_TournamentNode_TournamentNodeTypeKind.HIERARCHY);

        UpdateOrDelete(tournamentNodeRelationBuilder, importResult);
      }

      // For each cached para class, e.g. key "S1", links the node to category "Class.S1" and
      // writes that category under GEN_PARA_CLASS.
      foreach (var code in OdfDtCodesDisciplineClass.GetParaClasses().Keys)
      {
        catRelationBuilder.MapString(p => p.TournamentNodeId, disciplineId)
                          .MapString(p => p.CategoryId, $"Class.{code}");

        UpdateOrDelete(catRelationBuilder, importResult);

        categoryBuilder.MapString(p => p.CategoryId, $"Class.{code}")
                       .MapString(p => p.CategoryTypeId, "GEN_PARA_CLASS")
                       .MapListBaseCodeValue(p => p.Codes, BaseCode.Parse("DESCRIPTION"), BaseValue.Parse($"Para Class.{code} group"));

        UpdateOrDelete(categoryBuilder, importResult);
      }
    }
  }
}
