/*
 * Drives a status bar's message and progress bar from StatusBarEvent publications. Clear events
 * reset everything, and ProgressUpdate events change only the progress value. Any other duration
 * replaces the message, progress and bar appearance. For Deferred messages, a ten-second
 * DispatcherTimer clears the status once and then stops itself, and a new deferred message
 * restarts the countdown.
 */
using System;
using MelbeVex.Ui.Infrastructure.Events;
using Prism.Events;
using System.Windows.Threading;

namespace MelbeVex.Ui.Infrastructure.ViewModels
{
    public class StatusBarViewModel : DevExpress.Mvvm.ViewModelBase
    {
        private bool _isIndeterminateProgressBar;
        private double _progress;
        private bool _showProgressBar;
        private string _statusMessage;
        private readonly DispatcherTimer _timer;

        /// <summary>
        /// This constructor subscribes to nothing and creates no timer, so the status changes only
        /// through direct property sets.
        /// </summary>
        public StatusBarViewModel() { }

        public StatusBarViewModel(IEventAggregator eventAggregator)
        {
            // A module can send a custom message by publishing the event with specific parameters.
            eventAggregator.GetEvent<StatusBarEvent>().Subscribe(OnStatusChanged);
            // The DispatcherTimer ticks on the dispatcher of the thread that constructs this
            // object, so the Tick handler sets the bound properties there.
            _timer = new DispatcherTimer {Interval = TimeSpan.FromSeconds(10)};
            _timer.Tick += (sender, args) =>
                           {
                               ClearStatus();
                               _timer.Stop();
                           };
        }

        public bool IsIndeterminateProgressBar
        {
            get => _isIndeterminateProgressBar;
            set
            {
                _isIndeterminateProgressBar = value;
                RaisePropertyChanged();
            }
        }

        public double Progress
        {
            get => _progress;
            set
            {
                _progress = value;
                RaisePropertyChanged();
            }
        }

        public bool ShowProgressBar
        {
            get => _showProgressBar;
            set
            {
                _showProgressBar = value;
                RaisePropertyChanged();
            }
        }

        public string StatusMessage
        {
            get => _statusMessage;
            set
            {
                _statusMessage = value;
                RaisePropertyChanged();
            }
        }

        private void ClearStatus()
        {
            StatusMessage = string.Empty;
            ShowProgressBar = false;
            Progress = 0;
            IsIndeterminateProgressBar = false;
        }

        private void OnStatusChanged(StatusBarEventInfo info)
        {
            switch (info.Duration)
            {
                case StatusBarDuration.Clear:
                    ClearStatus();
                    break;
                case StatusBarDuration.ProgressUpdate:
                    Progress = info.Progress;
                    break;
                // Every other duration, Deferred included, replaces the full status. Only Deferred
                // schedules a clear, so the others stay until they are replaced or cleared.
                default:

                    StatusMessage = info.Message;
                    // Any appearance other than Hidden shows the bar, and Indeterminate also
                    // switches it to indeterminate mode.
                    ShowProgressBar = info.ProgressBarAppearance != ProgressBarAppearance.Hidden;
                    Progress = info.Progress;
                    IsIndeterminateProgressBar =
                        info.ProgressBarAppearance == ProgressBarAppearance.Indeterminate;

                    if (info.Duration == StatusBarDuration.Deferred)
                    {
                        // Stopping before Start restarts the full interval. For example, a second
                        // deferred message 7 seconds after the first clears at 17 seconds, not at
                        // 10.
                        if (_timer.IsEnabled)
                            _timer.Stop();
                        _timer.Start();
                    }
                    break;
            }
        }
    }
}
