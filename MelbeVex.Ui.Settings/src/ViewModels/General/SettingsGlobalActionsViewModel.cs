/*
 * Supplies the Save and Cancel buttons shown in the global actions area of the general settings
 * screen. While navigated to, it listens for the EnableEditMode event and stores the flag, which
 * both commands use as their can-execute condition. Executing either command publishes the
 * matching ActionType on the GlobalActionsSettings event, to be handled by whichever settings view
 * model has subscribed. Navigating away removes the subscription, and the stored flag keeps the
 * last value received.
 */
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Events;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Prism.Regions;

namespace MelbeVex.Ui.Settings.ViewModels.General
{
    public class SettingsGlobalActionsViewModel : BindableBase, INavigationAware
    {
        #region Properties

        /// <summary>
        /// Assigned from outside rather than through the constructor, so it must be set before
        /// OnNavigatedTo runs; the constructor itself never touches it.
        /// </summary>
        public IEventAggregator EventAggregator { get; set; }

        #endregion

        #region Fields

        private bool _isEditMode;

        #endregion

        #region Commands

        public DelegateCommand Save { get; }

        public DelegateCommand Cancel { get; }

        #endregion

        public SettingsGlobalActionsViewModel()
        {
            // Both lambdas read _isEditMode when they are evaluated, so the commands are enabled
            // only while the last EnableEditMode value received was true.
            Save = new AutoCanExecuteCommand(HandleSave, () => _isEditMode);
            Cancel = new AutoCanExecuteCommand(HandleCancel, () => _isEditMode);
        }

        #region INavigationAware


        /// <summary>
        /// Called to determine if this instance can handle the navigation request.
        /// </summary>
        /// <param name="navigationContext"></param>
        /// <returns></returns>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        /// <summary>
        /// Called when the implementer is being navigated away from.
        /// </summary>
        /// <param name="navigationContext"></param>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            EventAggregator.GetEvent<EnableEditMode>().Unsubscribe(HandleEditMode);
        }

        /// <summary>
        /// Called when the implementer has been navigated to.
        /// </summary>
        /// <param name="navigationContext"></param>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
             this.EventAggregator.GetEvent<EnableEditMode>().Subscribe(HandleEditMode);
        }

        #endregion

        #region Private Methods

        private void HandleEditMode(bool isEditMode)
        {
            _isEditMode = isEditMode;
        }

        private void HandleSave()
        {
            EventAggregator.GetEvent<GlobalActionsSettings>().Publish(ActionType.Save);
        }

        private void HandleCancel()
        {
            EventAggregator.GetEvent<GlobalActionsSettings>().Publish(ActionType.Cancel);
        }

        #endregion
    }
}
