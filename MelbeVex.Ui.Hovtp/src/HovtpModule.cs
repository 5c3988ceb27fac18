/*
 * Prism module, loaded after the settings module, that adds one HOVTP settings entry to the
 * navigation menu when initialized.
 */
using MelbeVex.Ui.Hovtp.Navigation;
using MelbeVex.Ui.Infrastructure.Navigation;
using Prism.Modularity;

namespace MelbeVex.Ui.Hovtp
{
	[Module(ModuleName = "HovtpModule")]
	[ModuleDependency("SettingsModule")]
	public class HovtpModule : IModule
	{
		public IHovtpSettingsNavigationViewModelFactory HovtpSettingsMenuItemFactory { get; set; }
		public INavigationProvider NavigationProvider { get; set; }

		public void Initialize()
		{
			// Both properties must be set before Initialize runs; otherwise this call throws a
			// NullReferenceException.
			NavigationProvider.AddMenuItem(HovtpSettingsMenuItemFactory.CreateHovtpSettingsItem());
		}
	}
}
