/*
 * Registers each class from WindsorExtensions.ClassesFromThisAssembly whose immediate base type is
 * the SignalR Hub with Castle Windsor as a singleton.
 */
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using MelbeVex.Infrastructure.Extensions;
using Microsoft.AspNetCore.SignalR;

namespace MelbeVex.HubDispatcher.Installer
{
    public class WindsorInstaller : IWindsorInstaller
    {
        #region Methods
        public void Install(IWindsorContainer container,
                            IConfigurationStore store)
        {
            // Only direct Hub subclasses match; each resolves by its interfaces, its own type and
            // Hub, so ScoreBoardControlHub also resolves as IScoreBoardControlHub.
            container.Register(WindsorExtensions.ClassesFromThisAssembly()
                                    .Where(type => type.BaseType == typeof(Hub))
                                    .WithServiceAllInterfaces()
                                    .WithServiceSelf()
                                    .WithServiceBase()
                                    .Configure(registration =>
                                    {
                                        // One shared instance per container.
                                        registration.LifestyleSingleton();
                                    }));
        }
        #endregion Methods
    }
}
