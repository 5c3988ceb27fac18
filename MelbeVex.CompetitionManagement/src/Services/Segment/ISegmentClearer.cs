/*
 * Contract for clearing a Segment, named in full because this namespace is also called Segment.
 * One overload adds an onlyClear flag.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.CompetitionManagement.Services.Segment;

public interface ISegmentClearer
{
    #region Methods

    void ClearSegment(Infrastructure.DomainModel.Competition.Segment segment);

    void ClearSegment(Infrastructure.DomainModel.Competition.Segment segment, bool onlyClear);

    #endregion
}
