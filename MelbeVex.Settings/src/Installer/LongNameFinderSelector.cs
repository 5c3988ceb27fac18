using System;
using System.Reflection;
using Castle.Core;
using Castle.Facilities.TypedFactory;
using MelbeVex.Infrastructure.BasicComponents;
using Castle.MicroKernel;

namespace MelbeVex.Settings.Installer
{
    public class LongNameFinderSelector : DefaultTypedFactoryComponentSelector
    {
        /// <summary>
        /// Any first argument that does not parse as an ElementGroup falls back to the
        /// singles/pairs/ice-dance selector. A null first argument makes ToString throw.
        /// </summary>
        protected override string GetComponentName(MethodInfo method, object[] arguments)
        {
            ElementGroup elementGroup;
            if (!Enum.TryParse(arguments[0].ToString(), out elementGroup))
            {
                return "LongSinglesPairsIceDanceNameSelector";
            }
            // A group with a synchronized skating flag set gets the synchronized selector, even
            // when other flags are set too.
            if (elementGroup.HasFlag(ElementGroup.SynchronizedSkatingShortProgram) || elementGroup.HasFlag(ElementGroup.SynchronizedSkatingFreeSkating))
            {
                return "LongSynchronizedNameSelector";
            }
            return "LongSinglesPairsIceDanceNameSelector";
        }
    }
}
