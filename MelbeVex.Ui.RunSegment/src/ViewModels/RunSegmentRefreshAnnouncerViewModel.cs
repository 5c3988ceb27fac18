/*
 * Exposes one command that asks the live hub to resend its data to the announcer, with no
 * permission check. Any exception from the hub call is caught and dropped, so pressing the button
 * never surfaces an error to the user.
 */
using System.Windows.Input;
using Prism.Commands;
using Prism.Mvvm;
using ServiceContracts;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.RunSegment.ViewModels
{
    public class RunSegmentRefreshAnnouncerViewModel : BindableBase
    {
        private readonly IHubProxy _liveHub;

        public RunSegmentRefreshAnnouncerViewModel(IServiceFactory serviceFactory)
        {
            _liveHub = serviceFactory.GetLiveHub();
            CommandRefreshAnnouncer = new DelegateCommand(OnRefreshAnnouncer);
        }

        public ICommand CommandRefreshAnnouncer { get; }

        private async void OnRefreshAnnouncer()
        {
            try
            {
                await _liveHub.Invoke("ResendDataToAnnouncer");
            }
            catch
            {
                // The hub is unavailable; the user can refresh again later.
            }
        }
    }
}
