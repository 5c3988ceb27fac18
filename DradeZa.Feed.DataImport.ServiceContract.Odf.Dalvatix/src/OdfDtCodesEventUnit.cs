/*
 * Imports an ODF CODES document of type EVENT_UNIT into tournament nodes, categories, category
 * types and the relations between them. Detect recognises the header, Deserialize stores the
 * parsed data on the instance and returns it, and ImportDocument reads that data. ImportDocument
 * first writes a fixed set of medal-unit and grouping categories, then passes each code set to
 * ImportCodeSets. Each code set yields a TournamentNode plus hierarchy and category relations.
 * Every record goes through UpdateOrDelete into one shared import result, and the discipline taken
 * from the event context filters out code sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using EnsureThat;
using DradeZa.Feed.DataImport.Builders;
using DradeZa.Feed.DataImport.Extensions;
using DradeZa.Feed.DataImport.Infrastructure.Definitions;
using DradeZa.Feed.DataImport.Infrastructure.Extensions;
using DradeZa.Feed.DataImport.Infrastructure.Interfaces;
using DradeZa.Feed.DataImport.Interfaces;
using DradeZa.Feed.DataImport.Models;
using DradeZa.Feed.DataImport.ServiceContract.Builders;
using static DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Definitions.Constants;
using DradeZa.Feed.Extensions.Odf.Dalvatix.Model;
using DradeZa.Feed.Extensions.Odf.Interfaces;
using DradeZa.Feed.ServiceContract;
using static DradeZa.Feed.DataImport.Infrastructure.Extensions.ArrayExtensions;
using static DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Definitions.Constants.Dictionaries;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Validator.Infrastructure.Interfaces;
using DradeZa.Calvilia.Base.Logging.Interface;

namespace DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Implementations
{
    /// <summary>
    /// ODF CODES
    /// Specialized Implementation of ODF CODES
    /// CODES Document containing TYPE = EVENT_UNIT
    /// </summary>
    public class OdfDtCodesEventUnit : OdfImplementation<OdfDtCodesEventUnit>, IBaseDocumentDeserializer<OdfDtCodesEventUnit>
    {
        private readonly ITournamentNodeIdBuilder _tournamentNodeIdBuilder;
        private readonly ILoggingApplicationHandler _loggingApplicationHandler;
        /// <summary>
        /// Discipline code from the event context, or null when the context or its discipline is
        /// missing; null turns off discipline filtering in ImportCodeSets.
        /// </summary>
        private readonly string _discipline;

        public OdfDtCodesEventUnit(IPublisherManager publisherManager,
            IEventContext eventContext,
            IMessageValidator messageValidator,
            ITournamentNodeIdBuilder tournamentNodeIdBuilder,
            ILoggingApplicationHandler loggingApplicationHandler,
            IOdfDeserializer odfDeserializer
            ) : base(publisherManager, messageValidator, odfDeserializer, eventContext, loggingApplicationHandler)
        {
            // The event context is not checked here; the null-conditional access below lets a
            // missing context simply leave the discipline null.
            Ensure.That(tournamentNodeIdBuilder,
                nameof(tournamentNodeIdBuilder)).IsNotNull();
            Ensure.That(loggingApplicationHandler,
                nameof(loggingApplicationHandler)).IsNotNull();

            _discipline = eventContext?.Discipline?.Code;
            _tournamentNodeIdBuilder = tournamentNodeIdBuilder;
            _loggingApplicationHandler = loggingApplicationHandler;
        }

        /// <summary>
        /// Recognition rests on the header alone, accepting CODES documents whose type is
        /// EVENT_UNIT.
        /// </summary>
        public override IBaseDocumentDetectionResult Detect(string fileName, string header)
        {
            return DetectOdfCodes(header, this, new[] { "EVENT_UNIT" });
        }

        /// <summary>
        /// The parsed data is kept on this instance, so deserializing again replaces what an
        /// earlier call stored.
        /// </summary>
        public OdfDtCodesEventUnit Deserialize(Stream documentData)
        {
            Data = DeserializeData(documentData);

            return this;
        }

        public override IDocumentImportResult ImportDocument(OdfDtCodesEventUnit document)
        {
            Ensure.That(document, nameof(document)).IsNotNull();
            Ensure.That(document.Data, nameof(document.Data)).IsNotNull();
            Ensure.That(document.Data.Root.Competition, nameof(document.Data.Root.Competition)).IsNotNull();
            var importResult = new DocumentImportResult(document);
            var codes = document.Data.Root.Competition._Items.AsEmptyInsteadOfNull();
            (string medalCode, string medalColor)[] medalUnits = new[]
            {
                ("GOLDMEDAL", "gold"),
                ("SILVERMEDAL", "silver"),
                ("BRONZEMEDAL", "bronze")
            };

            // Each tuple gives one category of type MEDALUNIT; ("SILVERMEDAL", "silver") becomes
            // category SILVERMEDAL described as "Unit, where the silver medal is awarded". These
            // are written on every import, whatever the document holds.
            foreach (var medalUnit in medalUnits)
            {
                var description = "Unit, where the {0} medal is awarded".FormatString(medalUnit.medalColor);
                ImportCategory(medalUnit.medalCode, "MEDALUNIT", description,
                    importResult);
            }

            // One category per group, of type GEN_TOURNAMENTNODE_GROUP; "VENUE" gets the
            // description "VENUE group".
            var codeGroups = "DRAW|VENUE|MEDALS|TRAINING|SESSION|MEETING|SUBUNIT".Split('|');
            foreach (var codeGroup in codeGroups)
            {
                var mapping = new MappingDelegateBuilder<Category>(Log)
                    .MapString(p => p.CategoryId, codeGroup)
                    .MapString(p => p.CategoryTypeId, "GEN_TOURNAMENTNODE_GROUP")
                    .MapListBaseCodeValue(p => p.Codes,
                        BaseCode.Parse("DESCRIPTION"),
                        BaseValue.Parse(codeGroup + " group"));
                UpdateOrDelete(mapping, importResult);
            }

            // Writes the two category types that the categories above refer to through
            // CategoryTypeId.
            var mapping1 = new MappingDelegateBuilder<CategoryType>(Log)
                .MapString(p => p.CategoryTypeId, "MEDALUNIT")
                .MapListBaseCodeValue(p => p.Codes,
                    BaseCode.Parse("DESCRIPTION"),
                    BaseValue.Parse("Unit, where a medal is awarded"));
            UpdateOrDelete(mapping1, importResult);

            var mapping2 = new MappingDelegateBuilder<CategoryType>(Log)
                .MapString(p => p.CategoryTypeId, "GEN_TOURNAMENTNODE_GROUP")
                .MapListBaseCodeValue(p => p.Codes,
                    BaseCode.Parse("DESCRIPTION"),
                    BaseValue.Parse("General Tournament Grouping like Training, Medal, Draw, etc."));
            UpdateOrDelete(mapping2, importResult);

            // The explicit CodeSetType in the foreach casts each item, so an item of another type
            // throws InvalidCastException. Code sets are handled in document order and only add to
            // the shared import result.
            foreach (CodeSetType code in codes)
            {
                ImportCodeSets(document.Data.Root, code, importResult);
            }

            return importResult;
        }

        /// <summary>
        /// Maps one code set to its tournament node and relations, or writes nothing when the set
        /// has no English text or belongs to another discipline.
        /// </summary>
        private void ImportCodeSets(BodyType body, CodeSetType codeSet, IDocumentImportResult importResult)
        {
            // SingleOrDefault throws if a code set has more than one ENG entry; with none, the
            // whole code set is skipped.
            var codeLanguage = codeSet.Language.SingleOrDefault(p => p.Language == "ENG");
            if (codeLanguage == null)
            {
                return;
            }

            // The filter applies only when both disciplines are known; trimming and
            // case-insensitive comparison let context "ATH" accept " ath " but reject "SWM".
            var discipline = codeSet.Discipline?.Trim();
            if ((_discipline != null) && (discipline != null) &&
                (!_discipline.Equals(discipline, StringComparison.OrdinalIgnoreCase)))
            {
                return;
            }

            var mapping = new MappingDelegateBuilder<TournamentNode>(Log);
            // The group may be replaced by CheckForEventUnitTreatmentException before the
            // hierarchy parent is built; the category-group parent further down uses the raw group
            // instead.
            var parentTournamentNode = _tournamentNodeIdBuilder.BuildParentTournamentNodeId(body.CompetitionCode, _tournamentNodeIdBuilder.CheckForEventUnitTreatmentException(codeSet.Code,codeSet.Group), codeSet.Code);
            var suitableEuTypesForTournamentNodeCreation = new List<string>()
                { "DRAW", "VENUE", "MEDALS", "MEETING", "TRAINING", "UNIT", "SESSION" };
            // SESSION gives SESSION, the other listed groups give UNIT, and any other group, null
            // included, gives UNDEFINED.
            var nodeTypeId = suitableEuTypesForTournamentNodeCreation.Contains(codeSet.Group, StringComparer.OrdinalIgnoreCase) ? 
                codeSet.Group.Equals("SESSION", StringComparison.InvariantCultureIgnoreCase) ? TournamentNodeTypeKind.SESSION :
                TournamentNodeTypeKind.UNIT : TournamentNodeTypeKind.UNDEFINED;
            
            // The enhanced id ties the code to the current Event; the same call is repeated for
            // both category relations below.
            var tournamentNodeId = _tournamentNodeIdBuilder.ToEnhancedTournamentNodeId(codeSet.Code, Event);
            var parentTournamentNodeEnhancedId = _tournamentNodeIdBuilder.ToEnhancedTournamentNodeId(parentTournamentNode, Event);

            // The status rule looks at the stored Type and ResultSystemCode. An existing UNIT
            // whose result code contains VICT and whose status is UNDEFINED is set to RUNNING.
            // Name is created if missing before its parts are mapped, and SCHEDULE is always added
            // as a detail.
            mapping.MapString(p => p.TournamentNodeId, tournamentNodeId)
                .MapIf(p => p.Status == TournamentNodeStatusKind.UNDEFINED && p.Type == TournamentNodeTypeKind.UNIT && (p.ResultSystemCode?.Contains("VICT") ?? false),
                    p =>
                    {
                        p.Status = TournamentNodeStatusKind.RUNNING;
                    })
                .MapUnchecked(p => p.Type = nodeTypeId)
                .MapIf(p => p.Name == null, p => p.Name = new BaseFormattedName())
                .MapString(p => p.Name.Name, codeLanguage.Description)
                .MapString(p => p.Name.ShortName, codeLanguage.ShortDescription)
                .MapString(p => p.Name.LongName, codeLanguage.LongDescription)
                //ResultSystemCode
                .MapString(p => p.ResultSystemCode, codeSet.Code)
                .MapIf(p => nodeTypeId == TournamentNodeTypeKind.DISCIPLINE && string.IsNullOrEmpty(p.Code),
                    p => p.Code = codeSet.Discipline)
                .MapListBaseExtension(p => p.Details,
                    BaseCode.Parse("SCHEDULE"),
                    BaseType.Null(),
                    BaseUnit.Null(),
                    BaseValue.Parse(codeSet.Schedule)
                );
            // The EVENTUNIT detail is added only for a non-blank type other than "NONE", compared
            // without case. The category relation further down still uses codeSet.Type
            // unconditionally.
            if (!(string.IsNullOrWhiteSpace(codeSet.Type) || ("NONE".AreEqualIgnoreCase(codeSet.Type))))
            {
                mapping.MapListBaseExtension(p => p.Details,
                    BaseCode.Parse("EVENTUNIT"),
                    BaseType.Parse("TYPE"),
                    BaseUnit.Null(),
                    BaseValue.Parse(codeSet.Type)
                );
            }

            // ORDER is stored as text when present; the hierarchy relation below parses it
            // separately, so "3" gives 3, while "A", blank or null give 0.
            if (!string.IsNullOrWhiteSpace(codeSet.Order))
            {
                mapping.MapListBaseExtension(p => p.Details,
                    BaseCode.Parse("ORDER"),
                    BaseType.Null(),
                    BaseUnit.Null(),
                    BaseValue.Parse(codeSet.Order)
                );
            }
            // The node is written before the relations that reference it.
            UpdateOrDelete(mapping, importResult);

            // HIERARCHY edge from this node to the parent built with the treatment-exception
            // group.
            var unitMapping = new MappingDelegateBuilder<Rel_TournamentNode_TournamentNode>(Log)
                .MapString(p => p.TournamentNodeId, tournamentNodeId)
                .MapString(p => p.ParentTournamentNodeId, parentTournamentNodeEnhancedId)
                .MapUnchecked(p => p.Order = int.TryParse(codeSet.Order, out var order) ? order : 0)
                .MapUnchecked(p => p.Type = Rel_TournamentNode_TournamentNodeTypeKind.HIERARCHY);
            UpdateOrDelete(unitMapping, importResult);

            var categoryType = new MappingDelegateBuilder<Rel_TournamentNode_Category>(Log)
                .MapString(p => p.TournamentNodeId,
                    _tournamentNodeIdBuilder.ToEnhancedTournamentNodeId(codeSet.Code, Event))
                .MapString(p => p.CategoryId, codeSet.Type);
            UpdateOrDelete(categoryType, importResult);

            var medal = new MappingDelegateBuilder<Rel_TournamentNode_Category>(Log);
            // No medal relation is written unless Medal parses to a positive number present in
            // MedalTypesMap and that type has a name in MedalTypes.
            var medalResult = codeSet.Medal.ParseInt(0);
            if (medalResult > 0 && MedalTypesMap.ContainsKey(medalResult))
            {
                var medalType = MedalTypesMap[medalResult];

                if (MedalTypes.TryGetValue(medalType, out var medalTypeName))
                {
                    medal.MapString(p => p.TournamentNodeId,
                            _tournamentNodeIdBuilder.ToEnhancedTournamentNodeId(codeSet.Code, Event)
                        )
                        .MapString(p => p.CategoryId, medalTypeName);
                    UpdateOrDelete(medal, importResult);
                }
            }

            var categoryGroup = new MappingDelegateBuilder<Rel_TournamentNode_Category>(Log);
            // The group category attaches to the parent built from the untreated group, so it can
            // differ from the hierarchy parent above.
            var parentTournamentNodeId = _tournamentNodeIdBuilder.BuildParentTournamentNodeId(body.CompetitionCode, codeSet.Group, codeSet.Code); 
            var parentTournamentNodeIdEnhanced = _tournamentNodeIdBuilder.ToEnhancedTournamentNodeId(parentTournamentNodeId, Event);
            categoryGroup.MapString(p => p.TournamentNodeId,
                    parentTournamentNodeIdEnhanced
                )
                .MapString(p => p.CategoryId, codeSet.Group);
            UpdateOrDelete(categoryGroup, importResult);

            // The enhanced id is split on ';'. Length > 7 guarantees index 7 exists, and the
            // branch runs only when field 6 is VICT and field 7 is non-empty.
            var enhancedTournamentNodeIdAsParts = tournamentNodeId.Split(';');
            if (enhancedTournamentNodeIdAsParts.Length > 7 && enhancedTournamentNodeIdAsParts[6].Equals("VICT", StringComparison.OrdinalIgnoreCase) &&
                !string.IsNullOrEmpty(enhancedTournamentNodeIdAsParts[7]))
            {
                // The parent node is forced to SUBUNIT and, if its status is UNDEFINED, set to
                // RUNNING.
                var parent = new MappingDelegateBuilder<TournamentNode>(Log);
                parent.MapString(p => p.TournamentNodeId, parentTournamentNodeEnhancedId)
                    .MapIf(p => p.Status == TournamentNodeStatusKind.UNDEFINED,
                        p =>
                        {
                            p.Status = TournamentNodeStatusKind.RUNNING;
                        })
                    .MapUnchecked(p => p.Type = TournamentNodeTypeKind.SUBUNIT);
                UpdateOrDelete(parent, importResult);

                // Every VICT field of the parent id is blanked but the separators are kept, so
                // "a;VICT;b" becomes "a;;b" and the field positions stay aligned.
                var medalParentIdAsParts = parentTournamentNodeEnhancedId.Split(';');
                for(var i = 0; i < medalParentIdAsParts.Length; i++) 
                    if (medalParentIdAsParts[i].Equals("VICT", StringComparison.OrdinalIgnoreCase))
                        medalParentIdAsParts[i] = string.Empty;

                var medalParent = string.Join(";", medalParentIdAsParts);

                // This HIERARCHY edge links the parent to its medal parent; unlike the edge above,
                // it maps no Order.
                var unitMedalMapping = new MappingDelegateBuilder<Rel_TournamentNode_TournamentNode>(Log)
                    .MapString(p => p.TournamentNodeId, parentTournamentNodeEnhancedId)
                    .MapString(p => p.ParentTournamentNodeId, medalParent)
                    .MapUnchecked(p => p.Type = Rel_TournamentNode_TournamentNodeTypeKind.HIERARCHY);
                UpdateOrDelete(unitMedalMapping, importResult);
            }
        }
    }
}
