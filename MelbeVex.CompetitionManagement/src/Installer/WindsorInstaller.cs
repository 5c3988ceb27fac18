/*
 * Registers the classes returned by WindsorExtensions.ClassesFromThisAssembly with a Castle
 * Windsor container in two passes. The passes are split by whether a class's direct base type is
 * Hub, so each class falls into exactly one of them.
 */
using Castle.MicroKernel;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using MelbeVex.CompetitionManagement.Services.Competition;
using MelbeVex.Infrastructure.Extensions;
using Microsoft.AspNetCore.SignalR;

namespace MelbeVex.CompetitionManagement.Installer;

public class WindsorInstaller : IWindsorInstaller
{
    #region Methods

    public void Install(IWindsorContainer container, IConfigurationStore store)
    {
        // SignalR hub classes become singletons that resolve through every interface and through
        // their own type. Only a direct Hub subclass qualifies; a class that derives through
        // another class, or from Hub<T>, goes to the second pass.
        container.Register(WindsorExtensions.ClassesFromThisAssembly().Where(type => typeof(Hub) == type.BaseType)
                                    .WithServiceAllInterfaces().WithServiceSelf()
                                    .Configure(registration => registration.LifestyleSingleton()));

        // Every other class resolves only through its interfaces and is given a transient
        // lifestyle by Configure, while ConfigureFor gives CompetitionPropertiesCache a singleton
        // lifestyle.
        container.Register(WindsorExtensions.ClassesFromThisAssembly().Where(type => typeof(Hub) != type.BaseType)
                                    .ConfigureFor<CompetitionPropertiesCache>(registration =>
                                                                                  registration.LifestyleSingleton())
                                    .WithServiceAllInterfaces().Configure(registration =>
                                                                              registration.LifestyleTransient()));
    }

    #endregion
}
