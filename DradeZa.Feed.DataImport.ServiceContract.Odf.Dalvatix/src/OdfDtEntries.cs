/*
 * Imports a DT_ENTRIES document into the publisher's store as registrations, participants and
 * participant-to-participant links, and deletes stored records the document no longer lists.
 * Detect recognises the document by its header, Deserialize fills Data on the same instance, and
 * ImportDocument then walks each entry of the competition. For every entry it upserts an
 * event-level registration and then, by competitor type, athletes, team members, team-of-teams
 * members, guides and coaches. Each reconcile step first loads the current records into a list,
 * takes off every record the document still mentions, and removes whatever is left once its loop
 * ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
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
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.Services.Internal.RscCode;
using DradeZa.Feed.Validator.Infrastructure.Interfaces;
using DradeZa.Calvilia.Base.Logging.Interface;

namespace DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Implementations
{
    /// <summary>
    /// Acts as both the document and its importer: the instance returned by Deserialize carries
    /// Data and is then passed back into ImportDocument.
    /// </summary>
    public class OdfDtEntries : OdfImplementation<OdfDtEntries>, IBaseDocumentDeserializer<OdfDtEntries>
    {
        /// <summary>
        /// Builds the tournament node ids used both for querying existing registrations and for
        /// keying the ones written here. It is created in the constructor rather than injected.
        /// </summary>
        private readonly ITournamentNodeIdBuilder _tournamentNodeIdBuilder;

        public OdfDtEntries(IPublisherManager publisherManager, IMessageValidator validator, IOdfDeserializer odfDeserializer, IEventContext eventContext, ILoggingApplicationHandler loggingApplicationHandler) : base(publisherManager, validator, odfDeserializer, eventContext, loggingApplicationHandler)
        {
            _tournamentNodeIdBuilder = new TournamentNodeIdBuilder();
        }

        public override IBaseDocumentDetectionResult Detect(string fileName, string header)
        {
            // Matching is left to the base helper. It is given only the header, and the file name
            // is not used.
            return DetectOdfDocumentType(header, this, new[] { "DT_ENTRIES" });
        }

        public OdfDtEntries Deserialize(Stream documentData)
        {
            // Data must be set here before ImportDocument runs, because every step of the import
            // reads document.Data.Root.
            Data = DeserializeData(documentData);

            return this;
        }

        public override IDocumentImportResult ImportDocument(OdfDtEntries document)
        {
            // Each of these checks throws before anything is written, so a document with no Data,
            // no Competition or an empty DocumentCode changes nothing in the store.
            Ensure.That(document, nameof(document)).IsNotNull();
            Ensure.That(document.Data, nameof(document.Data)).IsNotNull();
            Ensure.That(document.Data.Root.Competition, nameof(document.Data.Root.Competition)).IsNotNull();
            Ensure.That(document.Data.Root.DocumentCode, nameof(document.Data.Root.DocumentCode)).IsNotEmpty();

            var documentImportResult = new DocumentImportResult(document);
            // The document code is split into its partitions. The Event partition keys the
            // registrations queried below, and ImportEntry reads the Discipline partition from the
            // same builder.
            var rsc = new RSCodesBuilder(document.Data.Root.DocumentCode);
            // Loads every registration stored for this event into a list. Entries and athletes
            // that the import touches are taken off it, so after the loop it holds only
            // registrations the document no longer lists. ToList materialises the query so items
            // can be removed while the entries are walked.
            var eventRegistrations = PublisherManager.QueryHandler.Where<Registration>(r => r.TournamentNodeId == _tournamentNodeIdBuilder.ToEnhancedTournamentNodeId(rsc.Get(RsCodePartition.Event).Value, Event, null)).ToList();
            // A missing Entry collection is treated as empty. In that case nothing is upserted and
            // every registration loaded above is removed.
            foreach (var entriesEntry in document.Data.Root.Competition.Entry.AsEmptyInsteadOfNull())
            {
                ImportEntry(rsc, entriesEntry, documentImportResult, eventRegistrations);
            }

            // Whatever is left on the list was not matched by any entry code or individual athlete
            // code, so it is deleted.
            foreach (var registration in eventRegistrations)
            {
                PublisherManager.PublishHandler.Remove(registration);
            }

            return documentImportResult;
        }

        /// <summary>
        /// Upserts one entry's event registration, dispatches to the athlete or team passes, and
        /// then syncs the entry's coaches. Its runtime depends on the discipline-level registration
        /// that must already exist for the entry code.
        /// </summary>
        private void ImportEntry(RSCodesBuilder eventRsc, EntriesEntry entry, IDocumentImportResult importResult, IList<Registration> eventRegistrations)
        {
            var disciplineRsc = eventRsc.Get(RsCodePartition.Discipline);
            // The discipline-level registration is looked up by the discipline code padded with
            // dashes to 34 characters. For example, a three-letter discipline code becomes those
            // letters followed by 31 dashes. Its RegistrationRoleId is copied onto the event
            // registration below.
            var parentRegistration = PublisherManager.DataHandler.GetInstance(new RegistrationKeyFilter
            {
                ParticipantId = entry.Code,
                TournamentNodeId = _tournamentNodeIdBuilder.ToEnhancedTournamentNodeId(disciplineRsc.Value.PadRight(34, '-'), Event, null)
            });
            // On a miss the error is recorded and the entry is skipped completely. Because the
            // entry code is never taken off eventRegistrations, an existing event registration for
            // it is removed at the end of ImportDocument.
            if (parentRegistration is null)
            {
                importResult.ImportResults.Add(new ValidationResult(new ErrorResult($"Discipline level registration for {entry.Code} could not be found!!!"), new List<IMessageValidationResult>()));
                return;
            }

            // Any of these conditions makes the entry a substitute. For example, Substitute "y",
            // EntryStatus "RVD", "res2" or "SUB" all give true, while a null EntryStatus or
            // Substitute simply fails its test.
            var substitute = entry.Substitute?.Equals("Y", StringComparison.InvariantCultureIgnoreCase) == true;
            substitute = substitute || entry.EntryStatus?.Equals("RVD", StringComparison.InvariantCultureIgnoreCase) == true;
            substitute = substitute || entry.EntryStatus?.StartsWith("RES", StringComparison.InvariantCultureIgnoreCase) == true;
            substitute = substitute || entry.EntryStatus?.Equals("SUB", StringComparison.InvariantCultureIgnoreCase) == true;

            var mappingBuilder = new MappingDelegateBuilder<Registration>(Log);
            // The substitute flag only sets the default. The switch below overrides it: Substitute
            // "Y" together with EntryStatus "ncf" first gives RESERVE, and the upper-cased "NCF"
            // case then turns it into WITHDRAWN. A null or unlisted status matches no case and
            // keeps the default.
            var status = substitute ? RegistrationStatusKind.RESERVE : RegistrationStatusKind.ENTERED;
            switch (entry.EntryStatus?.ToUpper())
            {
                case "NU":
                    status = RegistrationStatusKind.NOT_DRESSED;
                    break;
                case "NCF":
                    status = RegistrationStatusKind.WITHDRAWN;
                    break;
                case "DSQ":
                case "DQB":
                    status = RegistrationStatusKind.DISQUALIFIED;
                    break;
                case "SUS":
                    status = RegistrationStatusKind.SUSPENDED;
                    break;
            }

            // Bib is mapped only when present, Type is set only for the A and T competitor types,
            // and an unparsable SortOrder becomes Order 0.
            mappingBuilder.MapString(p => p.TournamentNodeId, _tournamentNodeIdBuilder.ToEnhancedTournamentNodeId(eventRsc.Get(), Event, null))
                          .MapString(p => p.ParticipantId, entry.Code)
                          .MapIf(p => !string.IsNullOrEmpty(entry.Bib), p =>
                          {
                              p.Bib = entry.Bib;
                          })
                          .MapString(p => p.RegistrationRoleId, parentRegistration.RegistrationRoleId)
                          .MapIf(_ => entry.Type == CompetitorTypeType.A, p =>
                          {
                              p.Type = RegistrationTypeKind.ATHLETE;
                          })
                          .MapIf(_ => entry.Type == CompetitorTypeType.T, p =>
                          {
                              p.Type = RegistrationTypeKind.TEAM;
                          })
                          .MapUnchecked(p =>
                          {
                              p.Status = status;
                          })
                          .MapUnchecked(p =>
                          {
                              p.Order = int.TryParse(entry.SortOrder, out var value) ? value : 0;
                          })
                          .MapIf(p => entry.Type == CompetitorTypeType.A, p =>
                          {
                              // Class comes from the first composed athlete only, and is null if
                              // the composition, athlete list, description or class is missing.
                              p.Class = entry.Composition?.Athlete?.FirstOrDefault()?.Description?.Class;
                          });

            // The entry code is taken off the deletion list only after its registration has been
            // handed to UpdateOrDelete.
            UpdateOrDelete(mappingBuilder, importResult, CrudState.CreateOrUpdate);
            RemoveRegistrationIfExists(eventRegistrations, x => x.ParticipantId == entry.Code);

            // Competitor types other than A and T get only the registration and the coach sync,
            // with no member links.
            switch (entry.Type)
            {
                case CompetitorTypeType.A:
                    ImportEntryAthlete(eventRsc, entry, importResult, eventRegistrations);
                    break;
                case CompetitorTypeType.T:
                    ImportEntryTeam(eventRsc, entry, importResult);
                    ImportTeamInTeam(eventRsc, entry, importResult);
                    break;
            }

            // ATHLETE, TEAM and GUIDE links belong to the team, team-of-teams and guide passes
            // (an individual entry's code is its athlete's code), so only the remaining functions
            // (the coaches) are synced here. Excluding them prevents this pass from deleting those
            // links.
            var qrParticipants = PublisherManager.QueryHandler
                                                 .Where<Rel_Participant_Participant>(r => r.ParentParticipantId == entry.Code && r.Function != "ATHLETE" && r.Function != "TEAM" && r.Function != "GUIDE").ToList();

            // Each coach is upserted as an active PERSON participant whose role is its function. A
            // coach Order that cannot be parsed becomes 0 on both the participant and the link.
            foreach (CoachType coachType in entry.Coaches.AsEmptyInsteadOfNull())
            {
                var participantBuilder = new MappingDelegateBuilder<Participant>(Log)

                    .MapString(p => p.ParticipantId, coachType.Code)
                    .MapUnchecked(p => p.Order = int.TryParse(coachType.Order, out var value) ? value : 0)
                    .MapUnchecked(p => p.Type = ParticipantTypeKind.PERSON)
                    .MapUnchecked(p => p.ParticipantRoleId = coachType.Function)
                    .MapUnchecked(p => p.FederationCode = coachType.Description?.IFId)
                    .MapUnchecked(p => p.Status = ParticipantStatusKind.ACTIVE);

                UpdateOrDelete(participantBuilder, importResult, CrudState.CreateOrUpdate);

                // The coach link is keyed by coach code and parent entry code. Its function is the
                // coach's own function, which is what keeps it out of the ATHLETE, TEAM and GUIDE
                // filter above.
                var relationBuilder = new MappingDelegateBuilder<Rel_Participant_Participant>(Log);
                // The relation here is mapped in the same way as the athlete and team links, so
                // the link's Order matches the order written on the coach participant.
                relationBuilder
                    .MapString(p => p.ParticipantId, coachType.Code)
                    .MapString(p => p.ParentParticipantId, entry.Code)
                    .MapUnchecked(p => p.Order = int.TryParse(coachType.Order, out var value) ? value : 0)
                    .MapString(p => p.Function, coachType.Function);

                UpdateOrDelete(relationBuilder, importResult, CrudState.CreateOrUpdate);
                // Keeps this coach's link off the deletion list. Only the first stored link with
                // that code is taken off, so a duplicate stays and is removed below.
                RemoveRegistrationIfExists(qrParticipants, x => x.ParticipantId == coachType.Code);
            }

            // Remaining links are non-ATHLETE/TEAM/GUIDE children of the entry that the document
            // no longer lists as coaches, for example a coach dropped from the entry.
            foreach (var qrParticipant in qrParticipants)
            {
                PublisherManager.PublishHandler.Remove(qrParticipant);
            }
        }

        /// <summary>
        /// Reconciles the GUIDE links under one athlete. It is called from both the individual and
        /// the team pass, so guides are synced wherever an athlete appears.
        /// </summary>
        private void ImportGuideRelation(AthleteResultsType athlete, IDocumentImportResult importResult)
        {
            var qrParticipants = PublisherManager.QueryHandler
                                                 .Where<Rel_Participant_Participant>(r => r.ParentParticipantId == athlete.Code && r.Function == "GUIDE").ToList();
            // The foreach casts each element of _Items to GuideType, so every element must be one.
            // A null _Items is treated as empty, which leaves every stored GUIDE link of the
            // athlete to be removed.
            foreach (GuideType guideType in athlete._Items.AsEmptyInsteadOfNull())
            {
                var mappingBuilder = new MappingDelegateBuilder<Rel_Participant_Participant>(Log);
                mappingBuilder
                    .MapString(p => p.ParticipantId, guideType.GuideID)
                    .MapString(p => p.ParentParticipantId, athlete.Code)
                    .MapUnchecked(p => p.Order = int.TryParse(guideType.Order, out int value) ? value : 0)
                    .MapString(p => p.Function, "GUIDE");

                UpdateOrDelete(mappingBuilder, importResult, CrudState.CreateOrUpdate);
                RemoveRegistrationIfExists(qrParticipants, x => x.ParticipantId == guideType.GuideID);
            }

            foreach (var qrParticipant in qrParticipants)
            {
                PublisherManager.PublishHandler.Remove(qrParticipant);
            }
        }

        /// <summary>
        /// For an individual entry, each composed athlete is upserted as a PERSON participant. Its
        /// code is taken off the event deletion list so that an event registration under the
        /// athlete's code survives, and its guides are then synced.
        /// </summary>
        private void ImportEntryAthlete(RSCodesBuilder eventRsc, EntriesEntry entry, IDocumentImportResult importResult, IList<Registration> eventRegistrations)
        {
            foreach (AthleteResultsType athleteResultsType in (entry.Composition?.Athlete).AsEmptyInsteadOfNull())
            {
                var mappingBuilder = new MappingDelegateBuilder<Participant>(Log);
                mappingBuilder
                    .MapString(p => p.ParticipantId, athleteResultsType.Code)
                    .MapUnchecked(p => p.Order = p.Order)
                    .MapUnchecked(p => p.Type = ParticipantTypeKind.PERSON)
                    .MapIf(p => !string.IsNullOrEmpty(athleteResultsType.Bib), p => p.Number = athleteResultsType.Bib)
                    .MapUnchecked(p => p.FederationCode = athleteResultsType.Description?.IFId)
                    .MapIf(p => GetParticipantStatus(entry.EntryStatus, entry.Substitute) != ParticipantStatusKind.UNDEFINED, p => p.Status = GetParticipantStatus(entry.EntryStatus, entry.Substitute));

                UpdateOrDelete(mappingBuilder, importResult, CrudState.CreateOrUpdate);

                RemoveRegistrationIfExists(eventRegistrations, x => x.ParticipantId == athleteResultsType.Code);
                ImportGuideRelation(athleteResultsType, importResult);
            }
        }

        /// <summary>
        /// Maps entry flags to a participant status. Substitute conditions are checked first, so
        /// Substitute "Y" with EntryStatus "DSQ" gives SUBSTITUTE here, while the registration
        /// status in ImportEntry becomes DISQUALIFIED.
        /// </summary>
        private ParticipantStatusKind GetParticipantStatus(string entryEntryStatus, string substitute)
        {
            if (substitute?.Equals("Y", StringComparison.InvariantCultureIgnoreCase) == true ||
                entryEntryStatus?.Equals("RVD", StringComparison.InvariantCultureIgnoreCase) == true ||
                entryEntryStatus?.StartsWith("RES", StringComparison.InvariantCultureIgnoreCase) == true ||
                entryEntryStatus?.Equals("SUB", StringComparison.InvariantCultureIgnoreCase) == true)
            {
                return ParticipantStatusKind.SUBSTITUTE;
            }
            // Unlike the registration switch, these cases are compared without upper-casing. A
            // lowercase "dsq" therefore returns UNDEFINED, and "CF" is listed only here.
            switch (entryEntryStatus)
            {
                case "CF":
                    return ParticipantStatusKind.CONFIRMED;
                case "DQB":
                case "DSQ":
                    return ParticipantStatusKind.DISQUALIFIED;
                case "SUS":
                    return ParticipantStatusKind.SUSPENDED;
                case "NCF":
                    return ParticipantStatusKind.WITHDRAWN;
                default:
                    return ParticipantStatusKind.UNDEFINED;
            }
        }

        /// <summary>
        /// Syncs a team made of teams in two levels: each sub-team's ATHLETE links under the
        /// sub-team code, then the sub-team's TEAM link under the entry code. Stale links are
        /// removed at each level.
        /// </summary>
        private void ImportTeamInTeam(RSCodesBuilder eventRsc, EntriesEntry entry, IDocumentImportResult importResult)
        {
            var qrParticipants = PublisherManager.QueryHandler
                                                 .Where<Rel_Participant_Participant>(r => r.ParentParticipantId == entry.Code && r.Function == "TEAM").ToList();

            // A missing composition or Team list yields an empty collection, so every stored TEAM
            // link of the entry is removed below.
            foreach (TeamofteamscompositionType teamOfTeamsCompositionType in entry.Composition?.Team ?? new System.Collections.ObjectModel.Collection<TeamofteamscompositionType>())
            {
                // The ATHLETE links are loaded per sub-team, so stale athletes are removed only
                // for sub-teams that the document still lists.
                var qrAthletes = PublisherManager.QueryHandler
                                                 .Where<Rel_Participant_Participant>(r => r.ParentParticipantId == teamOfTeamsCompositionType.Code && r.Function == "ATHLETE").ToList();

                foreach (TeamofteamsathleteResultsType athlete in teamOfTeamsCompositionType.Composition.AsEmptyInsteadOfNull())
                {
                    var athleteBuilder = new MappingDelegateBuilder<Rel_Participant_Participant>(Log);
                    athleteBuilder
                        .MapString(p => p.ParticipantId, athlete.Code)
                        .MapString(p => p.ParentParticipantId, teamOfTeamsCompositionType.Code)
                        .MapUnchecked(p => p.Order = int.TryParse(athlete.Order, out var value) ? value : 0)
                        .MapString(p => p.Function, "ATHLETE");

                    UpdateOrDelete(athleteBuilder, importResult, CrudState.CreateOrUpdate);
                    RemoveRegistrationIfExists(qrAthletes, x => x.ParticipantId == athlete.Code);
                }

                foreach (var qrAthlete in qrAthletes)
                {
                    PublisherManager.PublishHandler.Remove(qrAthlete);
                }

                var teamBuilder = new MappingDelegateBuilder<Rel_Participant_Participant>(Log);
                teamBuilder
                    .MapString(p => p.ParticipantId, teamOfTeamsCompositionType.Code)
                    .MapString(p => p.ParentParticipantId, entry.Code)
                    .MapUnchecked(p => p.Order = int.TryParse(teamOfTeamsCompositionType.Order, out var value) ? value : 0)
                    .MapString(p => p.Function, "TEAM");

                // The sub-team's link is written after its athletes, and the sub-team is then
                // taken off the entry's TEAM deletion list.
                UpdateOrDelete(teamBuilder, importResult, CrudState.CreateOrUpdate);
                RemoveRegistrationIfExists(qrParticipants, x => x.ParticipantId == teamOfTeamsCompositionType.Code);
            }

            foreach (var qrParticipant in qrParticipants)
            {
                PublisherManager.PublishHandler.Remove(qrParticipant);
            }
        }

        /// <summary>
        /// Links a team entry's athletes to the entry with function ATHLETE and syncs each
        /// athlete's guides. Unlike the individual pass, athlete codes are not taken off
        /// eventRegistrations here, and no Participant records are written.
        /// </summary>
        private void ImportEntryTeam(RSCodesBuilder eventRsc, EntriesEntry entry, IDocumentImportResult importResult)
        {
            var qrParticipants = PublisherManager.QueryHandler
                                                 .Where<Rel_Participant_Participant>(r => r.ParentParticipantId == entry.Code && r.Function == "ATHLETE").ToList();

            foreach (AthleteResultsType athleteResultsType in entry.Composition?.Athlete ?? new System.Collections.ObjectModel.Collection<AthleteResultsType>())
            {
                var mappingBuilder = new MappingDelegateBuilder<Rel_Participant_Participant>(Log);
                mappingBuilder
                    .MapUnchecked(p => p.ParticipantId = athleteResultsType.Code)
                    .MapUnchecked(p => p.ParentParticipantId = entry.Code)
                    .MapUnchecked(p => p.Order = int.TryParse(athleteResultsType.Order, out var value) ? value : 0)
                    .MapUnchecked(p => p.Function = "ATHLETE");

                UpdateOrDelete(mappingBuilder, importResult, CrudState.CreateOrUpdate);
                RemoveRegistrationIfExists(qrParticipants, x => x.ParticipantId == athleteResultsType.Code);
                ImportGuideRelation(athleteResultsType, importResult);
            }

            // Remaining ATHLETE links under the entry belong to athletes no longer in the team's
            // composition.
            foreach (var qrParticipant in qrParticipants)
            {
                PublisherManager.PublishHandler.Remove(qrParticipant);
            }
        }

        /// <summary>
        /// Takes off only the first item that matches, and does nothing when none matches. Callers
        /// rely on this so that whatever is left in the list is what gets deleted.
        /// </summary>
        private void RemoveRegistrationIfExists<T>(IList<T> list, Predicate<T> predicate)
        {
            var item = list.FirstOrDefault(x => predicate(x));
            if (item != null)
            {
                list.Remove(item);
            }
        }
    }
}
