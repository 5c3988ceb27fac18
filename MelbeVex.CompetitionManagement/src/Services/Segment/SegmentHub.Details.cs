using ServiceContracts.Events.Segments;

namespace MelbeVex.CompetitionManagement.Services.Segment;

public partial class SegmentHub
{
    /// <summary>
    /// The segment's details as the clients show them: the mapped segment with its parameters, read
    /// in the caller's open session.
    /// </summary>
    private SegmentDetailDto GetSegmentDetailsResponse(Infrastructure.DomainModel.Competition.Segment segment)
    {
        return Mapper.Map<SegmentDetailDto>(segment);
    }
}
