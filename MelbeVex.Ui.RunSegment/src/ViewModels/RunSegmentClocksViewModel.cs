/*
 * Keeps one clock wrapper per ClockType value, all built in the constructor through the factory,
 * and follows which clock is current from "PublishTime" live messages. When a message names a
 * different clock, PublishTime switches CurrentClock and decides from its type whether elapsed
 * run-performance times are shown. Setting ShowClockOnScoreboard raises its change notification
 * and then sends a "ShowClock" request to the scoreboard control hub without waiting for the
 * reply. The parameterless constructor leaves the dictionary empty and registers nothing.
 */
using System;
using System.Collections.Generic;
using MelbeVex.Ui.Infrastructure.Interfaces;
using Prism.Mvvm;
using ServiceContracts.RunPerformance;
using ServiceContracts.SignalR;
using ServiceContracts.ScoreBoard;
using ServiceContracts.Publisher;

namespace MelbeVex.Ui.RunSegment.ViewModels
{
    public class RunSegmentClocksViewModel : BindableBase
    {
        private readonly IHubProxy _scoreboardControlHub;
        private ClockWrapper _currentClock;
        private bool _showClockOnScoreboard;
        private bool _showElapsedRunPerformanceTimes;

        public ClockWrapper CurrentClock
        {
            get => _currentClock;
            set
            {
                _currentClock = value;
                RaisePropertyChanged();
            }
        }

        public bool ShowClockOnScoreboard
        {
            get => _showClockOnScoreboard;
            set
            {
                _showClockOnScoreboard = value;
                RaisePropertyChanged();
                // SetClockVisibility is async void, so the setter returns before the hub answers,
                // and a failed call leaves the local value as set.
                SetClockVisibility(value);
            }
        }

        public bool ShowElapsedRunPerformanceTimes
        {
            get => _showElapsedRunPerformanceTimes;
            set
            {
                _showElapsedRunPerformanceTimes = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Filled once by the constructor with an entry for every defined ClockType, so the indexer
        /// lookup in PublishTime finds any clock type a message names.
        /// </summary>
        public Dictionary<ClockType, ClockWrapper> Clocks { get; } = new Dictionary<ClockType, ClockWrapper>();

        public RunSegmentClocksViewModel()
        {
        }

        public RunSegmentClocksViewModel(IClockWrapperFactory clockFactory, IServiceFactory serviceFactory, ILiveHandler liveHandler)
        {
            _scoreboardControlHub = serviceFactory.GetScoreBoardControlHub();

            Clocks.Clear();
            foreach (ClockType c in Enum.GetValues(typeof(ClockType)))
            {
                var clock = clockFactory.Create(c);
                Clocks.Add(c, clock);
            }

            liveHandler.On<TimeChange>("PublishTime", PublishTime);
        }

        private void PublishTime(TimeChange timeChange)
        {
            // Compares types rather than wrappers. A repeated message for the same clock changes
            // nothing. The first message always switches, because a null CurrentClock gives a null
            // type, which differs from any selected clock.
            if (CurrentClock?.Type != timeChange.SelectedClock)
            {
                CurrentClock = Clocks[timeChange.SelectedClock];

                // Example: selecting Ready or RunPerformance hides the elapsed times. Any other
                // clock type shows them.
                if (CurrentClock.Type == ClockType.RunPerformance || CurrentClock.Type == ClockType.Ready)
                {
                    ShowElapsedRunPerformanceTimes = false;
                }
                else
                {
                    ShowElapsedRunPerformanceTimes = true;
                }
            }
        }

        /// <summary>
        /// Being async void, nothing can await this method or see its exceptions, so every failure
        /// is caught here.
        /// </summary>
        private async void SetClockVisibility(bool isVisible)
        {
            try
            {
                await _scoreboardControlHub.Invoke("ShowClock", new ShowClockRequest
                {
                    IsVisible = isVisible,
                });
            }
            catch (Exception)
            {
                // The hub could not be reached; the local value stays as set.
            }
        }
    }
}
