using MelbeVex.Ui.Infrastructure.ViewModels;
using MelbeVex.Ui.Settings.ViewModels.Navigation;

namespace MelbeVex.Ui.Settings.Navigation
{
	/// <summary>
	/// Factory interface to trigger if a new <see cref="NavigationViewModel"/> item is required in Setting module.
	/// </summary>
	public interface ISettingsNavigationViewModelFactory
	{
		/// <summary>
		/// Creates a new <see cref="DatabaseManagementNavigationViewModel"/>.
		/// </summary>
		/// <returns>New instance of <see cref="DatabaseManagementNavigationViewModel"/>.</returns>
		DatabaseManagementNavigationViewModel CreateDatabaseManagementItem();

		/// <summary>
		/// Creates a new <see cref="ElementsNavigationViewModel"/>.
		/// </summary>
		/// <returns>New instance of <see cref="ElementsNavigationViewModel"/>.</returns>
		ElementsNavigationViewModel CreateElementsItem();

		/// <summary>
		/// Creates a new <see cref="NationsNavigationViewModel"/>.
		/// </summary>
		/// <returns>New instance of <see cref="NationsNavigationViewModel"/>.</returns>
		NationsNavigationViewModel CreateNationsItem();

		/// <summary>
		/// Creates a new <see cref="ClubsNavigationViewModel"/>.
		/// </summary>
		/// <returns>New instance of <see cref="ClubsNavigationViewModel"/>.</returns>
		ClubsNavigationViewModel CreateClubsItem();

		/// <summary>
		/// Creates a new <see cref="OutputGroupsNavigationViewModel"/>.
		/// </summary>
		/// <returns>New instance of <see cref="OutputGroupsNavigationViewModel"/>.</returns>
		OutputGroupsNavigationViewModel CreateOutputGroupsItem();

		/// <summary>
		/// Creates a new <see cref="MainSettingsNavigationViewModel"/>.
		/// </summary>
		/// <returns>New instance of <see cref="MainSettingsNavigationViewModel"/>.</returns>
		MainSettingsNavigationViewModel CreateSettingsItem();

		/// <summary>
		/// Triggers the release of a <see cref="NavigationViewModel"/> instance.
		/// </summary>
		/// <param name="topMenuItem"><see cref="NavigationViewModel"/> instance to release.</param>
		void Dispose(NavigationViewModel topMenuItem);
	}
}
