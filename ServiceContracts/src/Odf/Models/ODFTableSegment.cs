/*
 * Segment-level ODF table types; Cumulative_Result and Schedule_Update keep their underscores in
 * the member names.
 */
namespace ServiceContracts.Odf.Models
{
    public enum OdfTableSegment
    {
        Result,

        Config,

        Cumulative_Result,

        Schedule_Update,
        DtDetailedResult,
        DtDetailedStartlist,
        DtOvWizard,
        DtAtScreen,
    }
}
