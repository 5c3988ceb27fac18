/*
 * Drives the Save and Cancel buttons of the output groups page. It follows edit mode through the
 * EnableEditMode event while it is the navigation target, and the buttons are enabled only while
 * that mode is true. Pressing a button publishes a GlobalActionsSettings event with Save or
 * Cancel, which the subscribed settings page handles. EventAggregator is set as a property after
 * construction and must be assigned before navigation subscribes or a command runs.
 */
using System;
using System.Windows.Input;
using MelbeVex.Ui.Infrastructure.Events;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Prism.Regions;

namespace MelbeVex.Ui.Settings.ViewModels.OutputGroups
{
    public class OutputGroupsSettingsGlobalActionsViewModel : BindableBase, INavigationAware
    {
        private bool _isEditMode;

        #region Constructors

        public OutputGroupsSettingsGlobalActionsViewModel ()
        {
            // ObservesProperty re-queries CanExecute when IsEditMode raises PropertyChanged, so
            // edit mode must change through the property, not through the field alone.
            CommandSave = new DelegateCommand (HandleSave, () => _isEditMode).ObservesProperty (() => IsEditMode);
            CommandCancel = new DelegateCommand (HandleCancel, () => _isEditMode).ObservesProperty (() => IsEditMode);
        }

        #endregion

        #region Properties

        public ICommand CommandCancel { get; }

        public ICommand CommandSave { get; }

        public IEventAggregator EventAggregator { get; set; }

        public bool IsEditMode
        {
            get { return _isEditMode; }
            set
            {
                _isEditMode = value;
                RaisePropertyChanged (nameof (IsEditMode));
            }
        }

        #endregion

        #region MelbeVex

        public bool IsNavigationTarget (NavigationContext navigationContext)
        {
            return true;
        }

        /// <summary>
        /// Pairs with the subscription in OnNavigatedTo, so edit-mode changes are ignored while
        /// this view is not shown.
        /// </summary>
        public void OnNavigatedFrom (NavigationContext navigationContext)
        {
            EventAggregator.GetEvent<EnableEditMode> ().Unsubscribe (HandleEditMode);
        }

        public void OnNavigatedTo (NavigationContext navigationContext)
        {
            EventAggregator.GetEvent<EnableEditMode> ().Subscribe (HandleEditMode);
        }

        #endregion

        #region Event Handler

        private void HandleCancel ()
        {
            EventAggregator.GetEvent<GlobalActionsSettings> ().Publish (ActionType.Cancel);
        }

        /// <summary>
        /// The published flag is taken as is; true enables both commands and false disables them.
        /// </summary>
        private void HandleEditMode (bool isEditMode)
        {
            IsEditMode = isEditMode;
        }

        private void HandleSave ()
        {
            EventAggregator.GetEvent<GlobalActionsSettings> ().Publish (ActionType.Save);
        }

        #endregion
    }
}
