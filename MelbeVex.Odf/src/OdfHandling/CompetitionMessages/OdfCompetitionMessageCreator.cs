/*
 * Builds an ODF message for one competition, stores it with a version number, sends it, and
 * reports whether anything was sent. The factory-made creator is chosen by document type and
 * handed back to the factory right after producing the body. A null body rolls the transaction
 * back and returns early without saving or sending. Otherwise the save is committed before
 * sending, and HovtpOnly decides whether the message goes to every channel or only to the HTTP
 * clients.
 */
using System;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Odf;
using MelbeVex.Odf.Builder;
using MelbeVex.Odf.Builder.Helper;
using MelbeVex.Odf.Schema;
using MelbeVex.Odf.Versioning;
using NHibernate;
using ServiceContracts.Odf.Models;
using ModificationIndicatorType = MelbeVex.Odf.Builder.Helper.ModificationIndicatorType;

namespace MelbeVex.Odf.OdfHandling.CompetitionMessages;

public class OdfCompetitionMessageCreator : IOdfCompetitionMessageCreator
{
    private readonly int _competitionId;
    /// <summary>
    /// Keeps the enum's default value when the single-argument constructor is used.
    /// </summary>
    private readonly ModificationIndicatorType _modificationIndicator;

    public ILoggingWrapper LoggingWrapper { get; set; }

    public IOdfMessageCreatorFactory OdfMessageCreatorFactory { get; set; }
    public IOdfTcpClient              OdfTcpClient             { get; set; }
    public IOdfVersionCompetition     OdfVersionCompetition    { get; set; }
    public ISessionManager            SessionManager           { get; set; }

    public OdfCompetitionMessageCreator(int competitionId)
    {
        _competitionId = competitionId;
    }

    public OdfCompetitionMessageCreator(int competitionId, ModificationIndicatorType modificationIndicator)
    {
        _competitionId = competitionId;
        _modificationIndicator = modificationIndicator;
    }

    public ResultOdfCompetitionMessage Compute(OdfMessageParameter odfMessageParameter)
    {
        OdfMessageCompetition odfMessageCompetition;
        bodyType bodyTypeContent;
        using (ISession session = SessionManager.GetSession())
        {
            using (ITransaction transaction = session.BeginTransaction())
            {
                CompetitionEvent competition = session.Load<CompetitionEvent>(_competitionId);
                documentTypeType messageType = odfMessageParameter.MessageType;
                ICompetitionCreator compCreator;
                // Schedule updates and every other type pass the modification indicator as the
                // second factory argument; DT_CODES passes the parameter's SubCodeType there
                // instead.
                switch (messageType)
                {
                    case documentTypeType.DT_SCHEDULE_UPDATE:
                        compCreator = OdfMessageCreatorFactory.CreateCompetitionMessageCreator(odfMessageParameter, _modificationIndicator);
                        break;
                    case documentTypeType.DT_CODES:
                        compCreator = OdfMessageCreatorFactory.CreateCompetitionMessageCreator(odfMessageParameter, odfMessageParameter.SubCodeType);
                        break;
                    default:
                        compCreator = OdfMessageCreatorFactory.CreateCompetitionMessageCreator(odfMessageParameter, _modificationIndicator);
                        break;
                }

                bodyTypeContent = compCreator.CreateCompleteXml(competition);
                OdfMessageCreatorFactory.Dispose(compCreator);

                // A null body means there is nothing to send. Nothing has been saved yet, so the
                // rollback just ends the transaction. The skip is logged at Info, and the caller
                // gets Successful false with the reason.
                if (bodyTypeContent == null)
                {
                    transaction.Rollback();
                    var messageSkipped = $"Does not send empty ODF Message {odfMessageParameter.MessageType}";
                    LoggingWrapper.Info(messageSkipped);
                    return new ResultOdfCompetitionMessage {Successful = false, ResultMessage = messageSkipped};
                }

                // The version number is assigned against the competition's CompetitionSetting, not
                // the competition event itself.
                odfMessageCompetition = OdfVersionCompetition.AddVersionNumber(session, bodyTypeContent, competition.CompetitionSetting);
                odfMessageCompetition.CreationStamp = DateTime.Now;

                session.Save(odfMessageCompetition);
                transaction.Commit();
            }
        }

        // SendOnlyMis leaves out both TCP connections and reaches only the HTTP client wrappers.
        if (odfMessageParameter.HovtpOnly)
        {
            OdfTcpClient.SendOnlyMis(odfMessageCompetition.MessageContent);
        }
        else
        {
            OdfTcpClient.Send(odfMessageCompetition.MessageContent);
        }
        
        ResultOdfCompetitionMessage result = new()
        {
            Successful = true,
        };

        // ResultMessage holds just the document type name, for example DT_CODES.
        result.ResultMessage = $"{odfMessageParameter.MessageType}";

        return result;
    }
}
