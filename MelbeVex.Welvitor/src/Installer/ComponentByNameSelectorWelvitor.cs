/*
 * Picks the typed-factory component name from the first argument. A string is used as is, and a
 * value that parses as WelvitorMessageType becomes a type name in the Participants namespace.
 * Anything else falls back to the default selection.
 */
using System;
using Castle.MicroKernel;
using System.Reflection;
using Castle.Facilities.TypedFactory;
using MelbeVex.Welvitor.Builder;
using MelbeVex.Welvitor.WelvitorHandling;

namespace MelbeVex.Welvitor.Installer
{
    public class ComponentByNameSelectorWelvitor: DefaultTypedFactoryComponentSelector
    {
        protected override string GetComponentName(MethodInfo method, object[] arguments)
        {
            if (arguments.Length < 1)
            {
                return base.GetComponentName(method, arguments);
            }

            if (arguments[0] is string)
            {
                return (string)arguments[0];
            }

            if (Enum.TryParse(arguments[0].ToString(), out WelvitorMessageType messageType))
            {
                // tv_EventInfo becomes EventInfo, giving the namespace plus ".EventInfo".
                var key = messageType.ToString().Replace("tv_", string.Empty).Replace("_",string.Empty);
                return typeof(Participants).Namespace + "." + key;
            }

            return base.GetComponentName(method, arguments);
        }
    }
}
