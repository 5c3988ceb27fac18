/*
 * Registers the broadcast hub as one shared instance, two Windsor typed factories, and every other
 * class of the assembly. The factory that MessageListener uses creates its feed creators and
 * releases them after each message.
 */
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using Castle.Facilities.Startable;
using Castle.Facilities.TypedFactory;
using MelbeVex.Infrastructure.Extensions;
using MelbeVex.Welvitor.Helper;
using MelbeVex.Welvitor.WelvitorHandling;
using MelbeVex.Welvitor.WelvitorHandling.Interfaces;

namespace MelbeVex.Welvitor.Installer
{
    public class WindsorInstaller: IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
           // The hub is a singleton so all clients share one instance.
           container.Register(Component.For<OlympicBroadcastServiceHub>().ImplementedBy<OlympicBroadcastServiceHub>().LifestyleSingleton());
           // No class implements this interface; Windsor's typed factory facility generates the
           // implementation, which resolves creators from this container.
           container.Register(Component.For<IWelvitorFactory>().AsFactory());
           // This factory resolves builders by name through the selector, so the class names must
           // match the message types.
           container.Register(Component.For<IWelvitorCreatorFactory>().AsFactory(configuration => configuration.SelectedWith<ComponentByNameSelectorWelvitor>()));
           container.Register(Component.For<ComponentByNameSelectorWelvitor>());

           // Classes whose direct base is SignalR's Hub are skipped, so the hub keeps only the
           // singleton registration above. Start marks the listener and the TCP client for the
           // startable facility, which creates them without waiting for a resolve.
           container.Register(
               WindsorExtensions.ClassesFromThisAssembly()
                   .Where(type => type.BaseType != typeof(Microsoft.AspNetCore.SignalR.Hub))
                   .ConfigureFor<MessageListener>(registration => registration.LifestyleSingleton().Start())
                   .ConfigureFor<WelvitorTcpClient>(registration => registration.LifestyleSingleton().Start())
                   .WithServiceAllInterfaces().WithServiceSelf()
                   .ConfigureFor<TelevisionNamesGenerator>(registration => registration.Named("TelevisionNamesGenerator"))
                   .Configure(registration => registration.LifestyleTransient()));
        }
    }
}
