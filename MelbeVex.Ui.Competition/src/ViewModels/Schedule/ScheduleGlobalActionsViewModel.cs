/*
 * Provides Save, Cancel and ImportSchedule commands that each publish a GlobalActionScheduleEvent
 * value for other listeners to act on. Save and Cancel can run only in edit mode and
 * ImportSchedule only outside it. The mode is a private flag set from EnableEditMode events, which
 * are received only between OnNavigatedTo and OnNavigatedFrom.
 */
using MelbeVex.Ui.Competition.Events;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Events;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;

namespace MelbeVex.Ui.Competition.ViewModels.Schedule
{
    public class ScheduleGlobalActionsViewModel : INavigationAware
    {
        private readonly EnableEditMode _enableEditMode;
        private readonly GlobalActionScheduleEvent _globalActionScheduleEvent;
        private bool _isEditMode;

        public DelegateCommand Cancel { get; }
        public DelegateCommand ImportSchedule { get; }
        public DelegateCommand Save { get; }

        public ScheduleGlobalActionsViewModel(IEventAggregator eventAggregator)
        {
            _globalActionScheduleEvent = eventAggregator.GetEvent<GlobalActionScheduleEvent>();
            _enableEditMode = eventAggregator.GetEvent<EnableEditMode>();

            // The can-execute lambdas read _isEditMode each time they are evaluated, so they
            // reflect the latest EnableEditMode value.
            Save = new AutoCanExecuteCommand(() =>
            _globalActionScheduleEvent.Publish(GlobalActionScheduleEventSwitch.Save), () => _isEditMode);

            Cancel = new AutoCanExecuteCommand(() =>
             _globalActionScheduleEvent.Publish(GlobalActionScheduleEventSwitch.Cancel), () => _isEditMode);

            ImportSchedule = new AutoCanExecuteCommand(() =>
                _globalActionScheduleEvent.Publish(GlobalActionScheduleEventSwitch.ImportSchedule), () => !_isEditMode);
        }

        /// <summary>
        /// Returning true lets Prism reuse this instance for every navigation to the view instead
        /// of creating a new one.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // A method-group delegate for the same method on the same instance compares equal, so
            // this removes the subscription added in OnNavigatedTo.
            _enableEditMode.Unsubscribe(HandleEnableEditMode);
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            _enableEditMode.Subscribe(HandleEnableEditMode);
        }

        private void HandleEnableEditMode(bool isEditMode)
        {
            // The flag starts false, so ImportSchedule is enabled and Save/Cancel disabled until
            // an EnableEditMode event arrives.
            _isEditMode = isEditMode;
        }
    }
}
