/*
 * Factory contract that builds competition creators from a competition setting id and segment
 * creators from a segment, with a matching Dispose for each.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Welvitor.WelvitorHandling.Interfaces
{
    public interface IWelvitorFactory
    {
        IWelvitorCompetitionCreator CreateWelvitorCompetitionCreator(int competitionSettingId);

        IWelvitorSegmentCreator CreateWelvitorSegmentCreator(Segment segment);

        void Dispose(IWelvitorCompetitionCreator creator);

        void Dispose(IWelvitorSegmentCreator creator);
    }
}
