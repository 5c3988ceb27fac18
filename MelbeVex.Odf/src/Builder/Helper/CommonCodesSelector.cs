/*
 * Tells a Castle Windsor typed factory which named component to resolve. When the first factory
 * argument is a CompetitionType, it maps that value to one of the CommonCodes component names;
 * otherwise it falls back to the default naming.
 */
using Castle.Facilities.TypedFactory;
using System.Reflection;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Odf.Builder.Helper
{
    public class CommonCodesSelector : DefaultTypedFactoryComponentSelector
    {
        protected override string GetComponentName(MethodInfo method, object[] arguments)
        {
            // Any other first argument, including null, keeps the default behaviour.
            if (arguments[0] is not CompetitionType) return base.GetComponentName(method, arguments);
            
            var competitionType = arguments[0] as CompetitionType?;
            // Several types and the fallback arm all yield CommonCodesServiceEvent, and each
            // returned name must match a registered component.
            return competitionType switch
            {
	            CompetitionType.EuropeanChampionships or CompetitionType.WorldChampionships or CompetitionType.Grandfinal => "CommonCodesServiceEvent",
	            CompetitionType.WinterUniversiade => "CommonCodesUniversiade",
	            CompetitionType.EuropeanYouthOlympicGames          => "CommonCodesEuropeanYouthOlympic",
	            CompetitionType.WorldJuniorChampionships or CompetitionType.NationalChampionship  or CompetitionType.InternationalCompetition     => "CommonCodesServiceEvent",
	            CompetitionType.OlympicWinterGames            => "CommonCodesOlympic",
	            CompetitionType.YouthOlympicWinterGames  => "CommonCodesYouthOlympic",
	            _                             => "CommonCodesServiceEvent",
            };
        }
    }
}
