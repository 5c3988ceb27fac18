using ServiceContracts.Settings;

namespace MelbeVex.Ui.Settings.ViewModels.Elements
{
	/// <summary>
	/// Castle typed factory for DifficultyCombinationWrapper; registered in WindsorInstaller, so
	/// Windsor supplies the implementation.
	/// </summary>
	public interface IDifficultyCombinationWrapperFactory
	{
		/// <summary>
		/// Create new instance of wrapper.
		/// </summary>
		/// <param name="difficultyCombination">data contract difficulty combination structure.</param>
		/// <returns>New instance of wrapper.</returns>
		DifficultyCombinationWrapper Create(DifficultyCombinationDto difficultyCombination);

		/// <summary>
		/// Releases the wrapper through the container.
		/// </summary>
		void Dispose(DifficultyCombinationWrapper difficultyCombination);
	}
}
