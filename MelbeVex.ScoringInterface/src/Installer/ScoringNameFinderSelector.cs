/*
 * Makes a Castle typed factory always resolve the component named ScoringNameSelector, whatever
 * method or arguments are used.
 */
using System.Reflection;
using Castle.Facilities.TypedFactory;

namespace MelbeVex.ScoringInterface.Installer
{
	public class ScoringNameFinderSelector : DefaultTypedFactoryComponentSelector
    {
        protected override string GetComponentName(MethodInfo method, object[] arguments)
        {
            return "ScoringNameSelector";
        }
    }
}
