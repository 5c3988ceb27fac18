/*
 * Provides the club settings toolbar commands, and each command publishes its ActionType on the
 * GlobalActionsSettings event for whichever view handles that action. A private edit-mode flag,
 * fed by the EnableEditMode event, splits the commands into two mutually exclusive sets: Save and
 * Cancel can run only while editing, and New, Delete, ImportXml and ExportXml can run only while
 * not editing. The subscription to EnableEditMode is added in OnNavigatedTo and removed in
 * OnNavigatedFrom, so edit-mode changes are tracked only while this view is navigated to.
 */
using System;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Events;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Prism.Regions;

namespace MelbeVex.Ui.Settings.ViewModels.Club
{
    /// <summary>
    /// ViewModel for club related global actions
    /// </summary>
    public class ClubsGlobalActionsViewModel : BindableBase, INavigationAware
    {
        /// <summary>
        /// Last value received from EnableEditMode; it starts false, so at first New, Delete,
        /// ImportXml and ExportXml are enabled and Save and Cancel are not.
        /// </summary>
        private bool _isEditMode;

        /// <summary>
        /// Command for cancel action
        /// </summary>
        public DelegateCommand CommandCancel { get; }
        /// <summary>
        /// Command for delete action
        /// </summary>
        public DelegateCommand CommandDelete { get; }
        /// <summary>
        /// Command for new action
        /// </summary>
        public DelegateCommand CommandNew { get; }
        /// <summary>
        /// Command for save process action
        /// </summary>
        public DelegateCommand CommandSave { get; }
        /// <summary>
        /// Command import xml
        /// </summary>
        public DelegateCommand CommandImportXml { get; }
        /// <summary>
        /// Command export xml
        /// </summary>
        public DelegateCommand CommandExportXml { get; }

        /// <summary>
        /// Assigned from outside after construction; it must be set before OnNavigatedTo or any
        /// command runs, because every handler dereferences it.
        /// </summary>
        public IEventAggregator EventAggregator { set; get; }

        /// <summary>
        /// Each predicate reads _isEditMode at the moment the command is asked whether it can
        /// execute; the first two are the exact negation of the other four.
        /// </summary>
        public ClubsGlobalActionsViewModel()
        {
            CommandSave = new AutoCanExecuteCommand(HandleSave, () => _isEditMode);
            CommandCancel = new AutoCanExecuteCommand(HandleCancel, () => _isEditMode);
            CommandNew = new AutoCanExecuteCommand(HandleNew, () => !_isEditMode);
            CommandDelete = new AutoCanExecuteCommand(HandleDelete, () => !_isEditMode);
            CommandImportXml = new AutoCanExecuteCommand(HandleImportXml, () => !_isEditMode);
            CommandExportXml = new AutoCanExecuteCommand(HandleExportXml, () => !_isEditMode);
        }

        /// <summary>
        /// Returning true lets Prism reuse this instance for later navigation requests instead of
        /// creating a new one.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Removes the same HandleEditMode handler that OnNavigatedTo added, so the two calls
            // must stay paired for edit-mode updates to stop when the view is left.
            EventAggregator.GetEvent<EnableEditMode>().Unsubscribe(HandleEditMode);
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            EventAggregator.GetEvent<EnableEditMode>().Subscribe(HandleEditMode);
        }

        private void HandleCancel()
        {
            EventAggregator.GetEvent<GlobalActionsSettings>().Publish(ActionType.Cancel);
        }

        private void HandleDelete()
        {
            EventAggregator.GetEvent<GlobalActionsSettings>().Publish(ActionType.Delete);
        }

        /// <summary>
        /// Only stores the flag; it raises no property change of its own.
        /// </summary>
        private void HandleEditMode(bool isEditMode)
        {
            _isEditMode = isEditMode;
        }

        private void HandleNew()
        {
            EventAggregator.GetEvent<GlobalActionsSettings>().Publish(ActionType.New);
        }

        private void HandleSave()
        {
            EventAggregator.GetEvent<GlobalActionsSettings>().Publish(ActionType.Save);
        }

        private void HandleImportXml()
        {
            EventAggregator.GetEvent<GlobalActionsSettings>().Publish(ActionType.ImportXml);
        }

        private void HandleExportXml()
        {
            EventAggregator.GetEvent<GlobalActionsSettings>().Publish(ActionType.ExportXml);
        }
    }
}
