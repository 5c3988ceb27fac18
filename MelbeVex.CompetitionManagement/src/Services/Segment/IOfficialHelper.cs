/*
 * Contract for reading segment officials or their placeholders, and for saving officials per
 * segment, per category or per segment type. It also includes SetNationToIsu; the reads return
 * their own response types and the saves return Response.
 */
using ServiceContracts;
using ServiceContracts.Events.Officials;

namespace MelbeVex.CompetitionManagement.Services.Segment;

public interface IOfficialHelper
{
    #region Methods

    GetSegmentOfficialsResponse GetSegmentOfficials(GetSegmentOfficialsRequest request);

    GetSegmentOfficialsPlaceholderResponse GetSegmentOfficialsPlaceholder(
        GetSegmentOfficialsPlaceholderRequest request);

    Response SetNationToIsu(SaveSegmentOfficialsRequest request);

    Response SetOfficialsPerCategory(SaveSegmentOfficialsRequest request);

    Response SetOfficialsPerSegmentType(SaveSegmentOfficialsRequest request);

    Response SetSegmentOfficials(SaveSegmentOfficialsRequest request);

    #endregion
}
