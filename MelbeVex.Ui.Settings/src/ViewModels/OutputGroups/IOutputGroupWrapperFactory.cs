using ServiceContracts.Print;

namespace MelbeVex.Ui.Settings.ViewModels.OutputGroups
{
	/// <summary>
	/// Contract the define creation and disposal of an <see cref="OutputGroupWrapper"/>.
	/// </summary>
	public interface IOutputGroupWrapperFactory
	{
		/// <summary>
		///     Create new instance of  <see cref="OutputGroupWrapper"/>.
		/// </summary>
		/// <param name="outputGroup">data contract definition  for an <see cref="OutputGroupWrapper"/> instance.</param>
		/// <returns>New instance of  <see cref="OutputGroupWrapper"/>.</returns>
		OutputGroupWrapper Create(OutputGroupDto outputGroup);

		/// <summary>
		/// Disposes an  specific <see cref="OutputGroupWrapper"/> instance.
		/// </summary>
		/// <param name="wrapper"><see cref="OutputGroupWrapper"/> instance to dispose.</param>
		void Dispose(OutputGroupWrapper wrapper);
	}
}
