/*
 * Sends the participants message of one competition setting. Compute opens its own session and
 * loads the setting by the id given at construction. A creator from WelvitorCreatorFactory builds
 * the message rows, which are serialized and sent as text. The creator then goes back to the
 * factory and the read-only transaction is rolled back.
 */
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Welvitor.Builder.Interfaces;
using MelbeVex.Welvitor.WelvitorHandling.Interfaces;
using MelbeVex.Welvitor.Schema;

namespace MelbeVex.Welvitor.WelvitorHandling;

public class WelvitorCompetitionCreator : IWelvitorCompetitionCreator
{
    private readonly int _competitionId;

    public WelvitorCompetitionCreator(int competitionSettingId)
    {
        _competitionId = competitionSettingId;
    }

    public IWelvitorSerializer WelvitorSerializer { get; set; }
    public IWelvitorCreatorFactory WelvitorCreatorFactory { get; set; }
    public IWelvitorTcpClient WelvitorTcpClient { get; set; }
    public ISessionManager SessionManager { get; set; }

    public void Compute(WelvitorMessageType messageType)
    {
        using (var session = SessionManager.GetSession())
        {
            using (var transaction = session.BeginTransaction())
            {
                var competition = session.Load<CompetitionSetting>(_competitionId);
                var creator = WelvitorCreatorFactory.CreateCompetitionCreator(messageType, competition);
                var list = creator.CreateMessage();
                var message = string.Empty;

                // Only tv_Participants is serialized, with header SAV and an empty path. Any other
                // type leaves the message empty, and the empty string is still sent.
                if (messageType == WelvitorMessageType.tv_Participants)
                {
                    message = WelvitorSerializer.GetMessage<WelvitorParticipantsDto>("SAV", "", list);
                }

                WelvitorTcpClient.Send(message);

                WelvitorCreatorFactory.Dispose(creator);
                transaction.Rollback();
            }
        }
    }
}
