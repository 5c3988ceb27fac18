/*
 * Category-level ODF table types, such as final ranking, medals and entries.
 */
namespace ServiceContracts.Odf.Models
{
    public enum OdfTableCategory
    {
        FinalRanking,

        Medallists,

        Medals,

        Entries,
        DtStartlist,
    }
}
