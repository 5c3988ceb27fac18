/*
 * Registers this assembly's classes with the Windsor container in two passes, split on whether a
 * class's immediate base type is SignalR's Hub. Hubs become singletons served under their
 * interfaces and their own type; every other class becomes a transient component named after its
 * class, except the upload listener, which is a started singleton.
 */
using System.Linq;
using Castle.MicroKernel.Registration;

namespace MelbeVex.RestApi.Installer
{
    using Castle.Facilities.Startable;
    using Castle.MicroKernel.SubSystems.Configuration;
    using Castle.Windsor;
    using Infrastructure.Extensions;
    using Microsoft.AspNetCore.SignalR;

    public class WindsorInstaller : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            // Only direct Hub subclasses match, so a hub built on an intermediate base class falls
            // into the second, transient registration.
            container.Register
                (
                    WindsorExtensions.ClassesFromThisAssembly()
                        .Where(type => 
                            (type.BaseType == typeof (Hub)))
                        .WithServiceAllInterfaces()
                        .WithServiceSelf()
                        .LifestyleSingleton()
                );

            // Components are named by short class name, so these names must be unique among the
            // registered classes.
            container.Register
                (
                    WindsorExtensions.ClassesFromThisAssembly()
                        .Where(type => 
                            (type.BaseType != typeof(Hub)))
                        // Before Configure: the first lifestyle set is kept, so the upload listener stays a
                        // singleton and its subscription to ResultFinished is not collected.
                        .ConfigureFor<Handling.LanrotroResultsUploadListener>(registration => registration.LifestyleSingleton().Start())
                        .WithServiceAllInterfaces()
                        .Configure(registration => registration.Named(registration.Implementation.Name)
                                                    .LifestyleTransient())
                );
        }
    }
}
