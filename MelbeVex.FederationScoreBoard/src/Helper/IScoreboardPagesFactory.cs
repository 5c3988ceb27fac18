/*
 * Creates and releases the scoreboard page builders, with one Get and one Dispose for each of
 * thirteen page types. A caller such as MessageListener gets a builder, awaits its CreatePage,
 * then passes the same instance back to Dispose.
 */
using MelbeVex.FederationScoreBoard.Pages;

namespace MelbeVex.FederationScoreBoard.Helper
{
    public interface IScoreboardPagesFactory
    {
        /// <summary>
        /// Each Dispose overload takes a builder obtained from the matching Get method.
        /// </summary>
        void Dispose(ISegmentTitlePage page);
        void Dispose(IPresentSkaterPage page);
        void Dispose(IIndexPage page);
        void Dispose(IEmptyPage page);
        void Dispose(ITimePage page);
        void Dispose(IJudgePage page);
        void Dispose(IWarmupGroupPage page);
        void Dispose(IFirstScoreShortPage page);
        void Dispose(IFirstScoreFreePage page);
        void Dispose(IResultPage page);
        void Dispose(IVictoryCeremonyPage page);
        void Dispose(IMedalPage page);
        void Dispose(IPodiumPage page);

        IIndexPage GetIndexPage();
        IJudgePage GetJudgePage();
        IPresentSkaterPage GetPresentSkaterPage();
        ISegmentTitlePage GetSegmentTitlePage();
        ITimePage GetTimePage();
        IWarmupGroupPage GetWarmupGroupPage();
        IFirstScoreShortPage GetFirstScoreShortPage();
        IFirstScoreFreePage GetFirstScoreFreePage();
        IResultPage GetResultPage();
        IEmptyPage GetEmptyPage();
        IVictoryCeremonyPage GetVictoryCeremonyPage();
        IMedalPage GetMedalPage();
        IPodiumPage GetPodiumPage();
    }
}
