/*
 * Contract for a segment's start order: reading the start list, setting the start order, and
 * getting or advancing the pattern-dance start order.
 */
using ServiceContracts;
using ServiceContracts.Events.Segments;

namespace MelbeVex.CompetitionManagement.Services.Segment;

public interface IStartListHelper
{
    #region Methods

    GetStartListResponse GetStartList(GetStartListRequest request);

    StartOrderResponse GetStartOrderPatternDance(SetStartOrderRequest request);

    StartOrderResponse SetStartOrder(SetStartOrderRequest request);

    Response SetStartOrderNextPatternDance(SetStartOrderNextPatternDanceRequest request);

    #endregion
}
