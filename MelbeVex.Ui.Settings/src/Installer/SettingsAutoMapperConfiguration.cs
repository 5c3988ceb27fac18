using AutoMapper;
using MelbeVex.Ui.Settings.ViewModels.MainBackup;
using ServiceContracts.ExpertLegacy;

namespace MelbeVex.Ui.Settings.Installer
{
	/// <summary>
	/// Profile to configure auto mapper for models used in the settings module.
	/// </summary>
	public class SettingsAutoMapperConfiguration : Profile
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="SettingsAutoMapperConfiguration"/> class, creates the mappings between main/backup setting view model and client connection information.
		/// </summary>
		public SettingsAutoMapperConfiguration()
		{
			// Two one-way maps, one per direction; AutoMapper matches members by name, so a member
			// renamed on either type silently stops being copied.
			CreateMap<MainBackupSettingViewModel, ClientConnectionInformation>();
			CreateMap<ClientConnectionInformation, MainBackupSettingViewModel>();
		}
	}
}
