/*
 * Reads and replaces the officials assigned to competition segments. Each public method opens its
 * own NHibernate session and transaction and loads the segment by id. Reads either map the stored
 * OfficialInSegment entities into DTOs or build a fixed list of empty official slots from the
 * segment's judge count and season. Every write goes through SetOfficialPerSegment, which deletes
 * a segment's officials and recreates them from the request. The bulk variants apply one request
 * to every segment of the same category, or to every segment of the same type in the event.
 * SetSegmentOfficials first rejects any requested person whose accreditation for the competition
 * is Canceled.
 */
using MelbeVex.Infrastructure.Common.Connections;
using NHibernate;
using ServiceContracts;
using ServiceContracts.Events;
using ServiceContracts.Events.Officials;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using MelbeVex.CompetitionManagement.Services;
using MelbeVex.Infrastructure.Common.NamesGenerators;
using MelbeVex.Infrastructure.DomainModel.Competition;
using Season = MelbeVex.Infrastructure.DomainModel.Competition.Season;

namespace MelbeVex.CompetitionManagement.Services.Segment
{
    public class OfficialHelper : IOfficialHelper
    {
        public IMapper Mapper { get; set; }
        public IPrintNamesGenerator NamesGenerator { get; set; }
        public ISessionManager SessionManager { get; set; }

        public GetSegmentOfficialsResponse GetSegmentOfficials(GetSegmentOfficialsRequest request)
        {
            var response = new GetSegmentOfficialsResponse
            {
                Officials = new List<SegmentOfficialDto>()
            };
            using (var session = SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    // Load returns a proxy without querying. An unknown SegmentId therefore only
                    // fails, with an NHibernate exception, once CreateOfficialFor touches the
                    // segment's officials.
                    var segment = session.Load<Infrastructure.DomainModel.Competition.Segment>(request.SegmentId);
                    response.Officials = CreateOfficialFor(segment);
                    transaction.Commit();
                }
            }
            return response;
        }
        public GetSegmentOfficialsPlaceholderResponse GetSegmentOfficialsPlaceholder(GetSegmentOfficialsPlaceholderRequest request)
        {
            var response = new GetSegmentOfficialsPlaceholderResponse
            {
                Officials = new List<SegmentOfficialPlaceholderDto>()
            };
            using (var session = SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    var segment = session.Load<Infrastructure.DomainModel.Competition.Segment>(request.SegmentId);
                    // The placeholder list depends only on the segment's judge count and season,
                    // not on who is currently assigned.
                    response.Officials = CreateOfficialPlaceholderFor(segment);
                    transaction.Commit();
                }
            }
            return response;
        }
        public Response SetNationToIsu(SaveSegmentOfficialsRequest request)
        {
            using (var session = SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    var segment = session.Load<Infrastructure.DomainModel.Competition.Segment>(request.SegmentId);
                    // Every official already on the segment is flagged IsISU. The request's own
                    // officials list is not read here; only its SegmentId is used.
                    var isu = true;
                    foreach (var official in segment.Officials)
                    {
                        official.IsISU = isu;
                        session.SaveOrUpdate(official);
                    }
                    transaction.Commit();
                }
            }
            return new Response();
        }
        public Response SetOfficialsPerCategory(SaveSegmentOfficialsRequest request)
        {
            using (var session = SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    var segment = session.Load<Infrastructure.DomainModel.Competition.Segment>(request.SegmentId);
                    // The parent category's segments include the requested segment itself, so it
                    // is rewritten as well. All segments are rewritten in one transaction, so an
                    // exception before Commit leaves none of them changed.
                    foreach (var simmilarSegment in segment.ParentCategory.Segments)
                    {
                        SetOfficialPerSegment(request, simmilarSegment, session);
                    }
                    transaction.Commit();
                }
            }
            return new Response();
        }
        public Response SetOfficialsPerSegmentType(SaveSegmentOfficialsRequest request)
        {
            using (var session = SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    var segment = session.Load<Infrastructure.DomainModel.Competition.Segment>(request.SegmentId);
                    // Collects segments from every category of the parent event whose SegmentType
                    // equals the requested segment's. Example: with three categories each holding
                    // one segment of that type, three segments receive the same officials list.
                    foreach (var simmilarSegment in segment
                        .ParentCategory
                        .ParentEvent
                        .Categories
                        .SelectMany(c => c.Segments)
                        .Where(s => s.SegmentType.Equals(segment.SegmentType)))
                    {
                        SetOfficialPerSegment(request, simmilarSegment, session);
                    }
                    transaction.Commit();
                }
            }
            return new Response();
        }
        public Response SetSegmentOfficials(SaveSegmentOfficialsRequest request)
        {
            using (var session = SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    var segment = session.Load<Infrastructure.DomainModel.Competition.Segment>(request.SegmentId);
                    // Accreditation is checked against the competition setting this segment
                    // belongs to.
                    var competitionSetting = segment.ParentCategory.ParentEvent.CompetitionSetting;

                    foreach (var official in request.Officials)
                    {
                        // Get returns null for an unknown id, so such entries are skipped by the
                        // check instead of failing here.
                        var person = session.Get<Infrastructure.DomainModel.Athletes.Person>(official.Id);
                        if (person is not null)
                        {
                            var validationResponse =
                                OfficialAccreditationValidation.ValidateOfficialNotCanceledForCompetition(person,
                                    competitionSetting);
                            if (validationResponse is not null)
                            {
                                // Nothing has been changed yet, so the segment's officials stay as
                                // they were. The first Canceled person stops the whole save and
                                // its error response is returned.
                                transaction.Rollback();
                                return validationResponse;
                            }
                        }
                    }

                    // The replacement runs only after every requested person found in the database
                    // has passed the check.
                    SetOfficialPerSegment(request, segment, session);
                    transaction.Commit();
                }
            }
            return new Response();
        }

        /// <summary>
        /// Builds one DTO per assigned official. The person is mapped first, then the
        /// OfficialInSegment is mapped onto the same DTO, so its values overwrite any members the
        /// two share.
        /// </summary>
        private List<SegmentOfficialDto> CreateOfficialFor(Infrastructure.DomainModel.Competition.Segment segment)
        {
            var officialsDto = new List<SegmentOfficialDto>();
            foreach (var official in segment.Officials)
            {
                var dto = Mapper.Map<SegmentOfficialDto>(official.Person);
                Mapper.Map(official, dto);
                // A mapped index of 0 is sent as null, while any other index is kept. Example: an
                // official with index 0 comes back with OfficialIndex null, and judge 3 keeps 3.
                dto.OfficialIndex = dto.OfficialIndex != 0
                    ? dto.OfficialIndex
                    : null;
                dto.NationIsIsu = official.IsISU;

                dto.DisplayName = NamesGenerator.GetNameLongFrom(official.Person);
                officialsDto.Add(dto);
            }
            return officialsDto;
        }

        /// <summary>
        /// Creates an unsaved OfficialInSegment without a person or segment; the caller attaches
        /// both. The requested index is stored as JudgeId only for judges and technical
        /// controllers. Example: a Judge with index 4 gets JudgeId 4, while a Referee with index 4
        /// gets no JudgeId.
        /// </summary>
        private OfficialInSegment CreateOfficialFunctionFor(SaveSegmentOfficial saveSegmentOfficial)
        {
            var official = new OfficialInSegment
            {
                Function = Mapper.Map<Infrastructure.DomainModel.Competition.SegmentOfficialFunction>(saveSegmentOfficial.OfficialType),
                IsISU = saveSegmentOfficial.NationIsIsu
            };
            if (saveSegmentOfficial.OfficialIndex.HasValue)
            {
                if (saveSegmentOfficial.OfficialType == SegmentOfficialType.Judge || saveSegmentOfficial.OfficialType == SegmentOfficialType.TechnicalController)
                {
                    official.JudgeId = saveSegmentOfficial.OfficialIndex.Value;
                }
            }
            return official;
        }

        /// <summary>
        /// Builds the empty slots shown before officials are chosen. A null anywhere in the chain
        /// from segment to season falls back to Season2425, and a null segment also falls back to
        /// nine judges.
        /// </summary>
        private static IList<SegmentOfficialPlaceholderDto> CreateOfficialPlaceholderFor(Infrastructure.DomainModel.Competition.Segment? segment)
        {
            var season = segment?.ParentCategory?.ParentEvent?.CompetitionSetting?.Season ?? Season.Season2425;

            var officials = new List<SegmentOfficialPlaceholderDto>
            {
                new() {OfficialType = SegmentOfficialType.Referee}
            };

            // Judges are numbered from 1 to NumberOfJudges, and a count of 0 adds none. Trace for
            // 7 judges: Referee, Judges 1 to 7, TechnicalSpecialist, two controller-row slots,
            // DataOperator and ReplayOperator give 13 entries.
            for (var judgeIndex = 1; judgeIndex <= (segment?.NumberOfJudges ?? 9); judgeIndex++)
            {
                officials.Add(new SegmentOfficialPlaceholderDto { OfficialType = SegmentOfficialType.Judge, OfficialIndex = judgeIndex });
            }

            officials.Add(new SegmentOfficialPlaceholderDto { OfficialType = SegmentOfficialType.TechnicalSpecialist });

            // The comparison relies on the order of the Season enum. Up to Season2324 there is one
            // unindexed TechnicalController plus an AssistantTechnicalSpecialist. Later seasons
            // have two TechnicalControllers indexed 1 and 2, and CreateOfficialFunctionFor stores
            // those indexes as JudgeId.
            if (season <= Season.Season2324)
            {
                officials.Add(new SegmentOfficialPlaceholderDto {OfficialType = SegmentOfficialType.TechnicalController});
                officials.Add(new SegmentOfficialPlaceholderDto {OfficialType = SegmentOfficialType.AssistantTechnicalSpecialist});
            }
            else
            {
                officials.Add(new SegmentOfficialPlaceholderDto() { OfficialType = SegmentOfficialType.TechnicalController, OfficialIndex = 1 });
                officials.Add(new SegmentOfficialPlaceholderDto() { OfficialType = SegmentOfficialType.TechnicalController, OfficialIndex = 2 });
            }

            officials.Add(new SegmentOfficialPlaceholderDto { OfficialType = SegmentOfficialType.DataOperator });
            officials.Add(new SegmentOfficialPlaceholderDto { OfficialType = SegmentOfficialType.ReplayOperator });

            return officials;
        }

        /// <summary>
        /// Replaces the segment's officials with the request's list. Existing rows are deleted and
        /// the collection cleared, and the Flush sends those deletes to the database before any
        /// replacement is added. An empty request list leaves the segment without officials, and a
        /// person listed twice gets two rows.
        /// </summary>
        private void SetOfficialPerSegment(SaveSegmentOfficialsRequest request, Infrastructure.DomainModel.Competition.Segment segment, ISession session)
        {
            foreach (var official in segment.Officials)
            {
                session.Delete(official);
            }
            segment.Officials.Clear();
            session.Flush();

            foreach (var official in request.Officials)
            {
                // Load gives a proxy reference without a query, so a person id that does not exist
                // is not detected here.
                var person = session.Load<Infrastructure.DomainModel.Athletes.Person>(official.Id);
                var segmentOfficial = CreateOfficialFunctionFor(official);

                segmentOfficial.Person = person;
                segmentOfficial.Segment = segment;
                segment.Officials.Add(segmentOfficial);
            }
            // The new OfficialInSegment objects are not saved one by one. They reach the session
            // only through the segment's collection and this Save, and the caller's Commit makes
            // the change final.
            session.Save(segment);
        }
    }
}
