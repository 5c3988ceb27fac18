/*
 * Extension methods that resolve the scoreboard names generator from the global ServiceLocator on
 * every call and return its long name for a competitor or person; ServiceLocator.Current must be
 * set up before either is called.
 */
using CommonServiceLocator;
using MelbeVex.Infrastructure.Common.NamesGenerators;
using MelbeVex.Infrastructure.DomainModel.Athletes;

namespace MelbeVex.FederationScoreBoard.Models
{
    public static class CompetitorExtension
    {
        public static string SCBName(this Competitor competitor)
        {
            return ServiceLocator.Current.GetInstance<IScoreboardNamesGenerator>().GetNameLongFrom(competitor);
        }

        public static string SCBName(this Person person)
        {
            return ServiceLocator.Current.GetInstance<IScoreboardNamesGenerator>().GetNameLongFrom(person);
        }
    }
}
