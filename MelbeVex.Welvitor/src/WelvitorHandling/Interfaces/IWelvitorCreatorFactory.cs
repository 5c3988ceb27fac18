/*
 * Factory contract that makes competition-level creators from a message type and competition
 * setting, and segment-level creators from a message type and segment. It has a Dispose overload
 * for each creator kind.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Welvitor.Builder.Interfaces;

namespace MelbeVex.Welvitor.WelvitorHandling.Interfaces
{
    public interface IWelvitorCreatorFactory
    {
        ICompetitionCreator CreateCompetitionCreator(WelvitorMessageType odfType, CompetitionSetting competitionSetting);

        ISegmentCreator CreateSegmentCreator(WelvitorMessageType welvitorType, Segment segment);

        void Dispose(ICompetitionCreator creator);

        void Dispose(ISegmentCreator creator);
    }
}
