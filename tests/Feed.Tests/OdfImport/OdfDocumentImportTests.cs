/*
 * Tests for the ODF document importer. Each test writes an XML document as a constant, passes its
 * file name and UTF-8 bytes to DocumentImport.Import, and then checks the records caught by a
 * fresh RecordingPublishHandler. CreateConfiguration builds the importer configuration around a
 * DispatchProxy publisher manager. Its property getters hand back that recorder, a data handler
 * and an optional query handler. StandIn answers any interface call from the method name alone.
 * StoreStandIn answers generic Where queries by filtering a live sequence, so later queries in one
 * import see records it has already published.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using DradeZa.Feed.DataImport;
using DradeZa.Feed.DataImport.Interfaces;
using DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Definitions;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.ResultTypes;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices;
using DradeZa.Feed.ServiceContract;
using Xunit;

namespace Feed.Tests.OdfImport
{
    public class OdfDocumentImportTests
    {
        /// <summary>
        /// A DT_CODES document with subtype SPORT: one CodeSet with a French and an English
        /// description, where only the English one has short and long forms.
        /// </summary>
        private const string SportCodesDocument =
            "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n" +
            "<OdfBody CompetitionCode=\"OWG2022\" DocumentCode=\"GEN-------------------------------\" DocumentType=\"DT_CODES\" DocumentSubtype=\"SPORT\" Version=\"1\" FeedFlag=\"P\" Date=\"2022-02-01\" Time=\"120000000\" LogicalDate=\"2022-02-01\" Source=\"SKTOVR1\">\n" +
            "  <Competition>\n" +
            "    <CodeSet Code=\"SKT\" Order=\"1\">\n" +
            "      <Language Language=\"FRA\" Description=\"Patinage\" />\n" +
            "      <Language Language=\"ENG\" Description=\"Skating\" ShortDescription=\"Skate\" LongDescription=\"Figure and Speed Skating\" />\n" +
            "    </CodeSet>\n" +
            "  </Competition>\n" +
            "</OdfBody>\n";

        [Fact]
        public void Sport_code_document_is_imported_into_sport_records_with_its_values()
        {
            // A new recorder for each test, so Published and Removed hold only what this one
            // import produced.
            var publishHandler = new RecordingPublishHandler();
            // DocumentImport is disposable, and the using declaration disposes it when the test
            // method ends.
            using var import = new DocumentImport(CreateConfiguration(publishHandler));

            // The bytes are encoded as UTF-8 to match the encoding named in the XML declaration.
            var result = import.Import("DT_CODES_SPORT.xml", Encoding.UTF8.GetBytes(SportCodesDocument));

            // ErrorDescription is the assertion message, so a failed import reports the importer's
            // own reason.
            Assert.True(result.Success, result.ErrorDescription);
            // OfType keeps only Sport records, so other record types may be published alongside,
            // but exactly one sport must be among them.
            var sport = Assert.Single(publishHandler.Published.OfType<Sport>());
            Assert.Equal("SKT", sport.SportId);
            // All three name fields match the ENG Language element, not the FRA one listed before
            // it.
            Assert.Equal("Skating", sport.Name.Name);
            Assert.Equal("Skate", sport.Name.ShortName);
            Assert.Equal("Figure and Speed Skating", sport.Name.LongName);
            // SKT is governed by ISU in the importer's sport-to-organization table.
            Assert.Equal("ISU", sport.OrganizationId);
        }

        /// <summary>
        /// A DT_SCHEDULE document with one unit: start and end in +08:00, Order 7, Medal 1, venue
        /// CIS, location ICE and session FSK07.
        /// </summary>
        private const string ScheduleDocument =
            "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n" +
            "<OdfBody CompetitionCode=\"OWG2022\" DocumentCode=\"FSK-------------------------------\" DocumentType=\"DT_SCHEDULE\" Version=\"3\" FeedFlag=\"P\" Date=\"2022-02-01\" Time=\"120000000\" LogicalDate=\"2022-02-01\" Source=\"FSKOVR1\">\n" +
            "  <Competition>\n" +
            "    <Unit Code=\"FSKWSINGLES-----------FNL-00010001\" PhaseType=\"3\" UnitNum=\"1\" ScheduleStatus=\"GETTING_READY\" StartDate=\"2022-02-17T18:00:00+08:00\" EndDate=\"2022-02-17T21:30:00+08:00\" Order=\"7\" Medal=\"1\" Venue=\"CIS\" Location=\"ICE\" SessionCode=\"FSK07\">\n" +
            "      <ItemName Language=\"ENG\" Value=\"Women Free Skating\" />\n" +
            "    </Unit>\n" +
            "  </Competition>\n" +
            "</OdfBody>\n";

        [Fact]
        public void Schedule_document_is_imported_into_a_unit_node_with_its_session_medal_and_venue_links()
        {
            var publishHandler = new RecordingPublishHandler();
            using var import = new DocumentImport(CreateConfiguration(publishHandler));

            var result = import.Import("DT_SCHEDULE.xml", Encoding.UTF8.GetBytes(ScheduleDocument));

            Assert.True(result.Success, result.ErrorDescription);
            // The unit code does not end in "--", so the unit is a competition unit, not a ceremony.
            var unit = Assert.Single(publishHandler.Published.OfType<TournamentNode>(), n => n.Type == TournamentNodeTypeKind.UNIT);
            // The name comes from the ItemName value in ENG.
            Assert.Equal("Women Free Skating", unit.Name.Name);
            // The node code is the UnitNum attribute "1", not the long Code attribute of the Unit
            // element.
            Assert.Equal("1", unit.Code);
            // ScheduleStatus "GETTING_READY" is expected as GETTINGREADY, without the underscore.
            Assert.Equal(TournamentNodeStatusKind.GETTINGREADY, unit.Status);
            // The start is kept as local time text.
            Assert.Equal(new DateTimeOffset(2022, 2, 17, 18, 0, 0, TimeSpan.FromHours(8)).LocalDateTime.ToString("yyyy-MM-ddTHH:mm:ss"), unit.ScheduledDate.Start.DateTime);
            // The Order attribute "7" is expected twice: here as an ORDER detail and below as the
            // order of the hierarchy relation.
            Assert.Contains(unit.Details, d => d.Code == "ORDER" && d.Value == "7");

            // The unit hangs under its session with the document's order, and Medal="1" links it to gold.
            var parent = Assert.Single(publishHandler.Published.OfType<Rel_TournamentNode_TournamentNode>(), r => r.TournamentNodeId == unit.TournamentNodeId);
            Assert.Equal(Rel_TournamentNode_TournamentNodeTypeKind.HIERARCHY, parent.Type);
            Assert.Equal(7, parent.Order);
            // Contains rather than Equal, because the parent id is a composed string and only the
            // session code part is checked.
            Assert.Contains("FSK07", parent.ParentTournamentNodeId);
            Assert.Contains(publishHandler.Published.OfType<Rel_TournamentNode_Category>(), r => r.TournamentNodeId == unit.TournamentNodeId && r.CategoryId == "GOLDMEDAL");
            var venues = publishHandler.Published.OfType<Rel_TournamentNode_VenueLocation>().Where(r => r.TournamentNodeId == unit.TournamentNodeId).Select(r => r.VenueLocationId);
            // Assert.Equal compares the sequences in order, so exactly two links are expected,
            // with the venue link before the location link.
            Assert.Equal(new[] { "Venue.CIS", "Location.ICE" }, venues);
        }

        /// <summary>
        /// A participant biography that has only a bare Language element and no other sections.
        /// </summary>
        private const string ParticipantBiographyDocument =
            "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n" +
            "<OdfBody CompetitionCode=\"OWG2022\" DocumentCode=\"SKT-------------------------------\" DocumentSubcode=\"1234567\" DocumentType=\"DT_BIO_PAR\" Version=\"1\" FeedFlag=\"P\" Date=\"2022-02-01\" Time=\"120000000\" LogicalDate=\"2022-02-01\" Source=\"SKTOVR1\">\n" +
            "  <Competition>\n" +
            "    <ParticipantBiography Code=\"1234567\">\n" +
            "      <Language Language=\"ENG\" />\n" +
            "    </ParticipantBiography>\n" +
            "  </Competition>\n" +
            "</OdfBody>\n";

        [Fact]
        public void Participant_biography_without_interest_section_is_imported()
        {
            var publishHandler = new RecordingPublishHandler();
            using var import = new DocumentImport(CreateConfiguration(publishHandler));

            var result = import.Import("DT_BIO_PAR.xml", Encoding.UTF8.GetBytes(ParticipantBiographyDocument));

            Assert.True(result.Success, result.ErrorDescription);
            // The person id is the ParticipantBiography Code, which here equals the
            // DocumentSubcode.
            Assert.Single(publishHandler.Published.OfType<Person>(), p => p.PersonId == "1234567");
        }

        /// <summary>
        /// The Discipline list has "STK" and "skt", the context discipline SKT in lower case.
        /// </summary>
        private const string LocationCodesDocument =
            "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n" +
            "<OdfBody CompetitionCode=\"OWG2022\" DocumentCode=\"GEN-------------------------------\" DocumentType=\"DT_CODES\" DocumentSubtype=\"LOCATION\" Version=\"1\" FeedFlag=\"P\" Date=\"2022-02-01\" Time=\"120000000\" LogicalDate=\"2022-02-01\" Source=\"SKTOVR1\">\n" +
            "  <Competition>\n" +
            "    <CodeSet Code=\"ICE\" Discipline=\"STK,skt\" VenueCode=\"CIS\" Competition=\"Y\">\n" +
            "      <Language Language=\"ENG\" Description=\"Ice Rink\" />\n" +
            "    </CodeSet>\n" +
            "  </Competition>\n" +
            "</OdfBody>\n";

        [Fact]
        public void Location_listing_the_discipline_in_other_case_is_linked_to_the_discipline_node()
        {
            var publishHandler = new RecordingPublishHandler();
            using var import = new DocumentImport(CreateConfiguration(publishHandler));

            var result = import.Import("DT_CODES_LOCATION.xml", Encoding.UTF8.GetBytes(LocationCodesDocument));

            Assert.True(result.Success, result.ErrorDescription);
            // Single: only one link is expected, so the "STK" entry must produce none.
            var link = Assert.Single(publishHandler.Published.OfType<Rel_TournamentNode_VenueLocation>());
            Assert.Equal("Location.ICE", link.VenueLocationId);
            // The first three parts match TestEventContext (tournament OG, season 2022,
            // competition OWG2022), then discipline SKT, then five empty parts for the lower
            // levels.
            Assert.Equal("OG;2022;OWG2022;SKT;;;;;", link.TournamentNodeId);
        }

        /// <summary>
        /// A DT_CODES VENUE_LINKS document in which the CodeSet Code names the venue and the Region
        /// attribute names its parent region.
        /// </summary>
        private const string VenueLinksCodesDocument =
            "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n" +
            "<OdfBody CompetitionCode=\"OWG2022\" DocumentCode=\"GEN-------------------------------\" DocumentType=\"DT_CODES\" DocumentSubtype=\"VENUE_LINKS\" Version=\"1\" FeedFlag=\"P\" Date=\"2022-02-01\" Time=\"120000000\" LogicalDate=\"2022-02-01\" Source=\"SKTOVR1\">\n" +
            "  <Competition>\n" +
            "    <CodeSet Code=\"CIS\" Region=\"R1\">\n" +
            "      <Language Language=\"ENG\" Description=\"Capital Indoor Stadium\" />\n" +
            "    </CodeSet>\n" +
            "  </Competition>\n" +
            "</OdfBody>\n";

        [Fact]
        public void Venue_link_joins_the_venue_to_its_region_by_their_venue_location_ids()
        {
            var publishHandler = new RecordingPublishHandler();
            using var import = new DocumentImport(CreateConfiguration(publishHandler));

            var result = import.Import("DT_CODES_VENUE_LINKS.xml", Encoding.UTF8.GetBytes(VenueLinksCodesDocument));

            Assert.True(result.Success, result.ErrorDescription);
            // The same ids as the venue importer ("Venue.CIS") and the weather region importer ("Region.R1") write.
            var link = Assert.Single(publishHandler.Published.OfType<Rel_VenueLocation_VenueLocation>());
            // The child of the relation is the venue, and the region is the parent.
            Assert.Equal("Venue.CIS", link.VenueLocationId);
            Assert.Equal("Region.R1", link.ParentVenueLocationId);
        }

        // The same team wins two medals, so its official is met twice; the official has no
        // function and the athlete's second guide has no order.
        private const string MedallistsDocument =
            "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n" +
            "<OdfBody CompetitionCode=\"OWG2022\" DocumentCode=\"SKT-------------------------------\" DocumentType=\"DT_MEDALLISTS\" Version=\"1\" FeedFlag=\"P\" Date=\"2022-02-01\" Time=\"120000000\" LogicalDate=\"2022-02-01\" Source=\"SKTOVR1\">\n" +
            "  <Competition>\n" +
            "    <Medal Code=\"ME_GOLD\">\n" +
            "      <Competitor Code=\"T1\" Type=\"T\">\n" +
            "        <Officials><Official Code=\"C1\" /></Officials>\n" +
            "        <Composition><Athlete Code=\"A1\"><Guide GuideID=\"G1\" Order=\"1\" /><Guide GuideID=\"G2\" /></Athlete></Composition>\n" +
            "      </Competitor>\n" +
            "    </Medal>\n" +
            "    <Medal Code=\"ME_SILVER\">\n" +
            "      <Competitor Code=\"T1\" Type=\"T\">\n" +
            "        <Officials><Official Code=\"C1\" /></Officials>\n" +
            "      </Competitor>\n" +
            "    </Medal>\n" +
            "  </Competition>\n" +
            "</OdfBody>\n";

        [Fact]
        public void Medallists_with_an_official_without_function_and_a_guide_without_order_are_imported()
        {
            var publishHandler = new RecordingPublishHandler();
            using var import = new DocumentImport(CreateConfiguration(publishHandler));

            var result = import.Import("DT_MEDALLISTS.xml", Encoding.UTF8.GetBytes(MedallistsDocument));

            Assert.True(result.Success, result.ErrorDescription);
            // Although T1 appears under two medals, the import must produce exactly one Result
            // record with exactly one team entry in it.
            var team = Assert.Single(Assert.Single(publishHandler.Published.OfType<Result>()).Results);
            // The official C1 is read twice but must be a single member of the team.
            var official = Assert.Single(team.Members, m => m.ParticipantId == "C1");
            // No Function attribute is given, yet exactly one FUNCTION detail is expected on the
            // official.
            Assert.Single(official.Details, d => d.Code == "FUNCTION");
            // Guide G2 has no Order attribute but must still be imported as a GUIDE member.
            Assert.Contains(team.Members, m => m.ParticipantId == "G2" && m.ParticipantType == BaseTeamMembersDetailedResultParticipantTypeKind.GUIDE);
        }

        /// <summary>
        /// A DT_PARTIC_TEAMS document with one team whose Status is HIS.
        /// </summary>
        private const string TeamsDocument =
            "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n" +
            "<OdfBody CompetitionCode=\"OWG2022\" DocumentCode=\"SKT-------------------------------\" DocumentType=\"DT_PARTIC_TEAMS\" Version=\"1\" FeedFlag=\"P\" Date=\"2022-02-01\" Time=\"120000000\" LogicalDate=\"2022-02-01\" Source=\"SKTOVR1\">\n" +
            "  <Competition>\n" +
            "    <Team Code=\"T1\" Organisation=\"CAN\" Name=\"Canada\" Status=\"HIS\" />\n" +
            "  </Competition>\n" +
            "</OdfBody>\n";

        [Fact]
        public void Team_with_historical_status_is_not_current()
        {
            var publishHandler = new RecordingPublishHandler();
            using var import = new DocumentImport(CreateConfiguration(publishHandler));

            var result = import.Import("DT_PARTIC_TEAMS.xml", Encoding.UTF8.GetBytes(TeamsDocument));

            Assert.True(result.Success, result.ErrorDescription);
            // The single team published must have IsCurrent false.
            Assert.False(Assert.Single(publishHandler.Published.OfType<Team>()).IsCurrent);
        }

        /// <summary>
        /// A DT_ENTRIES document for an individual entry A1 with one coach C1 (function COACH,
        /// order 1).
        /// </summary>
        private const string EntriesDocument =
            "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n" +
            "<OdfBody CompetitionCode=\"OWG2022\" DocumentCode=\"FSKWSINGLES-----------------------\" DocumentType=\"DT_ENTRIES\" Version=\"1\" FeedFlag=\"P\" Date=\"2022-02-01\" Time=\"120000000\" LogicalDate=\"2022-02-01\" Source=\"FSKOVR1\">\n" +
            "  <Competition>\n" +
            "    <Entry Code=\"A1\" Type=\"A\">\n" +
            "      <Coaches><Coach Code=\"C1\" Function=\"COACH\" Order=\"1\" /></Coaches>\n" +
            "    </Entry>\n" +
            "  </Competition>\n" +
            "</OdfBody>\n";

        [Fact]
        public void Entry_coach_is_imported_as_a_participant_and_linked_to_the_entry()
        {
            var publishHandler = new RecordingPublishHandler();
            // Here the query handler finds nothing, since Where yields empty arrays.
            // RegisteredDataHandler gives every participant a registration.
            using var import = new DocumentImport(CreateConfiguration(publishHandler, Stand<IQueryHandler>(_ => null), new RegisteredDataHandler()));

            var result = import.Import("DT_ENTRIES.xml", Encoding.UTF8.GetBytes(EntriesDocument));

            Assert.True(result.Success, result.ErrorDescription);
            // The coach is published as a participant in its own right, and its role is taken from
            // the Function attribute.
            var coach = Assert.Single(publishHandler.Published.OfType<Participant>(), p => p.ParticipantId == "C1");
            Assert.Equal("COACH", coach.ParticipantRoleId);
            // The coach is linked with the entry's athlete A1 as the parent.
            Assert.Single(publishHandler.Published.OfType<Rel_Participant_Participant>(), r => r.ParticipantId == "C1" && r.ParentParticipantId == "A1");
        }

        [Fact]
        public void Individual_entry_keeps_its_athletes_guide_links_and_a_confirmed_athlete_is_not_a_substitute()
        {
            var publishHandler = new RecordingPublishHandler();
            // Queries made during the import search the recorder's live Published list, so they
            // see records published earlier in the same run.
            var queryHandler = DispatchProxy.Create<IQueryHandler, StoreStandIn>();
            ((StoreStandIn)(object)queryHandler).Answer = _ => null;
            ((StoreStandIn)(object)queryHandler).Stored = () => publishHandler.Published;
            using var import = new DocumentImport(CreateConfiguration(publishHandler, queryHandler, new RegisteredDataHandler()));
            // Each of the two Replace targets occurs once in EntriesDocument. The result gives the
            // Entry EntryStatus CF and adds a Composition in which A1 has guide G1 with order 1.
            var entries = EntriesDocument.Replace("Type=\"A\">", "Type=\"A\" EntryStatus=\"CF\">")
                                         .Replace("</Coaches>", "</Coaches><Composition><Athlete Code=\"A1\"><Guide GuideID=\"G1\" Order=\"1\" /></Athlete></Composition>");

            var result = import.Import("DT_ENTRIES.xml", Encoding.UTF8.GetBytes(entries));

            Assert.True(result.Success, result.ErrorDescription);
            // The guide link for G1 must not be removed as stale in the same import that creates
            // it.
            Assert.DoesNotContain(publishHandler.Removed.OfType<Rel_Participant_Participant>(), r => r.ParticipantId == "G1");
            // EntryStatus "CF" on the entry is expected to give A1 the CONFIRMED status.
            Assert.Equal(ParticipantStatusKind.CONFIRMED, Assert.Single(publishHandler.Published.OfType<Participant>(), p => p.ParticipantId == "A1").Status);
        }

        // Two record codes listed on one event node; each broken record has one world record.
        private const string RecordDocument =
            "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n" +
            "<OdfBody CompetitionCode=\"OWG2022\" DocumentCode=\"FSKWSINGLES-----------------------\" DocumentType=\"DT_RECORD\" DocumentSubtype=\"FULL\" Version=\"1\" FeedFlag=\"P\" Date=\"2022-02-01\" Time=\"120000000\" LogicalDate=\"2022-02-01\" Source=\"FSKOVR1\">\n" +
            "  <Competition>\n" +
            "    <Record Code=\"FSKW1\"><RecordType RecordType=\"WR\"><RecordData Order=\"1\" Unit=\"FSKWSINGLES-----------FNL-00010001\"><Competitor Code=\"A1\" Type=\"A\" /></RecordData></RecordType></Record>\n" +
            "    <Record Code=\"FSKW2\"><RecordType RecordType=\"WR\"><RecordData Order=\"1\" Unit=\"FSKWSINGLES-----------FNL-00010001\"><Competitor Code=\"A2\" Type=\"A\" /></RecordData></RecordType></Record>\n" +
            "  </Competition>\n" +
            "</OdfBody>\n";

        /// <summary>
        /// Both records share the same unit. The query handler adds an event node that lists both
        /// codes, which the import can find when it checks for stale records.
        /// </summary>
        [Fact]
        public void Record_document_keeps_the_records_of_another_code_on_the_same_event()
        {
            var publishHandler = new RecordingPublishHandler();
            // The query handler returns the event node first, followed by whatever has been
            // published so far.
            using var import = new DocumentImport(CreateConfiguration(publishHandler, RecordEventQueryHandler(publishHandler)));

            var result = import.Import("DT_RECORD.xml", Encoding.UTF8.GetBytes(RecordDocument));

            Assert.True(result.Success, result.ErrorDescription);
            // The pass for FSKW2 must not take the record just imported for FSKW1 as stale.
            Assert.Equal(new[] { "WR_FSKW1_1", "WR_FSKW2_1" }, publishHandler.Published.OfType<DradeZa.Feed.ServiceContract.Record>().Select(r => r.RecordId));
            // Nothing at all may be removed, whatever its record type.
            Assert.Empty(publishHandler.Removed);
        }

        [Fact]
        public void Record_of_a_team_without_composition_is_imported()
        {
            var publishHandler = new RecordingPublishHandler();
            using var import = new DocumentImport(CreateConfiguration(publishHandler, RecordEventQueryHandler(publishHandler)));

            // The record of FSKW2 is held by a team, with no Composition element.
            var teamRecord = RecordDocument.Replace("Code=\"A2\" Type=\"A\"", "Code=\"T1\" Type=\"T\"");

            var result = import.Import("DT_RECORD.xml", Encoding.UTF8.GetBytes(teamRecord));

            Assert.True(result.Success, result.ErrorDescription);
            // Exactly one record must carry the team id T1 as its participant.
            Assert.Single(publishHandler.Published.OfType<DradeZa.Feed.ServiceContract.Record>(), r => r.ParticipantId == "T1");
        }

        // Finds the event node that lists both record codes, and what the import has published.
        private static IQueryHandler RecordEventQueryHandler(RecordingPublishHandler publishHandler)
        {
            // One EVENT node with two RECORDS/CODES details, one for each record code in
            // RecordDocument.
            var eventNode = new TournamentNode { TournamentNodeId = "EVT", Type = TournamentNodeTypeKind.EVENT };
            eventNode.Details.Add(new BaseExtension { Type = "RECORDS", Code = "CODES", Value = "FSKW1" });
            eventNode.Details.Add(new BaseExtension { Type = "RECORDS", Code = "CODES", Value = "FSKW2" });
            var queryHandler = DispatchProxy.Create<IQueryHandler, StoreStandIn>();
            ((StoreStandIn)(object)queryHandler).Answer = _ => null;
            ((StoreStandIn)(object)queryHandler).Stored = () => publishHandler.Published.Prepend(eventNode);
            return queryHandler;
        }

        [Fact]
        public void Document_of_unknown_type_is_not_imported()
        {
            var publishHandler = new RecordingPublishHandler();
            using var import = new DocumentImport(CreateConfiguration(publishHandler));
            // Only DocumentType is changed. The body is still a valid sport code set, so the
            // failure comes from the unknown type alone.
            var unknown = SportCodesDocument.Replace("DocumentType=\"DT_CODES\"", "DocumentType=\"DT_UNKNOWN\"");

            var result = import.Import("DT_UNKNOWN.xml", Encoding.UTF8.GetBytes(unknown));

            Assert.False(result.Success);
            // The error text is compared exactly, so any change to the importer's wording breaks
            // this test.
            Assert.Equal("Document type could not be detected.", result.ErrorDescription);
            // A failed detection must publish nothing.
            Assert.Empty(publishHandler.Published);
        }

        /// <summary>
        /// Builds the importer configuration around the given recorder. When no data handler is
        /// given, an empty one is used. A missing query handler is covered by the proxy rule that
        /// returns a fresh null-answering proxy for any interface-typed result.
        /// </summary>
        private static DalvatixImporterConfiguration CreateConfiguration(RecordingPublishHandler publishHandler, IQueryHandler queryHandler = null, IDataHandler dataHandler = null)
        {
            // The tournament node id builder (DradeZa.Feed.Services) reads its RSC exception list
            // from this local override first; its embedded copy is not in the repo, so an empty
            // list is given here.
            Directory.CreateDirectory("Resources");
            // The file is rewritten on every call, relative to the working directory, so each test
            // starts from the same empty JSON object.
            File.WriteAllText(@".\Resources\RscMappingExceptionsWhiteList.json", "{}");

            // Answers are keyed by property getter method names. Any other member gets null from
            // the lambda, and StandIn then turns it into a proxy or a default value.
            var publisherManager = Stand<IPublisherManager>(name => name switch
            {
                "get_PublishHandler" => publishHandler,
                "get_DataHandler" => dataHandler ?? new EmptyDataHandler(),
                "get_QueryHandler" => queryHandler,
                _ => null,
            });

            // The logging handler answers null to everything, so its void calls do nothing and its
            // value-returning calls get defaults or nested proxies.
            var configuration = new DalvatixImporterConfiguration
            {
                LoggingApplicationHandler = Stand<ILoggingApplicationHandler>(_ => null),
                PublisherManager = publisherManager,
                EventContext = new TestEventContext(),
            };
            // Adds the assembly that defines DalvatixImporterConfiguration to the configuration's
            // ImplementingAssemblies.
            configuration.ImplementingAssemblies.Add(typeof(DalvatixImporterConfiguration).Assembly);
            return configuration;
        }

        /// <summary>
        /// DispatchProxy.Create needs T to be an interface. The object it returns is both T and
        /// StandIn, which is why it is cast through object to set Answer.
        /// </summary>
        private static T Stand<T>(Func<string, object> answer)
        {
            var proxy = DispatchProxy.Create<T, StandIn>();
            ((StandIn)(object)proxy).Answer = answer;
            return proxy;
        }

        /// <summary>
        /// Answers calls on any interface through DispatchProxy. It must stay unsealed with a
        /// parameterless constructor so that DispatchProxy can derive from it.
        /// </summary>
        public class StandIn : DispatchProxy
        {
            /// <summary>
            /// Gets only the method name, not the arguments, so every overload of a name gets the
            /// same answer.
            /// </summary>
            public Func<string, object> Answer { get; set; }

            // A query (Where<T>) finds nothing stored yet; other calls without an answer give a
            // stand-in of the interface they return (e.g. an index specification) or the default value.
            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                // The element type is the method's first generic argument, so Where<Person>
                // returns an empty Person[], whatever Answer would say.
                if (targetMethod.Name == "Where" && targetMethod.IsGenericMethod)
                    return Array.CreateInstance(targetMethod.GetGenericArguments()[0], 0);
                var answer = Answer(targetMethod.Name);
                var returnType = targetMethod.ReturnType;
                // A non-null answer is returned as it is, and void methods return null.
                if (answer != null || returnType == typeof(void))
                    return answer;
                if (returnType.IsInterface)
                {
                    // A nested proxy that answers null to everything, so chained calls on returned
                    // interfaces keep working without setup.
                    var proxy = (StandIn)DispatchProxy.Create(returnType, typeof(StandIn));
                    proxy.Answer = _ => null;
                    return proxy;
                }
                // Value types get their default instance, such as 0 or false. Any other class type
                // gets null.
                return returnType.IsValueType ? Activator.CreateInstance(returnType) : null;
            }
        }

        /// <summary>A query handler whose queries (Where&lt;T&gt;) search the given records.</summary>
        public class StoreStandIn : StandIn
        {
            /// <summary>
            /// A function rather than a list, so the sequence is read again at each query and
            /// includes records published after setup.
            /// </summary>
            public Func<IEnumerable<object>> Stored { get; set; }

            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                if (targetMethod.Name != "Where" || !targetMethod.IsGenericMethod)
                    return base.Invoke(targetMethod, args);
                var type = targetMethod.GetGenericArguments()[0];
                // The first argument is taken to be a lambda expression tree. It is compiled on
                // each query and called once per item through DynamicInvoke, which returns a boxed
                // bool.
                var predicate = ((System.Linq.Expressions.LambdaExpression)args[0]).Compile();
                // Filtering by type first means the predicate only ever sees instances of the
                // queried type.
                var found = Stored().Where(type.IsInstanceOfType).Where(item => (bool)predicate.DynamicInvoke(item)).ToArray();
                // The matches are copied into an array of the exact generic type, since an
                // object[] is not a T[].
                var typed = Array.CreateInstance(type, found.Length);
                found.CopyTo(typed, 0);
                return typed;
            }
        }

        /// <summary>
        /// Supplies the event and discipline that the importer's ids are built from.
        /// </summary>
        private class TestEventContext : IEventContext
        {
            public TestEventContext()
            {
                var eventModel = DradeZa.Feed.Infrastructure.Models.Event.Parse("WOLG22");
                // These three values override what Parse("WOLG22") produced. They appear in the
                // expected node id "OG;2022;OWG2022;SKT;;;;;".
                eventModel.CompetitionCode = "OWG2022";
                eventModel.Season = 2022;
                eventModel.Tournament = "OG";
                Event = eventModel;
                Discipline = DradeZa.Feed.Infrastructure.Models.Discipline.Parse("SKT");
            }

            /// <summary>
            /// Staging, sport and venue are left null; only the event and the discipline are
            /// provided.
            /// </summary>
            public IStaging Staging => null;
            public ISport Sport => null;
            public IDiscipline Discipline { get; }
            public IEvent Event { get; }
            public IVenue Venue => null;
        }

        /// <summary>
        /// Every lookup finds nothing: empty sequences and the default for single instances.
        /// </summary>
        private class EmptyDataHandler : IDataHandler
        {
            public IEnumerable<T> GetInstances<T>() where T : IDataTransportType => Enumerable.Empty<T>();
            public T GetInstance<T>(ITransportTypeFilter<T> filter) where T : IDataTransportType => default;
            public IEnumerable<IDataTransportType> GetInstances(Type transportType) => Enumerable.Empty<IDataTransportType>();
        }

        /// <summary>Holds, for any participant, the discipline-level registration an entry needs.</summary>
        private class RegisteredDataHandler : EmptyDataHandler, IDataHandler
        {
            /// <summary>
            /// The new keyword hides the base method, and re-listing IDataHandler on the class maps
            /// the interface's GetInstance to this version. A RegistrationKeyFilter gets a
            /// registration that echoes its participant and node ids, and any other filter gets the
            /// default.
            /// </summary>
            public new T GetInstance<T>(ITransportTypeFilter<T> filter) where T : IDataTransportType =>
                filter is RegistrationKeyFilter key ? (T)(object)new Registration { ParticipantId = key.ParticipantId, TournamentNodeId = key.TournamentNodeId, RegistrationRoleId = "AA01" } : default;
        }

        /// <summary>Keeps every record the importer hands to the feed.</summary>
        private class RecordingPublishHandler : IPublishHandler
        {
            /// <summary>
            /// Every message passed to a Publish, AddOrUpdate or Update overload, in call order and
            /// with repeats kept.
            /// </summary>
            public List<IDataTransportType> Published { get; } = new List<IDataTransportType>();
            /// <summary>
            /// Every message passed to a Remove overload, in call order.
            /// </summary>
            public List<IDataTransportType> Removed { get; } = new List<IDataTransportType>();

            /// <summary>
            /// Records the message and reports success, so the importer never sees a failed
            /// publish.
            /// </summary>
            private IResult<T> Keep<T>(T message) where T : class, IDataTransportType
            {
                Published.Add(message);
                return new SuccessResult<T>(message);
            }

            /// <summary>
            /// onlyIfChanged is ignored, so a record published twice appears twice in Published.
            /// </summary>
            public IResult<T> Publish<T>(T message) where T : class, IDataTransportType => Keep(message);
            public IResult<T> Publish<T>(T message, bool onlyIfChanged) where T : class, IDataTransportType => Keep(message);
            public IResult Publish(IDataTransportType message) => Keep(message);
            public IResult Publish(IDataTransportType message, bool onlyIfChanged) => Keep(message);
            public IResult<T> Remove<T>(T message) where T : class, IDataTransportType { Removed.Add(message); return new SuccessResult<T>(message); }
            public IResult Remove(IDataTransportType message) { Removed.Add(message); return new SuccessResult(); }
            /// <summary>
            /// The update delegate is never called; the message is stored as it was passed in.
            /// </summary>
            public IResult<TMessage> AddOrUpdate<TMessage>(TMessage message, Action<TMessage> updateDelegate) where TMessage : class, IDataTransportType => Keep(message);
            public IResult<TMessage> AddOrUpdate<TMessage>(TMessage message, Action<TMessage> updateDelegate, bool onlyIfChanged) where TMessage : class, IDataTransportType => Keep(message);
            public IResult<TMessage> Update<TMessage>(TMessage message, Action<TMessage> updateDelegate) where TMessage : class, IDataTransportType => Keep(message);
            public IResult<TMessage> Update<TMessage>(TMessage message, Action<TMessage> updateDelegate, bool onlyIfChanged) where TMessage : class, IDataTransportType => Keep(message);
            /// <summary>
            /// Claims a publisher for every transport type.
            /// </summary>
            public bool HasPublisher(Type transportType) => true;
        }
    }
}
