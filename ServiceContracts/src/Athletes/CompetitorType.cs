/*
 * Kinds of competitor, numbered from 0 in declared order, with Person first and the default.
 */
namespace ServiceContracts.Athletes
{
    public enum CompetitorType
    {
        Person,
        Couple,
        Team,
        SynchronizedTeam,
        Judge,
        Mix,
        Nsa,
        Solo,
    }
}
