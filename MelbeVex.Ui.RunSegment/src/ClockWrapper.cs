/*
 * Mirrors one server-side segment clock for the view and sends the operator's clock commands to
 * the run segment hub. The displayed state is not changed locally. Each command only invokes
 * ChangeSegmentState with a request built from the current state. CurrentTime, IsOverTime and
 * IsRunning change only when a "PublishTime" broadcast for this wrapper's clock type arrives
 * through the live handler. Failed hub calls are swallowed, so the view keeps the last broadcast
 * values.
 */
using System;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelbeVex.Ui.Infrastructure.Interfaces;
using MelbeVex.Ui.RunSegment.ViewModels;
using Prism.Interactivity.InteractionRequest;
using ServiceContracts;
using ServiceContracts.Publisher;
using ServiceContracts.RunPerformance;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.RunSegment
{
    public class ClockWrapper : ViewModelBase
    {
        /// <summary>
        /// Obtained once from the service factory; every command request goes through this proxy.
        /// </summary>
        private readonly IHubProxy _runSegmentHub;
        private TimeSpan _currentTime;
        private bool _isOverTime;
        private bool _isRunning;

        public InteractionRequest<ClockAdjustNotification> AdjustClockInteractionRequest { get; }

        public ICommand CommandAdjust { get; private set; }
        public ICommand CommandReset { get; private set; }
        public ICommand CommandStartPauseResume { get; private set; }
        public ICommand CommandStop { get; private set; }

        public TimeSpan CurrentTime
        {
            get => _currentTime;
            set
            {
                _currentTime = value;
                RaisePropertyChanged();
            }
        }

        public bool IsOverTime
        {
            get => _isOverTime;
            set
            {
                _isOverTime = value;
                RaisePropertyChanged();
            }
        }

        public bool IsRunning
        {
            get => _isRunning;
            set
            {
                _isRunning = value;
                RaisePropertyChanged();
            }
        }

        public ClockType Type { get; set; }

        /// <summary>
        /// Type is assigned before the "PublishTime" subscription, so PublishTime always has a
        /// clock type to compare against when a broadcast arrives.
        /// </summary>
        public ClockWrapper(IServiceFactory serviceFactory, ClockType type, ILiveHandler liveHandler)
        {
            CreateCommands();
            _runSegmentHub = serviceFactory.GetRunSegmentHub();
            AdjustClockInteractionRequest = new InteractionRequest<ClockAdjustNotification>();
            Type = type;
            liveHandler.On<TimeChange>("PublishTime", PublishTime);
        }

        /// <summary>
        /// Always true, so the start/pause/resume command is never disabled.
        /// </summary>
        private static bool CanClockStartPauseStop() => true;

        private void CreateCommands()
        {
            CommandStartPauseResume = new DelegateCommand(OnClockStartPauseResume, CanClockStartPauseStop);
            CommandStop = new DelegateCommand(OnClockStop);
            CommandReset = new DelegateCommand(OnClockReset);
            CommandAdjust = new DelegateCommand(OnClockAdjust);
        }

        /// <summary>
        /// Clocks other than Program and CompetitionSegment send no start list selection.
        /// </summary>
        private StartListSelectionTypes GetStartListSelectionTypes()
        {
            switch (Type)
            {
                case ClockType.Program:
                    return StartListSelectionTypes.Program;
                case ClockType.CompetitionSegment:
                    return StartListSelectionTypes.CompetitionSegment;
                default:
                    return StartListSelectionTypes.None;
            }
        }

        /// <summary>
        /// Opens the adjust dialog with this wrapper as its content, then sends CurrentTime as
        /// AdjustedDuration, using the value it holds when Raise returns.
        /// </summary>
        private async void OnClockAdjust()
        {
            AdjustClockInteractionRequest.Raise(new ClockAdjustNotification(this) { Title = "Adjust Clock" });

            var request = new ChangeSegmentStateRequest
            {
                Action = RunSegmentActions.Adjust,
                SelectionType = GetStartListSelectionTypes(),
                AdjustedDuration = CurrentTime,
            };

            try
            {
                await _runSegmentHub.Invoke<Response>(nameof(IRunPerformanceManagement.ChangeSegmentState), request);
            }
            catch (Exception)
            {
                // The hub could not be reached; the clock keeps its last broadcast state.
            }
        }

        /// <summary>
        /// A running clock cannot be reset from here: the request is skipped while the last
        /// broadcast reports the clock as running.
        /// </summary>
        private async void OnClockReset()
        {
            if (IsRunning)
            {
                return;
            }

            var request = new ChangeSegmentStateRequest
            {
                Action = RunSegmentActions.Reset,
                SelectionType = GetStartListSelectionTypes()
            };

            try
            {
                await _runSegmentHub.Invoke<Response>(nameof(IRunPerformanceManagement.ChangeSegmentState), request);
            }
            catch (Exception)
            {
                // The hub could not be reached; the clock keeps its last broadcast state.
            }
        }

        /// <summary>
        /// The toggle follows the last broadcast IsRunning. A running clock sends Pause and
        /// anything else sends Continue, so the first press on a clock that has never started also
        /// sends Continue.
        /// </summary>
        private async void OnClockStartPauseResume()
        {
            var request = new ChangeSegmentStateRequest
            {
                Action = IsRunning ? RunSegmentActions.Pause : RunSegmentActions.Continue,
                SelectionType = GetStartListSelectionTypes(),
            };

            try
            {
                await _runSegmentHub.Invoke<Response>(nameof(IRunPerformanceManagement.ChangeSegmentState), request);
            }
            catch (Exception)
            {
                // The hub could not be reached; the clock keeps its last broadcast state.
            }
        }

        /// <summary>
        /// Stop is sent whatever IsRunning reports.
        /// </summary>
        private async void OnClockStop()
        {
            var request = new ChangeSegmentStateRequest
            {
                Action = RunSegmentActions.Stop,
                SelectionType = GetStartListSelectionTypes(),

            };

            try
            {
                await _runSegmentHub.Invoke<Response>(nameof(IRunPerformanceManagement.ChangeSegmentState), request);
            }
            catch (Exception)
            {
                // The hub could not be reached; the clock keeps its last broadcast state.
            }
        }

        /// <summary>
        /// Broadcasts for other clock types are dropped; for example, a Program wrapper ignores a
        /// TimeChange whose SelectedClock is CompetitionSegment. Each setter raises
        /// PropertyChanged, so every bound field updates.
        /// </summary>
        private void PublishTime(TimeChange timeChange)
        {
            if (timeChange.SelectedClock != Type)
            {
                return;
            }

            CurrentTime = timeChange.ElapsedTime;
            IsOverTime = timeChange.OverTime;
            IsRunning = timeChange.IsClockRunning;
        }
    }
}
