/*
 * Lets a typed factory's GetById call choose a component by name: a string first argument becomes
 * the component name, and anything else falls back to Windsor's default naming.
 */
namespace MelbeVex.People.Installer
{
    using System.Reflection;
    using Castle.Core;
    using Castle.Facilities.TypedFactory;

    /// <summary>
    /// Castle windsor custom selector for typed facility interfaces
    /// </summary>
    public class CustomTypedFactoryComponentSelector : DefaultTypedFactoryComponentSelector
    {
        protected override string GetComponentName(MethodInfo method, object[] arguments)
        {
            // A GetById with no arguments or a non-string first argument takes the base rule
            // instead.
            if (method.Name == "GetById" && arguments.Length >= 1 && arguments[0] is string value)
            {
                return value;
            }

            return base.GetComponentName(method, arguments);
        }
    }
}
