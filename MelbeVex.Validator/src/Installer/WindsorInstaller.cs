/*
 * Registers this assembly's validator components with a Castle Windsor container. ValidationHub is
 * registered as one shared instance. The classes from WindsorExtensions.ClassesFromThisAssembly
 * are registered as transient under their class names and exposed as themselves, their base type
 * and all their interfaces. GeneralValidationProgram is marked as the default among them. Custom
 * sub-resolvers are added to the kernel so that program, special-rule, repetition and
 * pattern-dance dependencies can be supplied by them.
 */
namespace MelbeVex.Validator.Installer;

using Basic;
using Infrastructure.Common;
using Castle.Facilities.TypedFactory;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using Infrastructure.Extensions;
using ServiceContracts.Validator;

public class WindsorInstaller : IWindsorInstaller
{
    public void Install(IWindsorContainer container, Castle.MicroKernel.SubSystems.Configuration.IConfigurationStore store)
    {
        container.Register(
            Component.For<ValidationHub, IValidationHub>()
                .ImplementedBy<ValidationHub>()
                .LifestyleSingleton());

        container.Kernel.Resolver.AddSubResolver(new ValidationProgramResolver(container.Kernel));
        container.Kernel.Resolver.AddSubResolver(new SpinSpecialValidationResolver(container.Kernel, false));
        container.Kernel.Resolver.AddSubResolver(new JumpSpecialValidationResolver(container.Kernel));
        container.Kernel.Resolver.AddSubResolver(new JumpRepetitionRuleResolver(container.Kernel, false));
        container.Kernel.Resolver.AddSubResolver(new PatternDanceRuleResolver(container.Kernel, false));
        container.Kernel.Resolver.AddSubResolver(new DanceLiftSpecialValidationResolver(container.Kernel));
        container.Kernel.Resolver.AddSubResolver(new EdgeElementSpecialValidationResolver(container.Kernel));
        container.Kernel.Resolver.AddSubResolver(new CombinationLadyManSpecialValidationResolver(container.Kernel));

        container.Register(
            WindsorExtensions.ClassesFromThisAssembly().Pick()
                .WithServiceAllInterfaces()
                .WithServiceSelf()
                .WithServiceBase()
                .Configure(registration => registration
                    .Named(registration.Implementation.Name)
                    .LifestyleTransient())
                .ConfigureFor<GeneralValidationProgram>(registration => registration
                    .IsDefault()));

        // Calls on this typed factory interface pick their component through ValidationFactory, so
        // ValidationFactory is registered as a component as well.
        container.Register(
            Component.For<IValidationProgramFactory>()
                .AsFactory(configuration => configuration.SelectedWith<ValidationFactory>()));

        container.Register(
            Component.For<ValidationFactory>());
    }
}
