/*
 * Registers the settings module's components with Castle Windsor. Each class in the assembly is
 * keyed by its implementation type name and exposed under all its interfaces and its own type.
 * Five factory interfaces get container-generated implementations whose Create methods resolve
 * instances and whose Dispose methods release them.
 */
using Castle.Facilities.TypedFactory;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using MelbeVex.Ui.Settings.Navigation;
using MelbeVex.Ui.Settings.ViewModels.Connections;
using MelbeVex.Ui.Settings.ViewModels.Elements;
using MelbeVex.Ui.Settings.ViewModels.Nation;
using MelbeVex.Ui.Settings.ViewModels.OutputGroups;

namespace MelbeVex.Ui.Settings.Installer
{
	/// <summary>
	/// Module Dependency Injection Installer.
	/// </summary>
	public class WindsorInstaller : IWindsorInstaller
	{
		/// <inheritdoc />
		public void Install(IWindsorContainer container, IConfigurationStore store)
		{
			// A singleton lifestyle is requested for ConnectionsStateViewModel, and transient for
			// the whole picked set.
			container.Register(
					// install all dependencies in this assembly
				Classes.FromAssemblyContaining<SettingsModule>().Pick().Configure(registration => registration.Named(registration.Implementation.Name))
					.ConfigureFor<ConnectionsStateViewModel>(registration => registration.LifestyleSingleton()).WithServiceAllInterfaces().WithServiceSelf()
					.LifestyleTransient());
			// AsFactory depends on the typed factory facility already being added to the
			// container.
			container.Register(Component.For<INationWrapperFactory>().AsFactory());
			container.Register(Component.For<ISettingsNavigationViewModelFactory>().AsFactory());
			container.Register(Component.For<IElementWrapperFactory>().AsFactory());
			container.Register(Component.For<IDifficultyCombinationWrapperFactory>().AsFactory());
			container.Register(Component.For<IOutputGroupWrapperFactory>().AsFactory());
		}
	}
}
