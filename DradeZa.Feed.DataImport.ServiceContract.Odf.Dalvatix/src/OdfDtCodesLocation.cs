/*
 * Imports the LOCATION code set as venue locations for the discipline of the current event.
 * ImportDocument keeps only the code sets whose comma-separated Discipline list names that
 * discipline. For each kept code set, ImportCodeSets writes three kinds of record through
 * UpdateOrDelete. The first is the location itself, the second is its link to the parent venue,
 * and the third is its link to the discipline's tournament node. Location and venue identifiers
 * come from OdfDtCodesVenue.AddLocation and AddVenue, so they follow that class's scheme.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using EnsureThat;
using DradeZa.Feed.DataImport.Builders;
using DradeZa.Feed.DataImport.Extensions;
using DradeZa.Feed.DataImport.Infrastructure.Definitions;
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



namespace DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Implementations
{
    public class OdfDtCodesLocation : OdfImplementation<OdfDtCodesLocation>, IBaseDocumentDeserializer<OdfDtCodesLocation>
    {
        /// <summary>
        /// This builder is created once per instance and reused for every tournament node link this
        /// instance writes.
        /// </summary>
        private TournamentNodeIdBuilder _tournamentNodeIdBuilder;

        /// <summary>
        /// This is the event's discipline code, read once at construction. Both the code set filter
        /// and the tournament node link depend on it.
        /// </summary>
        private string _discipline;
        public OdfDtCodesLocation(IPublisherManager publisherManager, IMessageValidator messageValidator, IOdfDeserializer odfDeserializer, IEventContext eventContext, ILoggingApplicationHandler loggingApplicationHandler) : base(publisherManager, messageValidator, odfDeserializer, eventContext, loggingApplicationHandler)
        {
            _tournamentNodeIdBuilder = new TournamentNodeIdBuilder();
            _discipline = eventContext.Discipline.Code;
        }

        public override IBaseDocumentDetectionResult Detect(string fileName, string header)
        {
            return DetectOdfCodes(header, this, "LOCATION");
        }

        public OdfDtCodesLocation Deserialize(Stream documentData)
        {
            Data = DeserializeData(documentData);
            return this;
        }

        public override IDocumentImportResult ImportDocument(OdfDtCodesLocation document)
        {
            EnsureThat.Ensure.That(document, nameof(document)).IsNotNull();
            EnsureThat.Ensure.That(document.Data, nameof(document.Data)).IsNotNull();
            EnsureThat.Ensure.That(document.Data.Root.Competition, nameof(document.Data.Root.Competition)).IsNotNull();

            // Processing document start
            DocumentImportResult importResult = new(document);
            object[] items = document.Data.Root.Competition._Items;
            // A null item array is replaced with an empty one, so a competition without code sets
            // produces an empty result rather than an error.
            foreach (CodeSetType codeSet in items ?? new object[0])
            {
                // A null Discipline makes the expression null, which fails the == true test, so
                // that code set is skipped. Example: with an event discipline of "div", a list of
                // "SWM, DIV" splits into "SWM" and " DIV". The trimmed "DIV" matches regardless of
                // case, so that code set is imported.
                if (codeSet.Discipline?.Split(',', StringSplitOptions.RemoveEmptyEntries).Any( q => q.Trim().Equals(_discipline, StringComparison.OrdinalIgnoreCase))==true)
                {
                    ImportCodeSets(codeSet, importResult);
                }
            }
            return importResult;
        }

        private void ImportCodeSets(CodeSetType codeSet, IDocumentImportResult importResult)
        {
            // SingleOrDefault gives null when there is no ENG entry and throws when there are two
            // or more. A code set without English text writes none of the three records.
            CodeSetLanguageType lang = codeSet.Language.SingleOrDefault(p => p.Language == "ENG");
            if (lang == null) return;

            // Name is created by the MapIf step before its Name, ShortName and LongName are set,
            // so that order must be kept. The raw Discipline list and the Note are also stored as
            // the DISCIPLINE and SOURCE detail extensions.
            MappingDelegateBuilder<VenueLocation> collection = new(Log);
            collection
                .MapString(p => p.VenueLocationId, OdfDtCodesVenue.AddLocation(codeSet.Code))
                .MapIf(p => p.Name == null, p => p.Name = new BaseFormattedName())
                .MapString(p => p.Name.Name, lang.Description)
                .MapString(p => p.Name.ShortName, lang.ShortDescription)
                .MapString(p => p.Name.LongName, lang.LongDescription)
                .MapUnchecked(p => p.Type = VenueLocationTypeKind.LOCATION)
                .MapUnchecked(p => p.IsCompetition = codeSet.Competition.IsTruth())
                .MapListBaseExtension(p => p.Details, BaseCode.Parse("DISCIPLINE"), BaseType.Null(), BaseUnit.Null(), BaseValue.Parse(codeSet.Discipline))
                .MapListBaseExtension(p => p.Details, BaseCode.Parse("SOURCE"), BaseType.Null(), BaseUnit.Null(), BaseValue.Parse(codeSet.Note));
            UpdateOrDelete(collection, importResult, CrudState.CreateOrUpdate);

            // This links the location to its parent venue. The parent key is built from VenueCode
            // with AddVenue, and the child key uses the same AddLocation value as the record
            // above.
            MappingDelegateBuilder<Rel_VenueLocation_VenueLocation> relVenueLocVenueLoc = new(Log);
            relVenueLocVenueLoc
                .MapString(p => p.VenueLocationId, OdfDtCodesVenue.AddLocation(codeSet.Code))
                .MapString(p => p.ParentVenueLocationId, OdfDtCodesVenue.AddVenue(codeSet.VenueCode));
            UpdateOrDelete(relVenueLocVenueLoc, importResult, CrudState.CreateOrUpdate);

            // The filter in ImportDocument has already found a match, so this loop writes at least
            // one tournament node link. A discipline listed twice produces the link twice.
            IList<string> disciplines = codeSet.Discipline.SeparateBy(',').ToList();
            foreach (string discipline in disciplines)
            {
                // SeparateBy trims each part; this comparison ignores case, like the filter above.
                if (!discipline.Equals(this._discipline, StringComparison.OrdinalIgnoreCase))
                    continue;

                // The node identifier is built from the event's own discipline code, not from the
                // document's spelling, so case differences in the list do not change it.
                string tournamentNodeId = $"{this._discipline}{'-'.Times(31)}";

                MappingDelegateBuilder<Rel_TournamentNode_VenueLocation> collection2 = new(Log);
                collection2
                    .MapString(p => p.VenueLocationId, OdfDtCodesVenue.AddLocation(codeSet.Code))
                    .MapString(p => p.TournamentNodeId, _tournamentNodeIdBuilder.ToEnhancedTournamentNodeId(tournamentNodeId, Event, null));
                // This location is linked to the enhanced tournament node built from that
                // identifier and the current Event, with null as the last argument.
                UpdateOrDelete(collection2, importResult, CrudState.CreateOrUpdate);
            }

        }
    }
}
