/*
 * Castle Windsor typed-factory selector that chooses the common codes component by name when the
 * first factory argument is a CompetitionType.
 */
using System.Reflection;
using Castle.Facilities.TypedFactory;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Infrastructure.CommonCodes
{
	public class CommonCodesSelector : DefaultTypedFactoryComponentSelector
	{
		protected override string GetComponentName(MethodInfo method, object[] arguments)
		{
			// Other argument types fall back to default naming. WinterUniversiade maps to
			// "CommonCodesUni", and every other type maps to "CommonCodesOlympic".
			if (!(arguments[0] is CompetitionType))
			{
				return base.GetComponentName(method, arguments);
			}
			return ((CompetitionType?)arguments[0]) == CompetitionType.WinterUniversiade ? "CommonCodesUni" : "CommonCodesOlympic";
		}
	}
}
