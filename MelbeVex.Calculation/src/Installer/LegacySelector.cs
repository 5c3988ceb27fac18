/*
 * Lets typed factories choose between legacy and current calculator implementations at resolve
 * time by returning a component name. The choice follows LegacySetting, which is read on every
 * call, and a missing setting means current mode.
 */
using Castle.Facilities.TypedFactory;
using ServiceContracts.Settings;
using System.Reflection;

namespace MelbeVex.Calculation.Installer
{
    public class LegacySelector : DefaultTypedFactoryComponentSelector
    {
        public ILegacySetting LegacySetting { get; set; }

        protected override string GetComponentName(MethodInfo method, object[] arguments)
        {
            // Check whether the legacy setting is true
            var useLegacy = LegacySetting?.UseLegacyMode() ?? false;
            if (method.DeclaringType == null)
            {
                return base.GetComponentName(method, arguments);
            }

            // Pick returned type based on setting
            if (method.DeclaringType.Name.Equals("IExecutedProgramCalcFactory"))
            {
                return useLegacy ? "ExecutedProgramCalcLegacy" : "ExecutedProgramCalc";
            }

            if (method.DeclaringType.Name.Equals("ITeamRankingCalcFactory"))
            {
                return useLegacy ? "TeamRankingCalcLegacy" : "TeamRankingCalc";
            }
            if (method.DeclaringType.Name.Equals("ICategoryRankCalcFactory"))
            {
                return useLegacy ? "CategoryRankCalcLegacy" : "CategoryRankCalc";
            }

            return base.GetComponentName(method, arguments);
        }
    }
}
