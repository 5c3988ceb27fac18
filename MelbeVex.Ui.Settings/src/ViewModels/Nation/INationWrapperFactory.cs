using ServiceContracts.Settings;

namespace MelbeVex.Ui.Settings.ViewModels.Nation
{
	/// <summary>
	/// Factory contract to manage <see cref="NationWrapper"/> creation and disposal.
	/// </summary>
	public interface INationWrapperFactory
	{
		/// <summary>
		///     Create new instance of <see cref="NationWrapper"/>.
		/// </summary>
		/// <param name="nationDto">The data structure that define a <see cref="NationWrapper"/> object.</param>
		/// <returns>An instance of <see cref="NationWrapper"/>.</returns>
		NationWrapper Create(NationDto nationDto);


		/// <summary>
		///		Disposes a specific <see cref="NationWrapper"/> instance.
		/// </summary>
		/// <param name="wrapper"><see cref="NationWrapper"/> instance to dispose.</param>
		void Dispose(NationWrapper wrapper);
	}
}
