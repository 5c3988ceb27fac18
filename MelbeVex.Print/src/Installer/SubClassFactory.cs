/*
 * Chooses which registered ICompetitorDataAthlete implementation a Castle typed factory returns,
 * by matching the competitor argument against constructor parameters. GetArguments unwraps
 * NHibernate proxies, so the type match and the created component both see the real competitor
 * subclass.
 */
using System;
using System.Linq;
using System.Reflection;
using Castle.Facilities.TypedFactory;
using Castle.MicroKernel;
using MelbeVex.Print.Reports.SectionHelper.DataAthlete.CompetitorDataAthlete;
using NHibernate.Proxy;

namespace MelbeVex.Print.Installer
{
    /// <summary>
    /// Picks, for a competitor, the ICompetitorDataAthlete whose constructor takes that kind of
    /// competitor (Single, Couple, SynchronizedTeam, Team).
    /// </summary>
    public class SubClassFactory : DefaultTypedFactoryComponentSelector
    {
        /// <summary>
        /// Must equal both the factory method's parameter name and the constructor parameter name,
        /// because matching is by name.
        /// </summary>
        private const string COMPETITOR_PARAMETER = "competitor";
        private readonly IKernel _kernel;

        public SubClassFactory(IKernel kernel)
        {
            _kernel = kernel;
            FallbackToResolveByTypeIfNameNotFound = true;
        }

        protected override Arguments GetArguments(MethodInfo method, object[] arguments)
        {
            Arguments result = base.GetArguments(method, arguments);
            // A lazily loaded competitor is a proxy of the base class; the real subclass decides.
            if (result[COMPETITOR_PARAMETER] is INHibernateProxy proxy)
            {
                // A proxy's type is the base class, so without unwrapping, IsInstanceOfType could
                // match the wrong constructor or none.
                result[COMPETITOR_PARAMETER] = proxy.HibernateLazyInitializer.GetImplementation();
            }
            return result;
        }

        protected override Type GetComponentType(MethodInfo method, object[] arguments)
        {
            // GetArguments runs again here, so the competitor being checked is already unwrapped.
            object competitor = GetArguments(method, arguments)[COMPETITOR_PARAMETER];
            if (competitor == null) return base.GetComponentType(method, arguments);
            // Handlers are scanned in the kernel's order, and the first implementation whose
            // competitor parameter accepts the object wins. If none accepts it, the default
            // selection applies.
            return _kernel.GetHandlers(typeof(ICompetitorDataAthlete))
                .Select(handler => handler.ComponentModel.Implementation)
                .FirstOrDefault(type => type.GetConstructors().Any(constructor => constructor.GetParameters()
                    .Any(parameter => parameter.Name == COMPETITOR_PARAMETER && parameter.ParameterType.IsInstanceOfType(competitor))))
                ?? base.GetComponentType(method, arguments);
        }
    }
}
