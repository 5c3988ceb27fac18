using MelbeVex.Ui.Infrastructure.Events;
using Prism.Events;
using ServiceContracts;
using ServiceContracts.SignalR;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;
using DevExpress.Mvvm;
using ServiceContracts.RunPerformance;
using MelbeVex.Ui.Infrastructure;
#pragma warning disable 1998

namespace MelbeVex.Ui.RunSegment.ViewModels.WarmupGroup
{
    /// <summary>
    /// Sends warm-up start and end commands for a group selection through the run segment hub.
    /// </summary>
    public class WarmupGroupControlViewModel : ViewModelBase
    {
        private readonly IHubProxy _runSegment;

        public ICommand CommandEndWarmup { get; }
        public ICommand CommandStartWarmupGroup { get; }

        public WarmupGroupControlViewModel(IServiceFactory factory)
        {
            CommandStartWarmupGroup = new DelegateCommand(HandleStartWarmupGroup);
            CommandEndWarmup = new DelegateCommand(HandleEndWarmup);
            _runSegment = factory.GetRunSegmentHub();
        }

        private void HandleEndWarmup()
        {
            SendAction(RunSegmentActions.EndWarmup);
        }

        private void HandleStartWarmupGroup()
        {
            SendAction(RunSegmentActions.StartWarmupGroup);
        }

        /// <summary>
        /// Async void so it can back a command; the response is ignored and a failed hub call is
        /// caught here.
        /// </summary>
        private async void SendAction(RunSegmentActions action)
        {
            var request = new ChangeSegmentStateRequest {Action = action, SelectionType = StartListSelectionTypes.WarmupGroup};
            try
            {
                await _runSegment.Invoke<Response>("ChangeSegmentState", request);
            }
            catch
            {
                // The hub could not be reached; the segment keeps its last broadcast state.
            }
        }
    }
}
