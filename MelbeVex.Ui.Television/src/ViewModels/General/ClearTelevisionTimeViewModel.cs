using System.Windows.Input;
using MelbeVex.Ui.Television.Views.General;
using DevExpress.Mvvm;
using ServiceContracts.ScoreBoard;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.Television.ViewModels.General
{
	/// <summary>
	///     ViewModel for the button 'Layout launch' on the General tab.
	/// </summary>
	/// <seealso cref="ClearTelevisionTimeView" />
	public class ClearTelevisionTimeViewModel : ViewModelBase
    {
        /// <summary>
        /// Signal R connection for the external televisions.
        /// </summary>
        private readonly IHubProxy _televisionControlHub;

		/// <summary>
		///	   Command to clear the television.
		/// </summary>
        public ICommand CommandClear { get; }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="serviceFactory">Factory to gain the required signalR connections.</param>
        /// <see cref="ClearTelevisionTimeView"/>
        public ClearTelevisionTimeViewModel(IServiceFactory serviceFactory)
        {
            _televisionControlHub = serviceFactory.GetTelevisionControlHub();
            // Always enabled; it needs no competition or segment selection.
            CommandClear = new DelegateCommand(OnClearTelevision);
        }

        private async void OnClearTelevision()
        {
	        // Clears only the layout type, independent of any selection.
	        var request = new ClearRequest
	        {
		        Clear = ClearType.Layout
	        };
            await _televisionControlHub.Invoke(nameof(ServiceContracts.Television.ITelevisionControlHub.Clear), request);
        }
    }
}
