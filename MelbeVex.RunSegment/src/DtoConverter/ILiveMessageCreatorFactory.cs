/*
 * Creates live-message creators for a segment, with competitor creators also tied to a competitor
 * result id. Each kind of creator it returns has a matching Dispose overload here, and the ranking
 * overload takes the whole array.
 */
namespace MelbeVex.RunSegment.DtoConverter
{
    public interface ILiveMessageCreatorFactory
    {
        ICompetitorResultMessageCreator CreateCompetitor(int segmentId, int competitorResultId);

        IRankingMessageCreator[] CreateRanking(int segmentId);

        IStartListMessageCreator CreateStartList(int segmentId);

        void Dispose(IStartListMessageCreator creator);

        void Dispose(IRankingMessageCreator[] creator);

        void Dispose(ICompetitorResultMessageCreator creator);
    }
}
