/*
 * Lists competition kinds; None is last (5), so the default value is IsuGrandPrix.
 */
namespace ServiceContracts.Lanrotro.Enums
{
    public enum CompetitionTypeEnum
    {
        IsuGrandPrix,
        IsuJuniorGrandPrix,
        NationalChampionship,
        InternationalCompetition,
        LocalCompetition,
        None
    }
}
