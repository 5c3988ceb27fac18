/*
 * Registers this assembly's calculators and caches with Castle Windsor and exposes them through
 * typed factories. Every class is registered under all of its interfaces and named after its
 * class, and LegacySelector's returned names depend on that naming. Factories that need a legacy
 * or current implementation are resolved through LegacySelector. The rest use Windsor's default
 * typed-factory selection.
 */
using Castle.Facilities.TypedFactory;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using MelbeVex.Calculation.Calculator.ExecutedPrograms;
using MelbeVex.Calculation.Calculator.ExecutedPrograms.Units;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.Common.Calculation.Deductions;
using MelbeVex.Infrastructure.Common.Calculation.OfficialsAssessmentCommission;
using MelbeVex.Infrastructure.Extensions;

namespace MelbeVex.Calculation.Installer
{
    public class WindsorInstaller : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            // Pick takes every class from this assembly, and WithServiceAllInterfaces lets one
            // class serve each interface it implements.
            container.Register(
                WindsorExtensions.ClassesFromThisAssembly()
                                         .Pick()
                                         .WithServiceAllInterfaces()
                                         .ConfigureFor<IElementCache>(registration =>
                                         {
                                             // The element cache and the calculation cache are
                                             // requested as singletons, separately from the
                                             // transient configuration applied below.
                                             registration.LifestyleSingleton();
                                         })
                                         .ConfigureFor<ICalculationCache>(registration =>
                                         {
                                             registration.LifestyleSingleton();
                                         })
                                         .Configure(registration =>
                                         {
                                             // Naming each component by its simple class name
                                             // produces strings such as
                                             // "ExecutedProgramCalcLegacy", which LegacySelector
                                             // returns. Renaming a class therefore changes which
                                             // name resolves.
                                             registration.Named(registration.Implementation.Name).LifestyleTransient();
                                         })
                );

            // AsFactory has Windsor generate an implementation of each factory interface at
            // runtime, so no implementing class is needed here.
            container.Register(Component.For<IUnitCalcFactory2>().AsFactory());

            container.Register(Component.For<IMinorityDeductionCalcFactory>().AsFactory());
            container.Register(Component.For<IPerformedElementFactory>().AsFactory());
            container.Register(Component.For<ICategoryPointsCalcFactory>().AsFactory());
            container.Register(Component.For<IWarmupGroupCalcFactory>().AsFactory());
            container.Register(Component.For<IDrawGroupCalcFactory>().AsFactory());

            // Legacy New - Factory
            container.Register(Component.For<IExecutedProgramCalcFactory>().AsFactory(configuration =>
            {
                // Routes this factory through LegacySelector, which picks the Legacy-suffixed or
                // plain class by the legacy setting. The selector is registered as a component at
                // the end so the container can supply it.
                configuration.SelectedWith<LegacySelector>();
            }));

            // Legacy New - Factory
            container.Register(Component.For<ICategoryRankCalcFactory>().AsFactory(configuration =>
            {
                configuration.SelectedWith<LegacySelector>();
            }));

            // Legacy New - Factory
            container.Register(Component.For<ITeamRankingCalcFactory>().AsFactory(configuration =>
            {
                configuration.SelectedWith<LegacySelector>();
            }));

            container.Register(Component.For<IProgramComponentsCalcFactory>().AsFactory(configuration =>
            {
                // LegacySelector has no case for this interface name, so this factory and the
                // segment ranking factory fall through to the base selector's naming.
                configuration.SelectedWith<LegacySelector>();
            }));

            container.Register(Component.For<ISegmentRankingCalcFactory>().AsFactory(configuration =>
            {
                configuration.SelectedWith<LegacySelector>();
            }));

            // These factories use default selection, so each resolves by the factory method's
            // return type or name, with no legacy switch.
            container.Register(Component.For<IPointsToBeatCalcFactory>().AsFactory());
            container.Register(Component.For<ISeasonBestRankingCalcFactory>().AsFactory());
            container.Register(Component.For<ISegmentScheduleCalcFactory>().AsFactory());
            container.Register(Component.For<IOacCalcFactory>().AsFactory());
            container.Register(Component.For<IMajorityDeductionCalcFactory>().AsFactory());

            // Selectors
            container.Register(Component.For<LegacySelector>());

        }
    }
}
