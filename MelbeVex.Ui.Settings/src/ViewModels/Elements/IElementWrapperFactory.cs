using ServiceContracts.Settings;

namespace MelbeVex.Ui.Settings.ViewModels.Elements
{
	/// <summary>
	/// Contract to manage <see cref="ElementWrapper"/> objects.
	/// </summary>
	public interface IElementWrapperFactory
	{
		/// <summary>
		/// Create new instance of wrapper.
		/// </summary>
		/// <param name="elementDto">data contract element definition structure.</param>
		/// <returns>New instance of element wrapper.</returns>
		ElementWrapper Create(ElementDto elementDto);

		/// <summary>
		/// Release a specific instance of an <see cref="ElementWrapper"/>.
		/// </summary>
		/// <param name="wrapper"> complete <see cref="ElementWrapper"/> instance.</param>
		void Dispose(ElementWrapper wrapper);
	}
}
