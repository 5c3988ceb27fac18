/*
 * Exposes two bindable commands that start and end ice resurfacing by sending a ChangeSegmentState
 * request to the run-segment hub taken from the service factory. Both handlers go through
 * SendAction and differ only in the action value, and the request's selection type is
 * IceResurfacing in both cases. The commands have no can-execute check, so either may fire at any
 * time, and the view model keeps no record of whether resurfacing is under way.
 */
using System;
using System.Windows.Input;
using ServiceContracts;
using ServiceContracts.RunPerformance;
using ServiceContracts.SignalR;
using DevExpress.Mvvm;

namespace MelbeVex.Ui.RunSegment.ViewModels.IceResurfacing
{
    public class IceResurfacingControlViewModel: ViewModelBase
    {
        private readonly IHubProxy _runSegment;

        public ICommand CommandEndIceResurfacing { get; private set; }

        public ICommand CommandStartIceResurfacing { get; private set; }

        public IceResurfacingControlViewModel(IServiceFactory factory)
        {
            CommandStartIceResurfacing = new DelegateCommand(HandleStartIceResurfacingGroup);
            CommandEndIceResurfacing = new DelegateCommand(HandleEndIceResurfacing);

            // The hub proxy is fetched once here and reused by every later request.
            _runSegment = factory.GetRunSegmentHub();
        }

        private void HandleEndIceResurfacing()
        {
            SendAction(RunSegmentActions.IceResurfacingEnded);
        }

        private void HandleStartIceResurfacingGroup()
        {
            SendAction(RunSegmentActions.StartIceResurfacing);
        }

        /// <summary>
        /// The response is not checked; a hub failure is caught inside this async void method.
        /// </summary>
        private async void SendAction(RunSegmentActions action)
        {
            var request = new ChangeSegmentStateRequest()
            {
                Action = action,
                SelectionType = StartListSelectionTypes.IceResurfacing
            };

            try
            {
                // The hub method is addressed by name, so this string must match the server-side
                // method name exactly.
                await _runSegment.Invoke<Response>("ChangeSegmentState", request);
            }
            catch (Exception)
            {
                // The hub could not be reached; the segment keeps its last broadcast state.
            }
        }
    }
}
