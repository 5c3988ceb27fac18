/*
 * Provides the five global action buttons of the nations screen and turns each click into a
 * GlobalActionsSettings event carrying the matching ActionType. Enabling depends on edit mode:
 * Save and Cancel work only while the last EnableEditMode value was true, while Import, New and
 * Delete work only while it was false. The nations view model publishes that value from its
 * collection's dirty state, so creating, importing or deleting requires that no edits are pending.
 * The flag is received only between OnNavigatedTo and OnNavigatedFrom, and EventAggregator must be
 * set before the first navigation.
 */
using System;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Events;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Prism.Regions;

namespace MelbeVex.Ui.Settings.ViewModels.Nation
{
    public class NationsGlobalActionsViewModel : BindableBase, INavigationAware
    {
        public DelegateCommand CommandCancel { get; }

        public DelegateCommand CommandDelete { get; }

        public DelegateCommand CommandImport { get; }

        public DelegateCommand CommandNew { get; }

        public DelegateCommand CommandSave { get; }

        public IEventAggregator EventAggregator { get; set; }

        #region Fields

        private bool _isEditMode;

        #endregion

        public NationsGlobalActionsViewModel()
        {
            // Example: after one nation's long name is edited, true is published and only Save and
            // Cancel stay enabled; Import, New and Delete return only once a false value is
            // published again.
            CommandImport = new AutoCanExecuteCommand(HandleImportXml, () => !_isEditMode);
            CommandSave = new AutoCanExecuteCommand(HandleSave, () => _isEditMode);
            CommandCancel = new AutoCanExecuteCommand(HandleCancel, () => _isEditMode);
            CommandNew = new AutoCanExecuteCommand(HandleNew, () => !_isEditMode);
            CommandDelete = new AutoCanExecuteCommand(HandleDelete, () => !_isEditMode);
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

        #region Handle Actions


        private void HandleCancel()
        {
            EventAggregator.GetEvent<GlobalActionsSettings>().Publish(ActionType.Cancel);
        }

        private void HandleDelete()
        {
            EventAggregator.GetEvent<GlobalActionsSettings>().Publish(ActionType.Delete);
        }

        private void HandleEditMode(bool isEditMode)
        {
            _isEditMode = isEditMode;
        }

        private void HandleImportXml()
        {
            // The file dialog and the import itself belong to whichever view model subscribes to
            // this event; this class only announces the request.
            EventAggregator.GetEvent<GlobalActionsSettings>().Publish(ActionType.ImportXml);
        }

        private void HandleNew()
        {
            EventAggregator.GetEvent<GlobalActionsSettings>().Publish(ActionType.New);
        }

        private void HandleSave()
        {
            EventAggregator.GetEvent<GlobalActionsSettings>().Publish(ActionType.Save);
        }


        #endregion
    }
}
