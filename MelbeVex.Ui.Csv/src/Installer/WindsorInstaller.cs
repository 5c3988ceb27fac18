/*
 * Castle Windsor installer that registers every class in this assembly as a transient component,
 * named by its short type name and resolvable both as itself and as each interface it implements.
 */
using Castle.MicroKernel.Registration;
using Castle.Windsor;

namespace MelbeVex.Ui.Csv.Installer
{
   public class WindsorInstaller : IWindsorInstaller
   {
      public void Install(IWindsorContainer container, Castle.MicroKernel.SubSystems.Configuration.IConfigurationStore store)
      {
         container.Register(
             Classes.FromThisAssembly()
                    .Pick()
                    .Configure(registration =>
                    {
                       // Implementation is the concrete class, so the name excludes its namespace.
                       registration.Named(registration.Implementation.Name);
                    })
                    .WithServiceAllInterfaces()
                    .WithServiceSelf()
                    .LifestyleTransient());
      }
   }
}
