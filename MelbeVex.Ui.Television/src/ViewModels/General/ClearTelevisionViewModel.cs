/*
 * Gives the view a command that tells the television control hub to clear the screen.
 */
using DevExpress.Mvvm;
using ServiceContracts.ScoreBoard;
using ServiceContracts.SignalR;
using System.Windows.Input;

namespace MelbeVex.Ui.Television.ViewModels.General
{
    public class ClearTelevisionViewModel : ViewModelBase
    {
        private readonly IHubProxy _televisionControlHub;

        public ClearTelevisionViewModel(IServiceFactory serviceFactory)
        {
            _televisionControlHub = serviceFactory.GetTelevisionControlHub();

            CommandClear = new DelegateCommand(OnClearTelevision);
        }

        public ICommand CommandClear { get; }

        private async void OnClearTelevision()
        {
            var request = new ClearRequest
            {
                Clear = ClearType.Screen
            };

            // The hub call takes the method name "Clear" and a request whose Clear field is
            // ClearType.Screen. The command has no CanExecute, so it is always enabled.
            await _televisionControlHub.Invoke("Clear", request);
        }
    }
}
