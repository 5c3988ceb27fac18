/*
 * Imports schedule documents whose header names DT_SCHEDULE or DT_SCHEDULE_UPDATE, turning
 * sessions and schedule units into tournament nodes plus their category, hierarchy and venue
 * relations. Detect matches the header. Deserialize fills Data on the same instance, so the
 * handler also serves as the document that ImportDocument later receives. ImportDocument first
 * seeds the medal category type and its three medal categories, then imports every session and
 * then every schedule unit. Each step builds a MappingDelegateBuilder and hands it to the base
 * UpdateOrDelete with a CRUD state, often after removing stale relations through PublisherManager;
 * Event and Log come from the base class.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EnsureThat;
using DradeZa.Feed.DataImport.Builders;
using DradeZa.Feed.DataImport.Extensions;
using DradeZa.Feed.DataImport.Infrastructure.Definitions;
using DradeZa.Feed.DataImport.Infrastructure.Extensions;
using DradeZa.Feed.DataImport.Infrastructure.Interfaces;
using DradeZa.Feed.DataImport.Interfaces;
using DradeZa.Feed.DataImport.Models;
using DradeZa.Feed.DataImport.ServiceContract.Builders;
using DradeZa.Feed.DataImport.ServiceContract.Extensions;
using DradeZa.Feed.DataImport.ServiceContract.Interfaces;
using static DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Definitions.Constants;
using DradeZa.Feed.Extensions.Odf.Interfaces;
using DradeZa.Feed.Extensions.Odf.Dalvatix.Model;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices;
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.Validator.Infrastructure.Interfaces;
using DradeZa.Calvilia.Base.Logging.Interface;

namespace DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Implementations
{
    /// <summary>
    /// The class holds the parsed document in the inherited Data property and writes into the
    /// shared PublisherManager, so an instance carries state between Deserialize and
    /// ImportDocument.
    /// </summary>
    public class OdfDtSchedule : OdfImplementation<OdfDtSchedule>
        , IBaseDocumentDeserializer<OdfDtSchedule>
    {
        /// <summary>
        /// Builds node ids from session or unit codes combined with the current Event; the same
        /// inputs are rebuilt several times per import and must give the same id for relations to
        /// line up.
        /// </summary>
        private readonly IGroupFromRscBuilder _groupFromRscBuilder;
        private readonly ITournamentNodeIdBuilder _tournamentNodeIdBuilder;
        private readonly ILoggingApplicationHandler _loggingApplicationHandler;
        public OdfDtSchedule(
            IPublisherManager publisherManager,
            IMessageValidator messageValidator,
            IGroupFromRscBuilder groupFromRscBuilder,
            ITournamentNodeIdBuilder tournamentNodeIdBuilder,
            ILoggingApplicationHandler loggingApplicationHandler,
            IOdfDeserializer odfDeserializer,
            IEventContext eventContext) : base(publisherManager, messageValidator, odfDeserializer, eventContext, loggingApplicationHandler)
        {
            // The logging handler is also passed to the base; this class keeps its own reference
            // for the warning in Map.
            Ensure.That(groupFromRscBuilder, nameof(groupFromRscBuilder)).IsNotNull();
            Ensure.That(tournamentNodeIdBuilder, nameof(tournamentNodeIdBuilder)).IsNotNull();
            Ensure.That(loggingApplicationHandler, nameof(loggingApplicationHandler)).IsNotNull();

            _groupFromRscBuilder = groupFromRscBuilder;
            _tournamentNodeIdBuilder = tournamentNodeIdBuilder;
            _loggingApplicationHandler = loggingApplicationHandler;
        }
        public override IBaseDocumentDetectionResult Detect(string fileName, string header)
        {
            // fileName is ignored; only the header decides, and either of the two type names is
            // accepted.
            return DetectOdfDocumentType(header, this, new[] { "DT_SCHEDULE", "DT_SCHEDULE_UPDATE" });
        }

        public OdfDtSchedule Deserialize(Stream documentData)
        {
            // Overwrites any earlier Data, so deserializing a second stream on the same instance
            // replaces the first document.
            Data = DeserializeData(documentData);
            return this;
        }
        public override IDocumentImportResult ImportDocument(OdfDtSchedule document)
        {
            // Competition must be present, while Session and _Items may be null and are then
            // treated as empty below.
            Ensure.That(document, nameof(document)).IsNotNull();
            Ensure.That(document.Data, nameof(document.Data)).IsNotNull();
            Ensure.That(document.Data.Root.Competition, nameof(document.Data.Root.Competition)).IsNotNull();

            var documentImportResult = new DocumentImportResult(document);

            //avoid overwriting existing category and category_type
            var categoryTypeBuilder = new MappingDelegateBuilder<CategoryType>(Log);
            categoryTypeBuilder
                .MapString(p => p.CategoryTypeId, "MEDALUNIT")
                .MapListBaseCodeValue(p => p.Codes, BaseCode.Parse("DESCRIPTION"), BaseValue.Parse("units, where medals are awarded"))
                ;
            // The category type is mapped before the categories, because each of the three
            // categories names MEDALUNIT as its type.
            UpdateOrDelete(categoryTypeBuilder, documentImportResult, CrudState.CreateOrUpdate);

            // Each pair is a category id and its description; for example, SILVERMEDAL gets the
            // DESCRIPTION code with the value "silver".
            foreach (var categorySource in new[]
            {
                new Tuple<string, string>("GOLDMEDAL", "gold"),
                new Tuple<string, string>("SILVERMEDAL", "silver"),
                new Tuple<string, string>("BRONZEMEDAL", "bronze"),
            })
            {
                //avoid overwriting existing category and category_type
                var categoryBuilder = new MappingDelegateBuilder<Category>(Log);
                categoryBuilder
                    .MapString(p => p.CategoryId, categorySource.Item1)
                    .MapString(p => p.CategoryTypeId, "MEDALUNIT")
                    .MapListBaseCodeValue(p => p.Codes, BaseCode.Parse("DESCRIPTION"), BaseValue.Parse(categorySource.Item2))
                    ;

                UpdateOrDelete(categoryBuilder, documentImportResult, CrudState.CreateOrUpdate);
            }

            // Null session entries are skipped. Sessions go before units, and units later link to
            // session node ids as their parents.
            foreach (var session in document.Data.Root.Competition.Session.AsEmptyInsteadOfNull().Where(p => p != null))
            {
                ImportSession(session, document.Data.Root, documentImportResult, CrudState.CreateOrUpdate);
            }

            // _Items is a mixed list; only ScheduleUnitType entries are imported and every other
            // item kind is ignored here.
            foreach (var unit in document.Data.Root.Competition._Items.AsEmptyInsteadOfNull().Where(p => p is ScheduleUnitType).Cast<ScheduleUnitType>())
            {
                ImportScheduleUnit(unit, document.Data.Root, documentImportResult, CrudState.CreateOrUpdate);
            }
            return documentImportResult;
        }

        /// <summary>
        /// Maps one session to a SESSION tournament node, then writes its session-type category
        /// link, its parent link to the document-level node and its venue link.
        /// </summary>
        private void ImportSession(SessionType codeSet, BodyType BodyType, IDocumentImportResult importResult, CrudState crudState)
        {
            // Takes the single English name, matching the language code case-insensitively; the
            // result is null when there is none, and SingleOrDefault throws if two entries match.
            var sessionName = codeSet.SessionName
                .Where(p => "ENG".Equals(p.Language, StringComparison.InvariantCultureIgnoreCase))
                .Select(p => p.Value)
                .SingleOrDefault();

            //Session : TournamentNode
            //---------------------
            var builder = new MappingDelegateBuilder<TournamentNode>(Log);
            // This id is recomputed for the category, hierarchy and venue relations below, always
            // from the same SessionCode and Event.
            var tournamentNodeId = _tournamentNodeIdBuilder.ToEnhancedSessionCode(codeSet.SessionCode, Event);
            // An existing Name or ScheduledDate object is reused and only created when missing;
            // start and finish are only overwritten when their Specified flags are set, so an
            // absent date keeps its stored value.
            builder
                .MapString(p => p.TournamentNodeId, tournamentNodeId)
                .MapUnchecked(p => p.Type = TournamentNodeTypeKind.SESSION)
                .MapIf(p => p.Name == null, p => p.Name = new BaseFormattedName())
                .MapString(p => p.Name.Name, sessionName)
                .MapString(p => p.Name.ShortName, sessionName)
                .MapString(p => p.Name.LongName, sessionName)
                .MapString(p => p.Code, codeSet.SessionCode)
                .MapIf(p => p.ScheduledDate == null, p => p.ScheduledDate = new BaseStartEndDate())
                .MapIf(p => { return codeSet._StartDateSpecified == true; }, p => p.ScheduledDate.Start = codeSet._StartDate.ToBaseDateTimeTransport())
                .MapIf(p => { return codeSet._EndDateSpecified; }, p => p.ScheduledDate.Finish = codeSet._EndDate.ToBaseDateTimeTransport())
                .MapIf(p => { return p.Status == TournamentNodeStatusKind.UNDEFINED || codeSet.SessionStatus != null; }, p =>
                {
                    // An incoming status always wins. Without one, only an UNDEFINED status
                    // becomes SCHEDULED; for example, a stored RUNNING with no SessionStatus fails
                    // the predicate and stays RUNNING.
                    if (codeSet.SessionStatus != null)
                    {
                        p.Status = Map(codeSet.SessionStatus.Value);
                    }
                    else if (p.Status == TournamentNodeStatusKind.UNDEFINED)
                    {
                        p.Status = TournamentNodeStatusKind.SCHEDULED;
                    }
                })
                .MapString(p => p.LeadIn, codeSet.Leadin)
                ;

            // An empty or whitespace lead-in deletes the LEADIN detail; otherwise that detail is
            // set to the lead-in text.
            if (string.IsNullOrWhiteSpace(codeSet.Leadin))
            {
                builder.MapUnchecked(p => p.Details.Remove(BaseCode.Parse("LEADIN")));
            }
            else
            {
                builder.MapListBaseExtension(p => p.Details
                    , BaseCode.Parse("LEADIN")
                    , BaseType.Null()
                    , BaseUnit.Null()
                    , BaseValue.Parse(codeSet.Leadin));
            }

            // MEDAL and FOP details are only written when present. Unlike LEADIN, no branch
            // removes them when they are absent.
            if (codeSet.Medal != null)
            {
                builder.MapListBaseExtension(p => p.Details
                    , BaseCode.Parse("MEDAL")
                    , BaseType.Null()
                    , BaseUnit.Null()
                    , BaseValue.Parse(codeSet.Medal.Value.ToString()));
            }

            if (codeSet.FOP != null)
            {
                builder.MapListBaseExtension(p => p.Details
                    , BaseCode.Parse("FOP")
                    , BaseType.Null()
                    , BaseUnit.Null()
                    , BaseValue.Parse(codeSet.FOP.Value.ToString()));
            }

            // The node itself is written before any of the relations that reference its id.
            UpdateOrDelete(builder, importResult, crudState);

            //SessionType : Rel_TournamentNode_Category
            //---------------------
            if (!string.IsNullOrWhiteSpace(codeSet.SessionType1))
            {
                // Existing links from this node to any of these six session-type categories are
                // removed first, so a changed session type replaces the old one; links to other
                // categories, such as medals, stay. The query is materialized with ToList before
                // anything is removed.
                var validSessionTypes = new[] { "AFT", "ALL", "EAF", "EVE", "LAF", "MOR" };
                foreach (var m in PublisherManager.QueryHandler.Where<Rel_TournamentNode_Category>(r => r.TournamentNodeId == tournamentNodeId && validSessionTypes.Contains(r.CategoryId) == true).ToList())
                {
                    PublisherManager.PublishHandler.Remove(m);
                }

                var categoryBuilder = new MappingDelegateBuilder<Rel_TournamentNode_Category>(Log);
                categoryBuilder
                    .MapString(p => p.TournamentNodeId, _tournamentNodeIdBuilder.ToEnhancedSessionCode(codeSet.SessionCode, Event))
                    .MapString(p => p.CategoryId, codeSet.SessionType1);
                UpdateOrDelete(categoryBuilder, importResult, crudState);
            }

            //Parent : Rel_TournamentNode_TournamentNode
            //---------------------
            var parentBuilder = new MappingDelegateBuilder<Rel_TournamentNode_TournamentNode>(Log);
            var relTournamentNodeId = _tournamentNodeIdBuilder.ToEnhancedSessionCode(codeSet.SessionCode, Event);
            // The parent is the document-level node built from the body's DocumentCode, with no
            // third id part.
            var parentTournamentNodeId = _tournamentNodeIdBuilder.ToEnhancedTournamentNodeId(BodyType.DocumentCode, Event, null);
            parentBuilder
                .MapUnchecked(p => p.Type = Rel_TournamentNode_TournamentNodeTypeKind.HIERARCHY)
                .MapString(p => p.TournamentNodeId, relTournamentNodeId)
                .MapString(p => p.ParentTournamentNodeId, parentTournamentNodeId)
                ;

            UpdateOrDelete(parentBuilder, importResult, crudState);

            // Any venue link for this session whose id differs from the prefixed current venue is
            // dropped. For example, if a stored link is "Venue.X" and the venue is now Y,
            // "Venue.X" is removed and "Venue.Y" is mapped next. Sessions carry no location link,
            // so a "Location." link here would be removed as well.
            foreach (var m in PublisherManager.DataHandler.GetInstances<Rel_TournamentNode_VenueLocation>().Where(r => r.TournamentNodeId == relTournamentNodeId).ToList())
            {
                if (m.VenueLocationId != AddVenue(codeSet.Venue))
                {
                    PublisherManager.PublishHandler.Remove(m);
                }
            }

            var venueBuilder = new MappingDelegateBuilder<Rel_TournamentNode_VenueLocation>(Log);
            venueBuilder
                .MapString(p => p.TournamentNodeId, relTournamentNodeId)
                .MapString(p => p.VenueLocationId, AddVenue(codeSet.Venue))
                ;
            UpdateOrDelete(venueBuilder, importResult, crudState);
        }
        /// <summary>
        /// Maps one schedule unit to a tournament node, then writes its medal category link, its
        /// parent session link with an order, and its venue and location links.
        /// </summary>
        private void ImportScheduleUnit(ScheduleUnitType codeSet, BodyType BodyType, IDocumentImportResult importResult, CrudState crudState)
        {
            // The ?. yields a null name when ItemName is null instead of throwing; StartText below
            // is handled the same way.
            var itemName = codeSet.ItemName?
                .Where(p => "ENG".Equals(p.Language, StringComparison.InvariantCultureIgnoreCase))
                .Select(p => p.Value)
                .SingleOrDefault();

            var startText = codeSet.StartText?
                .Where(p => "ENG".Equals(p.Language, StringComparison.InvariantCultureIgnoreCase))
                .Select(p => p.Value)
                .SingleOrDefault();

            //Unit : TournamentNode
            //---------------------
            var builder = new MappingDelegateBuilder<TournamentNode>(Log);

            // Codes default to CEREMONY. Only a code exactly 34 characters long is inspected, and
            // its last two characters decide the kind: "--" means CEREMONY, anything else means
            // UNIT. A 33-character code stays CEREMONY.
            var tournamentNodeType = TournamentNodeTypeKind.CEREMONY;
            if (!string.IsNullOrEmpty(codeSet.Code) && codeSet.Code.Length == 34)
            {
                var detailEvent = codeSet.Code.Substring(32, 2);
                tournamentNodeType = detailEvent.Equals("--") ? TournamentNodeTypeKind.CEREMONY : TournamentNodeTypeKind.UNIT;
            }

            builder
                .MapString(p => p.TournamentNodeId, _tournamentNodeIdBuilder.ToEnhancedTournamentNodeId(codeSet.Code, Event))
                .MapUnchecked(p => p.Type = tournamentNodeType)
                .MapIf(p => p.ScheduledDate == null, p => p.ScheduledDate = new BaseStartEndDate())
                .MapIf(p => { return codeSet._StartDateSpecified == true; }, p => p.ScheduledDate.Start = codeSet._StartDate.ToBaseDateTimeTransport())
                .MapIf(p => { return codeSet._EndDateSpecified == true; }, p => p.ScheduledDate.Finish = codeSet._EndDate.ToBaseDateTimeTransport())
                .MapIf(p => p.ScheduledDate.Start?.DateTime != null, p => p.ScheduledDate.Start.IsDateHidden = codeSet.HideStartDate.IsTruth())
                .MapIf(p => p.ScheduledDate.Start?.DateTime != null, p => p.ScheduledDate.Start.IsTimeHidden = codeSet.HideStartDate.IsTruth())
                .MapIf(p => p.ScheduledDate.Finish?.DateTime != null, p => p.ScheduledDate.Finish.IsDateHidden = codeSet.HideEndDate.IsTruth())
                .MapIf(p => p.ScheduledDate.Finish?.DateTime != null, p => p.ScheduledDate.Finish.IsTimeHidden = codeSet.HideEndDate.IsTruth())
                .MapIf(p => p.ActualDate == null, p => p.ActualDate = new BaseStartEndDate())
                .MapIf(p => { return codeSet._ActualStartDateSpecified == true; }, p => p.ActualDate.Start = codeSet._ActualStartDate.ToBaseDateTimeTransport())
                .MapIf(p => { return codeSet._ActualEndDateSpecified == true; }, p => p.ActualDate.Finish = codeSet._ActualEndDate.ToBaseDateTimeTransport())
                .MapUnchecked(p => p.Status = Map(codeSet.ScheduleStatus))
                .MapIf(p => p.Name == null, p => p.Name = new BaseFormattedName())
                .MapIf(p => itemName != null, p => p.Name.Name = itemName)
                .MapString(p => p.StartCode, startText)
                .MapString(p => p.Code, codeSet.UnitNum)
                ;

            // Order "12" gives an ORDER detail of "12" and a hierarchy Order of 12. A null or
            // non-numeric Order writes no detail and falls back to 0 for the hierarchy link.
            if (int.TryParse(codeSet.Order, out var unitOrder))
            {
                builder
                    .MapListBaseExtension(p => p.Details
                            , BaseCode.Parse("ORDER")
                            , BaseType.Null()
                            , BaseUnit.Null()
                            , BaseValue.Parse(unitOrder.ToString()))
                            ;
            }
            else
            {
                unitOrder = 0;
            }

            // HIDE_UNITNUM is always mapped from the raw string, whether or not it is set.
            builder.MapListBaseExtension(p => p.Details
                 , BaseCode.Parse("HIDE_UNITNUM")
                 , BaseType.Null()
                 , BaseUnit.Null()
                 , BaseValue.Parse(codeSet.HideUnitNum))
                 ;

            UpdateOrDelete(builder, importResult, crudState);


            // This builder always carries the node id. It gets a CategoryId only when a real medal
            // is given, using the dictionary value, or "undefined" when the medal has no entry.
            var categoryBuilder = new MappingDelegateBuilder<Rel_TournamentNode_Category>(Log);
            var tournamentNodeId = _tournamentNodeIdBuilder.ToEnhancedTournamentNodeId(codeSet.Code, Event);
            categoryBuilder
                .MapString(p => p.TournamentNodeId, tournamentNodeId)
                ;

            if (codeSet._MedalSpecified && codeSet.Medal != UnitMedalType.Item0)
            {
                categoryBuilder.MapString(p => p.CategoryId, Dictionaries.MedalTypes.TryGetValue(codeSet._Medal, out var categoryId) ? categoryId : "undefined");
            }

            // All existing links from this node to any medal category are removed before the new
            // one is written, so the unit ends up with at most the current medal.
            var validMedalTypes = Dictionaries.MedalTypes.Values.ToArray();
            foreach (var m in PublisherManager.QueryHandler.Where<Rel_TournamentNode_Category>(r => r.TournamentNodeId == tournamentNodeId && validMedalTypes.Contains(r.CategoryId) == true).ToList())
            {
                PublisherManager.PublishHandler.Remove(m);
            }

            // With no medal, the builder that holds only the node id is passed with Delete instead
            // of the caller's state.
            if (!codeSet._MedalSpecified || codeSet.Medal == UnitMedalType.Item0)
            {
                UpdateOrDelete(categoryBuilder, importResult, CrudState.Delete);
            }
            else
            {
                UpdateOrDelete(categoryBuilder, importResult, crudState);
            }

            //SessionCode : Rel_TournamentNode_TournamentNode
            //---------------------
            if (!string.IsNullOrWhiteSpace(codeSet.SessionCode))
            {
                var parentBuilder = new MappingDelegateBuilder<Rel_TournamentNode_TournamentNode>(Log);
                var parentTournamentNodeId = _tournamentNodeIdBuilder.ToEnhancedSessionCode(codeSet.SessionCode, Event);
                parentBuilder
                    .MapUnchecked(p => p.Type = Rel_TournamentNode_TournamentNodeTypeKind.HIERARCHY)
                    .MapUnchecked(p => p.TournamentNodeId = tournamentNodeId)
                    .MapUnchecked(p => p.ParentTournamentNodeId = parentTournamentNodeId)
                    .MapUnchecked(p => p.Order = unitOrder)
                    ;

                foreach (var m in PublisherManager.QueryHandler.Where<Rel_TournamentNode_TournamentNode>(r => r.TournamentNodeId == tournamentNodeId && r.ParentTournamentNodeId != parentTournamentNodeId && r.Type == Rel_TournamentNode_TournamentNodeTypeKind.HIERARCHY).ToList())
                {
                    PublisherManager.PublishHandler.Remove(m);
                }

                UpdateOrDelete(parentBuilder, importResult, crudState);
            }

            var relTournamentNodeId = _tournamentNodeIdBuilder.ToEnhancedTournamentNodeId(codeSet.Code, Event);
            // Links matching either the prefixed venue or the prefixed location survive, and all
            // others are removed. For example, with venue A and location B, "Venue.A" and
            // "Location.B" stay while "Venue.C" goes; both current links are then mapped.
            foreach (var m in PublisherManager.DataHandler.GetInstances<Rel_TournamentNode_VenueLocation>().Where(r => r.TournamentNodeId == relTournamentNodeId).ToList())
            {
                if (m.VenueLocationId != AddVenue(codeSet.Venue) && m.VenueLocationId != AddLocation(codeSet.Location))
                {
                    PublisherManager.PublishHandler.Remove(m);
                }
            }

            var venueBuilder = new MappingDelegateBuilder<Rel_TournamentNode_VenueLocation>(Log);
            venueBuilder
                .MapString(p => p.TournamentNodeId, relTournamentNodeId)
                .MapString(p => p.VenueLocationId, AddVenue(codeSet.Venue))
                ;
            UpdateOrDelete(venueBuilder, importResult, crudState);

            var locationBuilder = new MappingDelegateBuilder<Rel_TournamentNode_VenueLocation>(Log);
            locationBuilder
                .MapString(p => p.TournamentNodeId, _tournamentNodeIdBuilder.ToEnhancedTournamentNodeId(codeSet.Code, Event))
                .MapString(p => p.VenueLocationId, AddLocation(codeSet.Location))
                ;
            UpdateOrDelete(locationBuilder, importResult, crudState);
        }

        /// <summary>
        /// Translates the eleven known schedule statuses one to one, mostly by dropping
        /// underscores. Any other value logs a warning and returns UNDEFINED, which ImportSession
        /// treats as "no status yet".
        /// </summary>
        private TournamentNodeStatusKind Map(ScheduleStatusType scheduleStatusType)
        {
            switch (scheduleStatusType)
            {
                case ScheduleStatusType.CANCELLED:
                    return TournamentNodeStatusKind.CANCELLED;
                case ScheduleStatusType.DELAYED:
                    return TournamentNodeStatusKind.DELAYED;
                case ScheduleStatusType.FINISHED:
                    return TournamentNodeStatusKind.FINISHED;
                case ScheduleStatusType.GETTING_READY:
                    return TournamentNodeStatusKind.GETTINGREADY;
                case ScheduleStatusType.INTERRUPTED:
                    return TournamentNodeStatusKind.INTERRUPTED;
                case ScheduleStatusType.POSTPONED:
                    return TournamentNodeStatusKind.POSTPONED;
                case ScheduleStatusType.RESCHEDULED:
                    return TournamentNodeStatusKind.RESCHEDULED;
                case ScheduleStatusType.RUNNING:
                    return TournamentNodeStatusKind.RUNNING;
                case ScheduleStatusType.SCHEDULED:
                    return TournamentNodeStatusKind.SCHEDULED;
                case ScheduleStatusType.SCHEDULED_BREAK:
                    return TournamentNodeStatusKind.SCHEDULEDBREAK;
                case ScheduleStatusType.UNSCHEDULED:
                    return TournamentNodeStatusKind.UNSCHEDULED;
                default:
                    _loggingApplicationHandler.Warn($"Could not map {nameof(ScheduleStatusType)} \"{scheduleStatusType}\" to {nameof(TournamentNodeStatusKind)}. Set {nameof(TournamentNodeStatusKind.UNDEFINED)} instead.");
                    return TournamentNodeStatusKind.UNDEFINED;
            }
        }

        /// <summary>
        /// Prefixes let venue and location ids share the one VenueLocationId column; for example,
        /// "A" becomes "Location.A" here but "Venue.A" in AddVenue. A null id gives just
        /// "Location.".
        /// </summary>
        public static string AddLocation(string venueLocationId)
        {
            return $"Location.{venueLocationId}";
        }

        /// <summary>
        /// Counterpart of AddLocation. The same string must be produced both when stale links are
        /// checked and when new ones are mapped.
        /// </summary>
        public static string AddVenue(string venueLocationId)
        {
            return $"Venue.{venueLocationId}";
        }
    }
}
