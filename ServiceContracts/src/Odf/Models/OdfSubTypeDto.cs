/*
 * Subtype used to classify ODF data, from country to discipline.
 */
namespace ServiceContracts.Odf.Models
{
    public enum OdfSubTypeDto
    {
        COUNTRY,

        EVENTUNIT,

        EVENT,

        PHASE,

        COMPETITION_CODE,

        Official,

        Discipline,
    }
}
