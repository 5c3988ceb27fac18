/*
 * Turns an ODF event codes document into import entries. These are a general para class category
 * type, one category per para class and, for each code set of the current discipline, a tournament
 * node, its hierarchy link to a parent node, and links to categories. Detect recognises the
 * document from its header, and Deserialize fills Data from a stream and returns the same
 * instance. ImportDocument reads that Data and passes each filled builder to UpdateOrDelete,
 * collecting everything into one DocumentImportResult. Each builder is mapped and handed to
 * UpdateOrDelete before it is mapped again for the next entry.
 */
using System.IO;
using System.Linq;
using EnsureThat;
using DradeZa.Feed.DataImport.Builders;
using DradeZa.Feed.DataImport.Extensions;
using DradeZa.Feed.DataImport.Infrastructure.Definitions;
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

namespace DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Implementations
{
    public class OdfDtCodesEvent : OdfImplementation<OdfDtCodesEvent>, IBaseDocumentDeserializer<OdfDtCodesEvent>
    {
        private readonly IDiscipline _discipline;
        private readonly ITournamentNodeIdBuilder _tournamentNodeIdBuilder;

        public OdfDtCodesEvent(IPublisherManager publisherManager, IMessageValidator validator, ITournamentNodeIdBuilder tournamentNodeIdBuilder, IOdfDeserializer odfDeserializer, IEventContext eventContext, ILoggingApplicationHandler loggingApplicationHandler)
            : base(publisherManager, validator, odfDeserializer, eventContext, loggingApplicationHandler)
        {
            _discipline = eventContext.Discipline;
            _tournamentNodeIdBuilder = tournamentNodeIdBuilder;
        }

        #region IBaseDocumentDeserializer Members

        public override IBaseDocumentDetectionResult Detect(string fileName, string header)
        {
            // Matches the header against the ODF document type pair "DT_CODES" and "EVENT",
            // passing this instance as the handler for a match.
            return DetectOdfDocumentType(header, this, new[] {"DT_CODES", "EVENT"});
        }

        /// <summary>
        /// Parsed data is stored on this instance, so the returned object is the one ImportDocument
        /// later takes as its argument; a second call replaces Data.
        /// </summary>
        public OdfDtCodesEvent Deserialize(Stream documentData)
        {
            Data = DeserializeData(documentData);
            return this;
        }

        public override IDocumentImportResult ImportDocument(OdfDtCodesEvent document)
        {
            // These guards stop the import before any entry is built; Competition must be present
            // because its CodeSet is iterated below.
            Ensure.That(document, "document").IsNotNull();
            Ensure.That(document.Data, "Data").IsNotNull();
            Ensure.That(document.Data.Root.Competition, "Competition").IsNotNull();


            var result = new DocumentImportResult(document);
            var root = document.Data.Root;
            var tournamentNodeIdHelper = new TournamentNodeIdBuilder();
            var bodyEntryCategoryTypeBuilder = new MappingDelegateBuilder<global::DradeZa.Feed.ServiceContract.CategoryType>(Log);

            // The category type is only written when at least one para class exists, matching the
            // categories below that refer to it.
            if (OdfDtCodesDisciplineClass.GetParaClasses().Count > 0)
            {
                bodyEntryCategoryTypeBuilder.MapString(p => p.CategoryTypeId, "GEN_PARA_CLASS").MapListBaseCodeValue(p => p.Codes, BaseCode.Parse("DESCRIPTION"),
                    BaseValue.Parse("General Para Class"));
                UpdateOrDelete(bodyEntryCategoryTypeBuilder, result);
            }

            var bodyEntryCategoryBuilder = new MappingDelegateBuilder<Category>(Log);
            var bodyEntryRelCategoryCategoryBuilder = new MappingDelegateBuilder<Rel_TournamentNode_Category>(Log);
            foreach (var paraClass in OdfDtCodesDisciplineClass.GetParaClasses().Keys)
            {
                // For a para class key X this yields CategoryId "Class.X" with description "Para
                // Class.X group"; the per-node links further down build the same id.
                bodyEntryCategoryBuilder.MapString(p => p.CategoryId, "Class." + paraClass)
                    .MapString(p => p.CategoryTypeId, "GEN_PARA_CLASS")
                    .MapListBaseCodeValue(p => p.Codes, BaseCode.Parse("DESCRIPTION"), BaseValue.Parse($"Para Class.{paraClass} group"));

                UpdateOrDelete(bodyEntryCategoryBuilder, result);
            }

            var bodyEntryTournamentNodeBuilder = new MappingDelegateBuilder<TournamentNode>(Log);
            var bodyEntryRelTournamentNodeBuilder = new MappingDelegateBuilder<Rel_TournamentNode_TournamentNode>(Log);

            // Only code sets whose Discipline text equals the current discipline context are
            // imported; others are skipped entirely.
            foreach (var codeSet in root.Competition.CodeSet.Where(c => c.Discipline == DisciplineContext.ToString()))
            {
                // The node id is the code set code enhanced with the current Event, and the parent
                // id below gets the same treatment so both ids share one form.
                var codeSetId = tournamentNodeIdHelper.ToEnhancedTournamentNodeId(codeSet.Code, Event);
                var group = TournamentNodeTypeKind.EVENT;
                // Uses the English language entry; if none exists, description and longDescription
                // stay null.
                var description = codeSet.Language.FirstOrDefault(l => l.Language == "ENG")?.Description;
                var longDescription = codeSet.Language.FirstOrDefault(l => l.Language == "ENG")?.LongDescription;

                bodyEntryTournamentNodeBuilder.MapString(p => p.TournamentNodeId, codeSetId)
                    .MapString(p => p.ResultSystemCode, codeSet.Code)
                    .MapUnchecked(p => p.Type = group)
                    .MapIf(p => p.Name == null, p => { p.Name = new BaseFormattedName(); })
                    .MapString(p => p.Name.Name, description)
                    .MapString(p => p.Name.ShortName, description)
                    .MapString(p => p.Name.LongName, longDescription)
                    .MapListBaseExtension(p => p.Details, BaseCode.Parse("SEQ"), BaseType.Null(), BaseUnit.Null(), BaseValue.Parse(codeSet.Group));
                UpdateOrDelete(bodyEntryTournamentNodeBuilder, result);
			
                // The parent id is derived from the code set code, the node type name "EVENT" and
                // the code again.
                var parentTournamentNodeCodeSetId = _tournamentNodeIdBuilder.BuildParentTournamentNodeId(codeSet.Code, group.ToString(), codeSet.Code);
                var parentCodeSetId = new TournamentNodeIdBuilder().ToEnhancedTournamentNodeId(parentTournamentNodeCodeSetId, Event);

                bodyEntryRelTournamentNodeBuilder.MapString(p => p.TournamentNodeId, codeSetId)
                    .MapString(p => p.ParentTournamentNodeId, parentCodeSetId)
                    .MapUnchecked(p => p.Order = int.TryParse(codeSet.Order, out var order) ? order : 0)
                    .MapUnchecked(p => p.Type = Rel_TournamentNode_TournamentNodeTypeKind.HIERARCHY);

                UpdateOrDelete(bodyEntryRelTournamentNodeBuilder, result);

                // Each node is linked to two categories taken from the code set's Type and Note
                // values, then to every para class category.
                bodyEntryRelCategoryCategoryBuilder
                    .MapString(p => p.TournamentNodeId, codeSetId)
                    .MapString(p => p.CategoryId, codeSet.Type);
                UpdateOrDelete(bodyEntryRelCategoryCategoryBuilder, result);


                bodyEntryRelCategoryCategoryBuilder
                    .MapString(p => p.TournamentNodeId, codeSetId)
                    .MapString(p => p.CategoryId, codeSet.Note);
                UpdateOrDelete(bodyEntryRelCategoryCategoryBuilder, result);


                foreach (var paraClass in OdfDtCodesDisciplineClass.GetParaClasses().Keys)
                {
                    bodyEntryRelCategoryCategoryBuilder
                        .MapString(p => p.TournamentNodeId, codeSetId)
                        .MapString(p => p.CategoryId, "Class." + paraClass);
                    UpdateOrDelete(bodyEntryRelCategoryCategoryBuilder, result);
                }
            }

            // The result holds every entry pushed through UpdateOrDelete above, or none if no code
            // set matched and no para classes exist.
            return result;
        }

        #endregion
    }
}
