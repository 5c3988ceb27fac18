/*
 * Exposes a SignalR hub through which full-access clients create, send, store and page through ODF
 * messages, and manage the ODF connection settings and environment state. A creation request's
 * message type is mapped to a schema document type and passed, inside an OdfMessageParameter, to a
 * message creator from OdfComputerFactory. The creator computes the message and is then handed
 * back to the factory's Dispose. Segment messages are also sent over the TCP sender, saved in
 * their own transaction and optionally written to the export folder. Most creation paths then
 * evict ODF message classes from the NHibernate second-level cache. The connection-setting methods
 * share one static lock because they work by switching ConnectionSettingObtainer.SettingName
 * between calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AutoMapper;
using MelbeVex.Infrastructure;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Odf;
using MelbeVex.Infrastructure.Event.Connections;
using MelbeVex.Infrastructure.Event.Results;
using MelbeVex.Infrastructure.Extensions;
using MelbeVex.Odf.Builder;
using MelbeVex.Odf.Builder.Helper;
using MelbeVex.Odf.OdfHandling;
using MelbeVex.Odf.OdfHandling.CategoryMessages;
using MelbeVex.Odf.OdfHandling.CompetitionMessages;
using MelbeVex.Odf.OdfHandling.SegmentMessages;
using MelbeVex.Odf.Schema;
using ServiceContracts;
using ServiceContracts.Odf;
using ServiceContracts.Odf.Interfaces;
using ServiceContracts.Odf.Models;
using ServiceContracts.Settings;

namespace MelbeVex.Odf
{
    [AuthorizeClients(Clients = "FullAccess")]
    public class OdfHub : Microsoft.AspNetCore.SignalR.Hub<IOdfCallBack>, IOdfHub
    {
        /// <summary>
        /// Static, so every hub instance shares it: each Get or Save call on the obtainer uses
        /// whatever SettingName was set just before it, so a set-then-call pair must not interleave
        /// with another request's pair.
        /// </summary>
        private static readonly object settingNameLock = new object();

        public IConnectionSettingObtainer ConnectionSettingObtainer { get; set; }
        public Prism.Events.IEventAggregator EventAggregator { get; set; }
        public IExportFolderNameCreator ExportFolderNameCreator { get; set; }
        public ILoggingWrapper LoggingWrapper { get; set; }
        public IMapper Mapper { get; set; }
        public IOdfCache OdfCache { get; set; }
        public IOdfComputerFactory OdfComputerFactory { get; set; }
        public IMessageObtainer OdfMessageHelper { get; set; }
        /// <summary>
        /// Carries computed message content out; SendOnlyMis is used instead of Send when a request
        /// asks for HovtpOnly.
        /// </summary>
        public IOdfTcpClient Sender { get; set; }
        public ISessionManager SessionManager { get; set; }

        /// <summary>
        /// Computes a category message for the mapped document type and disposes the creator
        /// through the factory; the computed message is neither returned nor sent from this method.
        /// SendEntryList calls this with DtStartlist.
        /// </summary>
        public Response CreateCategoryOdf(CreateCategoryOdfRequest createOdfRequest)
        {
            var builder = OdfComputerFactory.CreateCategoryMessageCreator(createOdfRequest.CategoryIdentifier.Id);
            var documentType = Mapper.Map<documentTypeType>(createOdfRequest.MessageType);
            var param = new OdfMessageParameter
                            {
                                MessageType = documentType,
                                IsPostSegment = createOdfRequest.IsPostSegment,
                            };
            builder.Compute(param);
            OdfComputerFactory.Dispose(builder);
            return new Response();
        }

        public CreateCompetitionOdfResponse CreateCompetitionOdf(CreateCompetitionOdfRequest createOdfRequest)
        {
            var response = new CreateCompetitionOdfResponse();
            var competitionId = createOdfRequest.CompetitionIdentifier.Id;
            // Mapped before the type switch, so an indicator value outside New, Update and Pending
            // throws even for message types that never use it.
            var indicatorType = SelectBy(createOdfRequest.OdfModificationIndicator);
            IOdfCompetitionMessageCreator builder;
            // Only schedule, schedule update, part result and the overview wizard receive the
            // modification indicator; every other type gets a creator built from the competition
            // id alone.
            switch (createOdfRequest.MessageType)
            {
                case OdfTableCompetition.Schedule:
                case OdfTableCompetition.ScheduleUpdate:
                case OdfTableCompetition.DtPartResult:
                case OdfTableCompetition.DtOvWizard:
                    builder = OdfComputerFactory.CreateCompetitionMessageCreator(competitionId, indicatorType);
                    break;
                default:
                    builder = OdfComputerFactory.CreateCompetitionMessageCreator(competitionId);
                    break;
            }

            // The factory can yield no creator; the caller then gets a response whose
            // ResultOdfCompetitionMessage is left unset and nothing is evicted.
            if (builder == null)
            {
                return response;
            }

            var documentType = Mapper.Map<documentTypeType>(createOdfRequest.MessageType);
            var param = new OdfMessageParameter
                            {
                                MessageType = documentType,
                                HovtpOnly = createOdfRequest.HovtpOnly,
                                IsParticAll = createOdfRequest.IsParticAll,
                                WithSessions = createOdfRequest.WithSessions
                            };
            // The code subtype is mapped only for code messages; other types leave
            // SubCodeType unset.
            if (createOdfRequest.MessageType == OdfTableCompetition.Codes)
            {
                param.SubCodeType = Mapper.Map<SubCodeType>(createOdfRequest.OdfSubType);
            }

            response.ResultOdfCompetitionMessage = builder.Compute(param);
            OdfComputerFactory.Dispose(builder);

            // Evicting the whole OdfMessageCompetition class from the second-level cache makes
            // later loads of competition messages go to the database instead of returning cached
            // entries.
            using (var session = SessionManager.GetSession())
            {
                // clear the session second level cache
                session.SessionFactory.Evict(typeof(OdfMessageCompetition));
            }

            return response;
        }

        /// <summary>
        /// Produces one or two segment messages, then sends, saves and optionally exports each.
        /// Example: a Config request with IsTeamCompetition yields first a team configuration
        /// message (IsConfigTeam true) and then the normal one; any other request yields only the
        /// normal one.
        /// </summary>
        public Response CreateSegmentOdf(CreateSegmentOdfRequest createOdfRequest)
        {
            var documentType = Mapper.Map<documentTypeType>(createOdfRequest.MessageType);

            // When SkipSendCheck is false and CanSendCumulativeResult rejects the segment, a
            // cumulative result is dropped silently: nothing is computed, sent, saved or evicted.
            if (!createOdfRequest.SkipSendCheck && documentType == documentTypeType.DT_CUMULATIVE_RESULT && !CanSendCumulativeResult(createOdfRequest.SegmentIdentifier.Id))
            {
                return new Response();
            }

            // An ordered list of (creator, isConfigTeam) pairs. The order decides the send order,
            // so the team configuration goes out before the normal message.
            List<Tuple<IOdfSegmentMessageCreator, bool>> segmentMessageCreatorDictionary = new List<Tuple<IOdfSegmentMessageCreator, bool>>();

            // create additional files for team competitions
            switch (createOdfRequest.MessageType)
            {
                case OdfTableSegment.Config:
                    {
                        // create team configuration message for team competitions
                        if (createOdfRequest.IsTeamCompetition)
                        {
                            segmentMessageCreatorDictionary.Add(new Tuple<IOdfSegmentMessageCreator,bool>(OdfComputerFactory.CreateSegmentMessageCreator(createOdfRequest.SegmentIdentifier.Id), true));
                        }
                        break;
                    }
                // These types need no extra message and get only the normal message added below.
                case OdfTableSegment.DtDetailedResult:
                case OdfTableSegment.DtDetailedStartlist:
                case OdfTableSegment.DtAtScreen:
                    break;
            }

            // normal message
            segmentMessageCreatorDictionary.Add(new Tuple<IOdfSegmentMessageCreator, bool>(OdfComputerFactory.CreateSegmentMessageCreator(createOdfRequest.SegmentIdentifier.Id), false));

            foreach (Tuple<IOdfSegmentMessageCreator, bool> odfSegmentMessageCreator in segmentMessageCreatorDictionary)
            {
                IOdfSegmentMessageCreator segmentMessageCreator;
                bool isConfigTeam;
                (segmentMessageCreator, isConfigTeam) = odfSegmentMessageCreator;

                // A fresh parameter per pass, so the IsConfigTeam flag of one pass cannot carry
                // into the next.
                var param = new OdfMessageParameter()
                                {
                                    MessageType = documentType,
                                    IsStartList = createOdfRequest.IsStartList,
                                    IsPostSegment = createOdfRequest.IsPostSegment,
                                    IsConfigTeam = isConfigTeam,
                                    HovtpOnly = createOdfRequest.HovtpOnly,
                                };

                var message = segmentMessageCreator.Compute(param);
                OdfComputerFactory.Dispose(segmentMessageCreator);

                // HovtpOnly messages go only through SendOnlyMis; otherwise Send is used. Either
                // way the message is saved afterwards.
                if (param.HovtpOnly)
                {
                    Sender.SendOnlyMis(message.MessageContent);
                }
                else
                {
                    Sender.Send(message.MessageContent);
                }

                // Each message is saved in its own session and committed transaction. A message
                // from an earlier pass therefore stays stored even if a later pass throws.
                Save(message);

                if (createOdfRequest.AutomaticExport)
                {
                    // The file is named after the message's OdfMessageType plus .xml and is placed
                    // in the segment's automatic-export folder.
                    var directoryName = ExportFolderNameCreator.GetExportFolderDirectoryWithRoot(message.Segment, ExportType.AutomaticExport);
                    ExportFolderNameCreator.WriteFile(
                        directoryName,
                        $"{message.OdfMessageType}.xml",
                        message.MessageContent,
                        1);
                }
            }

            // Runs once after all passes and evicts both the competition and the segment message
            // classes from the second-level cache.
            using (var session = SessionManager.GetSession())
            {
                // clear the session second level cache
                session.SessionFactory.Evict(typeof(OdfMessageCompetition));
                session.SessionFactory.Evict(typeof(OdfMessageSegment));
            }

            return new Response();
        }

        /// <summary>
        /// Writes skating archive files into a "Skating Archive" subfolder of the segment's
        /// automatic-export folder; nothing is sent or saved to the database. A Result yields three
        /// files, a Cumulative_Result one file, and any other type none.
        /// </summary>
        public Response CreateSkatingArchiveOdf(ServiceContracts.Odf.CreateSegmentOdfRequest createOdfRequest)
        {
            var documentType = Mapper.Map<documentTypeType>(createOdfRequest.MessageType);
            var param = new OdfMessageParameter
                            {
                                MessageType = documentType,
                                IsStartList = createOdfRequest.IsStartList,
                                IsPostSegment = createOdfRequest.IsPostSegment,
                                IsConfigTeam = false,
                            };

            // Only results and cumulative results produce skating archive files; other
            // types return without writing.
            if ((createOdfRequest.MessageType != OdfTableSegment.Result) && (createOdfRequest.MessageType != OdfTableSegment.Cumulative_Result))
            {
                // export skating archive odf just possible with result or cumulative result
                return new Response();
            }

            // Each of the three computations gets a new creator, because each creator is disposed
            // through the factory right after its Compute.
            var builder = OdfComputerFactory.CreateSegmentMessageCreator(createOdfRequest.SegmentIdentifier.Id);
            param.IsForExport = true;
            var message = builder.Compute(param);
            OdfComputerFactory.Dispose(builder);
            var subDirectoryName = Path.Combine(ExportFolderNameCreator.GetExportFolderDirectoryWithRoot(message.Segment, ExportType.AutomaticExport), "Skating Archive");

            ExportFolderNameCreator.WriteFile(
                subDirectoryName,
                $"{message.OdfMessageType}.xml",
                message.MessageContent,
                1);

            // A cumulative result yields one archive file; a result yields three: plain, element
            // times and OAC values.
            if (createOdfRequest.MessageType != OdfTableSegment.Result)
            {
                // Cumulative results return here, before the cache eviction at the end of the
                // method.
                return new Response();
            }

            // additional osa result for elementary cuttings
            builder = OdfComputerFactory.CreateSegmentMessageCreator(createOdfRequest.SegmentIdentifier.Id);
            param.IsForExport = true;
            // Set for this computation only and cleared right after it, so the OAC pass below runs
            // with WithOacValues alone; IsForExport stays true throughout.
            param.WithCutterTimes = true;
            message = builder.Compute(param);
            OdfComputerFactory.Dispose(builder);
            param.WithCutterTimes = false;
            // The suffixes keep the three files apart in one folder: for a message type T the
            // folder ends up holding T.xml, T_Element_Time.xml and T_OAC.xml.
            ExportFolderNameCreator.WriteFile(
                subDirectoryName,
                $"{message.OdfMessageType}_Element_Time.xml",
                message.MessageContent,
                1);

            // additional osa result for OAC values
            builder = OdfComputerFactory.CreateSegmentMessageCreator(createOdfRequest.SegmentIdentifier.Id);
            param.IsForExport = true;
            param.WithOacValues = true;
            message = builder.Compute(param);
            OdfComputerFactory.Dispose(builder);
            param.WithOacValues = false;
            ExportFolderNameCreator.WriteFile(
                subDirectoryName,
                $"{message.OdfMessageType}_OAC.xml",
                message.MessageContent,
                1);

            using (var session = SessionManager.GetSession())
            {
                // clear the session second level cache
                session.SessionFactory.Evict(typeof(OdfMessageSegment));
            }

            return new Response();
        }

        public GetEnvironmentStateResponse GetEnvironmentState(GetEnvironmentStateRequest request)
        {
            return new GetEnvironmentStateResponse { OdfEnviromentState = OdfCache.GetCurrentOdfEnvironment() };
        }

        /// <summary>
        /// Reads the primary server, the backup server and the live-message interval by pointing
        /// the shared obtainer at each setting name in turn, all inside the lock.
        /// </summary>
        public OdfConnectionResponse GetOdfConnectionSettings(Request request)
        {
            var response = new OdfConnectionResponse();

            lock (settingNameLock)
            {
                this.ConnectionSettingObtainer.SettingName = "OdfServer";
                response.Connection = this.ConnectionSettingObtainer.GetConnectionSettings();

                this.ConnectionSettingObtainer.SettingName = "OdfServerBackup";
                response.ConnectionBackup = this.ConnectionSettingObtainer.GetConnectionSettings();

                this.ConnectionSettingObtainer.SettingName = "OdfLiveMessageInterval";
                response.LiveMessageInterval = this.ConnectionSettingObtainer.GetLiveMessageInterval();
            }

            return response;
        }

        /// <summary>
        /// Looks up one stored message by id without changing anything. An unknown id yields a null
        /// OdfMessage, but the requested id is still echoed back. The transaction is rolled back
        /// because the lookup only reads.
        /// </summary>
        public OdfResponse GetOdfMessage(GetSingleOdfMessageRequest getOdfMessageRequest)
        {
            var response = new OdfResponse();

            using (var session = this.SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    var odfMessage = session.Get<OdfMessage>(getOdfMessageRequest.OdfMessageId);
                    var messageContent = odfMessage?.MessageContent;

                    response.OdfMessage = messageContent;
                    response.MessageIdentifier = getOdfMessageRequest.OdfMessageId;

                    transaction.Rollback();
                }
            }

            return response;
        }

        /// <summary>
        /// Besides returning one page, this subscribes the caller's connection to the SignalR
        /// groups matching the selection. AllMessages joins both SendMessages and UnsendMessages.
        /// SendMessages or UnsendMessages joins that group and leaves the other. Any other
        /// selection leaves both.
        /// </summary>
        public GetOdfMessageResponse GetOdfMessages(GetOdfMessageRequest createOdfRequest)
        {
            var st = this.LoggingWrapper.TraceStart("Start GetOdfMessages");

            if (createOdfRequest.Selection == GetOdfMessageRequest.OdfSelection.AllMessages
                || createOdfRequest.Selection == GetOdfMessageRequest.OdfSelection.SendMessages)
            {
                this.Groups.AddToGroupAsync(this.Context.ConnectionId, "SendMessages").WaitAndThrow();
            }
            else
            {
                this.Groups.RemoveFromGroupAsync(this.Context.ConnectionId, "SendMessages").WaitAndThrow();
            }

            if (createOdfRequest.Selection == GetOdfMessageRequest.OdfSelection.AllMessages
                || createOdfRequest.Selection == GetOdfMessageRequest.OdfSelection.UnsendMessages)
            {
                this.Groups.AddToGroupAsync(this.Context.ConnectionId, "UnsendMessages").WaitAndThrow();
            }
            else
            {
                this.Groups.RemoveFromGroupAsync(this.Context.ConnectionId, "UnsendMessages").WaitAndThrow();
            }

            var messages = this.OdfMessageHelper.GetMessages(createOdfRequest).ToList();
            var messagesCount = this.OdfMessageHelper.GetMessagesCount(createOdfRequest);
            // The page count rounds up: for example, 45 messages with PageSize 20 give 45 / 20 = 2
            // full pages with 5 left over, so PageCount is 3.
            var pageCount = messagesCount / createOdfRequest.PageSize;
            var restItemsCount = messagesCount % createOdfRequest.PageSize;

            this.LoggingWrapper.TraceStop(st);

            var result = new GetOdfMessageResponse
                             {
                                 PageCount = pageCount + (restItemsCount > 0 ? 1 : 0),
                                 Messages = messages.ToList(),
                                 MessageCount = messagesCount,
                             };
            return result;
        }

        /// <summary>
        /// Saves all three settings under the lock and then publishes ConnectionSettingsChanged for
        /// Odf outside the lock, after all three saves have run.
        /// </summary>
        public OdfConnectionResponse SaveOdfConnectionSettings(OdfConnectionRequest request)
        {
            var response = new OdfConnectionResponse();
            lock (settingNameLock)
            {
                this.ConnectionSettingObtainer.SettingName = "OdfServer";
                response.Connection = this.ConnectionSettingObtainer.SaveConnectionSettings(request.Connection);

                this.ConnectionSettingObtainer.SettingName = "OdfServerBackup";
                response.ConnectionBackup = this.ConnectionSettingObtainer.SaveConnectionSettings(request.ConnectionBackup);

                this.ConnectionSettingObtainer.SettingName = "OdfLiveMessageInterval";
                response.LiveMessageInterval = this.ConnectionSettingObtainer.SaveLiveMessageInterval(request.LiveMessageInterval);
            }

            this.EventAggregator.GetEvent<ConnectionSettingsChanged>().Publish(ConnectionType.Odf);

            return response;
        }

        /// <summary>
        /// Sends the category start list by delegating to CreateCategoryOdf with DtStartlist and
        /// IsPostSegment false; only the category id comes from the request.
        /// </summary>
        public Response SendEntryList(SendEntryListRequest request)
        {
            var createOdfRequest = new CreateCategoryOdfRequest
                                   {
                                       MessageType = OdfTableCategory.DtStartlist,
                                       CategoryIdentifier = new Identifier { Id = request.CategoryId },
                                       IsPostSegment = false
                                   };

            this.CreateCategoryOdf(createOdfRequest);

            return new Response();
        }

        /// <summary>
        /// A zero MessageId or null content makes this a no-op. Otherwise the content is sent as
        /// given, with nothing saved and no HovtpOnly routing.
        /// </summary>
        public Response SendOdfMessage(SendOdfMessageRequest sendOdfMessageRequest)
        {
            if (sendOdfMessageRequest.MessageId == 0 || sendOdfMessageRequest.MessageContent == null)
            {
                return new Response();
            }

            this.Sender.Send(sendOdfMessageRequest.MessageContent);

            return new Response();
        }

        /// <summary>
        /// Sends three segment messages in a fixed order through CreateSegmentOdf, reusing one
        /// request and changing only MessageType. The order is Config (plus the team configuration
        /// for team competitions), then DtDetailedResult, then DtDetailedStartlist. IsStartList is
        /// true for all three.
        /// </summary>
        public Response SendStartList(SendStartListRequest request)
        {
            var createOdfRequest = new CreateSegmentOdfRequest
                                   {
                                       MessageType = OdfTableSegment.Config,
                                       SegmentIdentifier = new Identifier { Id = request.SegmentId },
                                       IsStartList = true,
                                       IsTeamCompetition = request.IsTeamCompetition,
                                       HovtpOnly = request.HovtpOnly,
                                   };
            this.CreateSegmentOdf(createOdfRequest);

            createOdfRequest.MessageType = OdfTableSegment.DtDetailedResult;
            this.CreateSegmentOdf(createOdfRequest);

            createOdfRequest.MessageType = OdfTableSegment.DtDetailedStartlist;
            this.CreateSegmentOdf(createOdfRequest);

            return new Response();
        }

        public SetEnviromentStateResponse SetEnvironmentState(SetEnviromentStateRequest request)
        {
            OdfCache.SetCurrentOdfEnvironment(request.EnvironmentState);
            return new SetEnviromentStateResponse();
        }

        /// <summary>
        /// Marks the segment's result status Finalized and commits before publishing ResultChanged,
        /// so the event fires only after the change is stored; an exception inside the transaction
        /// skips the event.
        /// </summary>
        public Response SetSegmentOfficial(SetOfficialRequest request)
        {
            ResultInformation info = new ResultInformation()
            {
                SegmentId = request.SegmentIdentifier.Id,
                Result = ResultType.Finalized,
            };

            using (var session = this.SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    // Unlike Get, Load expects the segment row to exist; the status change is
                    // persisted by the commit below.
                    var segment = session.Load<Segment>(request.SegmentIdentifier.Id);
                    segment.ResultStatus = Infrastructure.DomainModel.Competition.ResultStatus.Finalized;

                    session.SaveOrUpdate(segment);
                    transaction.Commit();
                }
            }
            this.EventAggregator.GetEvent<ResultChanged>().Publish(info);

            return new Response();
        }

        /// <summary>
        /// A cumulative result has to be sent only if:
        /// - the competition is a normal single competition (not team competition) and
        ///   the segment is a regular segment (normal, education) or was finalized (-> return true)
        /// - the segment is the first segment of a team competition (-> return true)
        ///
        /// If none of those statements match, we do not send the odf dt_cumulative_result
        /// </summary>
        private bool CanSendCumulativeResult(int segmentId)
        {
            var result = false;
            var isSegmentFinalized = false;

            using (var session = this.SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    // Get returns null for an unknown id, so segmentId must name an existing
                    // segment before its status is read.
                    var segment = session.Get<Segment>(segmentId);
                    // A Finished schedule status is what counts as finalized in the condition
                    // below.
                    if (segment.SegmentStatus == Segment.ScheduleStatus.Finished)
                    {
                        isSegmentFinalized = true;
                    }

                    // check the conditions for sending a cumulative result
                    var firstSegment = segment.ParentCategory.ParentEvent.GetFirstSegmentOfCompetition();
                    var isTeamCompetitionFirstSegment = segment.ParentCategory.ParentEvent.IsTeamCompetition
                                                        && Equals(segment, firstSegment);
                    // && binds tighter than ||, so this reads: (single competition and (short
                    // segment or finished)) or first segment of a team competition. Example: the
                    // second segment of a team competition is rejected even when finished, while a
                    // finished non-short segment of a single competition is accepted.
                    if (!segment.ParentCategory.ParentEvent.IsTeamCompetition && (segment.IsShortSegment() || isSegmentFinalized)
                        || isTeamCompetitionFirstSegment)
                    {
                        result = true;
                    }

                    // Rolled back because the check only reads.
                    transaction.Rollback();
                }
            }

            return result;
        }

        /// <summary>
        /// Persists one segment message in its own session and transaction and commits immediately.
        /// </summary>
        private void Save(OdfMessageSegment odfMessageSegment)
        {
            using (var session = this.SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    session.Save(odfMessageSegment);
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Maps the request indicator onto the schema's N/U codes. Pending is sent as N, like New,
        /// and any other value throws.
        /// </summary>
        private static ModificationIndicatorType SelectBy(OdfModificationIndicatorTypeDto sentType)
        {
            switch (sentType)
            {
                case OdfModificationIndicatorTypeDto.New:
                    return ModificationIndicatorType.N;
                case OdfModificationIndicatorTypeDto.Update:
                    return ModificationIndicatorType.U;
                case OdfModificationIndicatorTypeDto.Pending:
                    return ModificationIndicatorType.N;
                default:
                    throw new ArgumentOutOfRangeException(nameof(sentType), sentType, null);
            }
        }
    }
}
