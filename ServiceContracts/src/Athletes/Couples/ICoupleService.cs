/*
 * Manages couples: delete, fetch one or many, import from XML, clear a modification indicator and
 * save.
 */
using ServiceContracts.Athletes;
using ServiceContracts.Settings;

namespace ServiceContracts.Athletes.Couples
{
    public interface ICoupleService
    {
        DeleteCoupleResponse DeleteCouple(DeleteCoupleRequest request);

        GetCoupleByIdResponse GetCoupleById(GetCoupleByIdRequest request);

        GetCouplesResponse GetCouples(GetCouplesRequest request);

        Response ImportFromXml(ImportFromXmlRequest request);

        Response RemoveModificationIndicator(RemoveModificationIndicatorRequest request);

        /// <summary>
        /// Saving takes the slimmer SaveCoupleDto but returns the full CoupleDto.
        /// </summary>
        SaveCoupleResponse SaveCouple(SaveCoupleRequest request);
    }
}
