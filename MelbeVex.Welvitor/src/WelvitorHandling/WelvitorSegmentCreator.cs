/*
 * Builds and sends one message type for the segment given at construction. A creator from the
 * factory produces the rows, the type picks the DTO, header and folder path for serialization, and
 * the text goes to the TCP sender. Each Compute then sends a second message, an STS session status
 * for the segment's session level, so every call produces two sends. No session is opened here;
 * MessageListener calls it while the session that loaded the segment is still open.
 */
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Welvitor.Builder;
using MelbeVex.Welvitor.Builder.Interfaces;
using MelbeVex.Welvitor.WelvitorHandling.Interfaces;
using MelbeVex.Welvitor.Schema;

namespace MelbeVex.Welvitor.WelvitorHandling;

public class WelvitorSegmentCreator : IWelvitorSegmentCreator
{
    private readonly Segment _segment;

    public WelvitorSegmentCreator(Segment segment)
    {
        _segment = segment;
    }

    public IWelvitorCreatorFactory Factory { get; set; }
    public IFolderName FolderName { get; set; }
    public IWelvitorSerializer WelvitorSerializer { get; set; }
    public IWelvitorTcpClient Sender { get; set; }
    public ISessionSts SessionSts { get; set; }

    public void Compute(WelvitorMessageType messageType, bool useCache)
    {
        // The cache flag only shows in the header: true gives UPD1 and false gives UPD0.
        var value = useCache ? 1 : 0;
        var creator = Factory.CreateSegmentCreator(messageType, _segment);
        var list = creator.CreateMessage();
        var message = string.Empty;

        switch (messageType)
        {
            // Schedules ignore the flag and go as SAV to the session-level folder rather than the
            // segment path.
            case WelvitorMessageType.tv_Schedule:
                message = WelvitorSerializer.GetMessage<WelvitorScheduleDto>("SAV", FolderName.GetSessionLevel(_segment), list);
                break;
            case WelvitorMessageType.tv_Officials:
                message = WelvitorSerializer.GetMessage<WelvitorOfficialsDto>($"UPD{value}", FolderName.GetPath(_segment), list);
                break;
            case WelvitorMessageType.tv_Competitors:
                message = WelvitorSerializer.GetMessage<WelvitorCompetitorsDto>($"UPD{value}", FolderName.GetPath(_segment), list);
                break;
            case WelvitorMessageType.tv_EventInfo:
                message = WelvitorSerializer.GetMessage<WelvitorEventInfoDto>($"UPD{value}", FolderName.GetPath(_segment), list);
                break;
            case WelvitorMessageType.tv_Teams:
                message = WelvitorSerializer.GetMessage<WelvitorTeamsDto>($"UPD{value}", FolderName.GetPath(_segment), list);
                break;
        }

        // A type without a case, such as tv_Participants, sends an empty string.
        Sender.Send(message);
        Factory.Dispose(creator);

        WriteSessionSts(_segment);
    }

    private void WriteSessionSts(Segment segment)
    {
        var sessionSts = SessionSts.CreateMessage(segment);
        var messageSts = WelvitorSerializer.GetSessionMessage("STS", FolderName.GetSessionLevel(segment), sessionSts);
        Sender.Send(messageSts);
    }
}
