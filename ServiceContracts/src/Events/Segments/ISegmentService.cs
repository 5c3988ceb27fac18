/*
 * Segment service contract for reading a segment's details and rule info, saving or deleting it,
 * editing or resetting its parameters, and listing, saving or deleting ceremonies. Every call
 * takes one request object and returns a response type.
 */
using ServiceContracts.Events.Ceremony;
using ServiceContracts.Events.Segments.Parameter;

namespace ServiceContracts.Events.Segments
{
    public interface ISegmentService
    {
        Response DeleteCeremony(DeleteCeremonyRequest request);

        Response DeleteSegment(DeleteSegmentRequest request);

        EditSegmentParameterResponse EditParameter(EditSegmentParameterRequest request);

        GetCeremonyResponse GetCeremonies(GetCeremoniesRequest request);

        GetSegmentDetailsResponse GetSegmentDetailsById(SegmentRequest request);

        GetSegmentRuleInfoResponse GetSegmentRuleInfo(SegmentRequest request);

        ResetSegmentParameterResponse ResetParameter(ResetSegmentParameterRequest request);

        SaveCeremonyResponse SaveCeremony(SaveCeremonyRequest request);

        SaveSegmentResponse SaveSegment(Ceremony.SaveSegmentRequest request);
    }
}
