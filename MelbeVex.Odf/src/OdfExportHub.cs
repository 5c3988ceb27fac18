/*
 * Builds and exports ODF XML messages through a SignalR hub that carries an AuthorizeClients
 * attribute naming "FullAccess". CreateOdfMassageForExport first flags accreditations of a
 * competition setting with modification indicator U in one committed session. In a second session
 * it builds the participant or team update document for the setting's non-team competition,
 * serializes it, writes it to the export folder under a timestamped name and returns the XML. The
 * three ExportAll methods gather stored messages at competition, category or segment level,
 * leaving out clock messages, read the competition code and pass both to
 * GetExportOdfMessagesResponse. The collaborators are settable properties that must be assigned
 * before use.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using AutoMapper;
using MelbeVex.Infrastructure;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Odf;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Builder;
using MelbeVex.Odf.Builder.Helper;
using ServiceContracts.Odf.Export;
using MelbeVex.Odf.OdfHandling;
using MelbeVex.Odf.Schema;
using MelbeVex.Odf.Serialization;
using Microsoft.AspNetCore.SignalR;
using ServiceContracts.Odf.Interfaces;
using modificationIndicatorType = MelbeVex.Odf.Schema.modificationIndicatorType;
using OdfTableCompetition = ServiceContracts.Odf.Models.OdfTableCompetition;

namespace MelbeVex.Odf;

[AuthorizeClients(Clients = "FullAccess")]
public partial class OdfExportHub : Hub, IOdfExportHub
{
    /// <summary>
    /// All three ExportAll methods compare against this message type. string.Equals is ordinal and
    /// case-sensitive here, so only an exact "DT_CLOCK" is left out.
    /// </summary>
    private const string DT_CLOCK = "DT_CLOCK";

    public IConfigurationHelper ConfigurationHelper { get; set; }
    public IExportFolderNameCreator ExportFolderNameCreator { get; set; }
    public IOdfMessageCreatorFactory Factory { get; set; }
    public IMapper Mapper { get; set; }
    public ISerializer Serializer { get; set; }
    public ISessionManager SessionManager { get; set; }

    public CreateOdfMessageResponse CreateOdfMassageForExport(OdfExportMessageRequest exportMessageRequest)
    {
        OdfMessageParameter parameter;

        // Participant exports mark person accreditations; every other type marks couple, team and
        // synchronized-team accreditations. Each marking runs and commits in its own session
        // before the XML is built, so the flags persist even if building fails.
        if (exportMessageRequest.MessageType == OdfTableCompetition.Partic)
        {
            UpdateBy(exportMessageRequest);
            parameter = new OdfMessageParameter { MessageType = documentTypeType.DT_PARTIC_UPDATE, IsForExport = true };
        }
        else
        {
            UpdateTeamBy(exportMessageRequest);
            parameter = new OdfMessageParameter { MessageType = documentTypeType.DT_PARTIC_TEAMS_UPDATE, IsForExport = true };
        }

        using (var session = SessionManager.GetSession())
        using (var transaction = session.BeginTransaction())
        {
            var competitionSetting = session.Load<CompetitionSetting>(exportMessageRequest.CompetitionSettingIdentifier.Id);
            var competitionEvent = competitionSetting.GetNonTeamCompetition();
            // The creator is built with modification indicator U, matching the flag just written
            // to the accreditations.
            var competitionCreator = Factory.CreateCompetitionMessageCreator(parameter, ModificationIndicatorType.U);
            var body = competitionCreator.CreateCompleteXml(competitionEvent);

            // A null body ends the call with Successfull false, before anything is serialized or
            // written to disk.
            if (Equals(body, null))
            {
                return new CreateOdfMessageResponse { Successfull = false };
            }

            // Once the body exists, the creator is handed back to the factory for disposal.
            Factory.Dispose(competitionCreator);

            var xmlMessage = Serializer.Serialize(body);

            var rootDirectory = ExportFolderNameCreator.GetExportFolderDirectoryWithRoot(competitionEvent, ExportType.AccredAndResults);
            // Uses local time with a two-digit year, then month and day joined by dashes, an
            // underscore, and hour, minute and second joined by dashes. Two exports made within
            // the same second therefore share a file name.
            var timestamp = DateTime.Now.ToString("yy-MM-dd_HH-mm-ss");
            // The file name starts with the document type name, for example DT_PARTIC_UPDATE,
            // followed by an underscore, the timestamp and ".xml".
            ExportFolderNameCreator.WriteFile(rootDirectory, parameter.MessageType.ToString() + "_" + timestamp + ".xml", xmlMessage, 1);

            // Anything changed in this session is discarded. The accreditation flags stay, because
            // they were committed in their own session beforehand.
            transaction.Rollback();

            return new CreateOdfMessageResponse
            {
                MessageContent = xmlMessage,
                MessageType = exportMessageRequest.MessageType,
                Successfull = true
            };
        }
    }

    public OdfExportXmlResponse ExportAllCategoryOdfMessages(OdfExportCategoryXmlRequest odfExportCategoryXmlRequest)
    {
        var resultMessages = new List<OdfMessage>();
        string competitionCode;

        using (var session = SessionManager.GetSession())
        using (var transaction = session.BeginTransaction())
        {
            var category = session.Load<Category>(odfExportCategoryXmlRequest.CategoryId.Id);

            // Collects the category's own messages first, then each segment's messages in the
            // order the Segments collection yields them.
            resultMessages.AddRange(category.OdfMessages.Where(messageCategory => !string.Equals(messageCategory.OdfMessageType, DT_CLOCK)));

            foreach (var segment in category.Segments)
            {
                resultMessages.AddRange(segment.OdfMessages.Where(messageSegment => !string.Equals(messageSegment.OdfMessageType, DT_CLOCK)));
            }
            // The null-conditional gives a null competition code when the setting has no Odf
            // entry, and that null is passed on unchanged.
            competitionCode = category.ParentEvent.CompetitionSetting.Odf?.CompetitionCode;

            transaction.Commit();
        }

        // The response is built after the session has been disposed, from the list of messages
        // already collected.
        return GetExportOdfMessagesResponse(resultMessages, competitionCode);
    }

    public OdfExportXmlResponse ExportAllCompetitionOdfMessages(OdfExportCompetitionXmlRequest odfExportCompetitionXmlRequest)
    {
        var resultMessages = new List<OdfMessage>();
        string competitionCode;

        using (var session = SessionManager.GetSession())
        using (var transaction = session.BeginTransaction())
        {
            var competitionEvent = session.Load<CompetitionEvent>(odfExportCompetitionXmlRequest.CompetitionId.Id);

            // Order is the competition setting's messages first, then for each category its own
            // messages followed by those of its segments.
            resultMessages.AddRange(competitionEvent.CompetitionSetting.OdfMessages.Where(messageCompetition => !string.Equals(messageCompetition.OdfMessageType, DT_CLOCK)));

            foreach (var category in competitionEvent.Categories)
            {
                resultMessages.AddRange(category.OdfMessages.Where(messageCategory => !string.Equals(messageCategory.OdfMessageType,DT_CLOCK)));
                foreach (var segment in category.Segments)
                {
                    resultMessages.AddRange(segment.OdfMessages.Where(messageSegment => !string.Equals(messageSegment.OdfMessageType, DT_CLOCK)));
                }
            }
            competitionCode = competitionEvent.CompetitionSetting.Odf?.CompetitionCode;

            transaction.Commit();
        }

        return GetExportOdfMessagesResponse(resultMessages, competitionCode);
    }

    public OdfExportXmlResponse ExportAllSegmentOdfMessages(OdfExportSegmentXmlRequest odfExportSegmentXmlRequest)
    {
        var resultMessages = new List<OdfMessage>();
        string competitionCode;

        using (var session = SessionManager.GetSession())
        using (var transaction = session.BeginTransaction())
        {
            var segment = session.Load<Segment>(odfExportSegmentXmlRequest.SegmentId.Id);

            resultMessages.AddRange(segment.OdfMessages.Where(messageSegment => !string.Equals(messageSegment.OdfMessageType, DT_CLOCK)));

            // Only the segment's own messages are taken, while the code is read by walking up
            // through category and event to the setting.
            competitionCode = segment.ParentCategory.ParentEvent.CompetitionSetting.Odf?.CompetitionCode;

            transaction.Commit();
        }

        return GetExportOdfMessagesResponse(resultMessages, competitionCode);
    }

    /// <summary>
    /// Sets ModificationIndicator to "U", the enum member's name, on every person accreditation key
    /// of the setting; the commit writes the change.
    /// </summary>
    private void UpdateBy(OdfExportMessageRequest messageRequest)
    {
        using (var session = SessionManager.GetSession())
        using (var transaction = session.BeginTransaction())
        {
            var accreditation = session.Load<CompetitionSetting>(messageRequest.CompetitionSettingIdentifier.Id);

            foreach (var personAccreditation in accreditation.PersonAccreditations.Keys)
            {
                personAccreditation.ModificationIndicator = modificationIndicatorType.U.ToString();
            }
            transaction.Commit();
        }
    }

    /// <summary>
    /// Applies the same marking as UpdateBy to the keys of the couple, team and synchronized-team
    /// accreditation maps. All three groups are changed under one transaction and written by its
    /// single commit.
    /// </summary>
    private void UpdateTeamBy(OdfExportMessageRequest messageRequest)
    {
        using (var session = SessionManager.GetSession())
        using (var transaction = session.BeginTransaction())
        {
            var accreditation = session.Load<CompetitionSetting>(messageRequest.CompetitionSettingIdentifier.Id);

            foreach (var coupleAccreditation in accreditation.CoupleAccreditations.Keys)
            {
                coupleAccreditation.ModificationIndicator = modificationIndicatorType.U.ToString();
            }

            foreach (var teamAccreditation in accreditation.TeamAccreditations.Keys)
            {
                teamAccreditation.ModificationIndicator = modificationIndicatorType.U.ToString();
            }

            foreach (var synchronizedTeamAccreditation in accreditation.SynchronizedTeamAccreditations.Keys)
            {
                synchronizedTeamAccreditation.ModificationIndicator = modificationIndicatorType.U.ToString();
            }
            transaction.Commit();
        }
    }
}
