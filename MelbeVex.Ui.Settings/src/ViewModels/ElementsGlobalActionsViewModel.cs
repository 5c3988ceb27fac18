/*
 * Toolbar view model for the elements settings page. Each command only publishes
 * GlobalActionsSettings with its ActionType, and the subscribers do the actual work. Two flags fed
 * by events decide which commands are enabled. Edit mode enables Save and Cancel and disables
 * ImportXml, New and Delete. Delete also needs a selection in the elements grid. Subscriptions are
 * made in OnNavigatedTo and removed in OnNavigatedFrom, so EventAggregator must be assigned before
 * the first navigation.
 */
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Events;

using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Prism.Regions;

namespace MelbeVex.Ui.Settings.ViewModels
{
    public class ElementsGlobalActionsViewModel : BindableBase, INavigationAware
    {
        private bool _hasElementsSelectionForDelete;

        private bool _isEditMode;

        public ElementsGlobalActionsViewModel()
        {
            ImportXml = new AutoCanExecuteCommand(HandleImportXml, () => !_isEditMode);
            Save = new AutoCanExecuteCommand(HandleSave, () => _isEditMode);
            Cancel = new AutoCanExecuteCommand(HandleCancel, () => _isEditMode);
            New = new AutoCanExecuteCommand(HandleNew, () => !_isEditMode);
            Delete = new AutoCanExecuteCommand(HandleDelete, () => !_isEditMode && _hasElementsSelectionForDelete);
            // Calculate is enabled in both modes.
            Calculate = new AutoCanExecuteCommand(HandleCalculate, () => true);
        }

        public DelegateCommand Calculate { get; }

        public DelegateCommand Cancel { get; }

        public DelegateCommand Delete { get; }

        /// <summary>
        /// Assigned from outside rather than in the constructor. It is null until then, and the
        /// navigation callbacks and every command handler dereference it.
        /// </summary>
        public IEventAggregator EventAggregator { get; set; }

        public DelegateCommand ImportXml { get; }

        public DelegateCommand New { get; }

        public DelegateCommand Save { get; }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // The same instance handles every navigation request to this view.
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            EventAggregator.GetEvent<EnableEditMode>().Unsubscribe(HandleEditMode);
            EventAggregator.GetEvent<ElementsGridSelectionAvailabilityEvent>().Unsubscribe(HandleElementsGridSelectionAvailability);
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            EventAggregator.GetEvent<EnableEditMode>().Subscribe(HandleEditMode);
            EventAggregator.GetEvent<ElementsGridSelectionAvailabilityEvent>().Subscribe(HandleElementsGridSelectionAvailability);

            // Selection events sent while this view was away were not received, so the flag starts
            // cleared. Delete stays disabled until the grid reports a selection.
            _hasElementsSelectionForDelete = false;
            Delete.RaiseCanExecuteChanged();
        }

        private void HandleCalculate()
        {
            EventAggregator.GetEvent<GlobalActionsSettings>().Publish(ActionType.Calculate);
        }

        private void HandleCancel()
        {
            EventAggregator.GetEvent<GlobalActionsSettings>().Publish(ActionType.Cancel);
        }

        private void HandleDelete()
        {
            EventAggregator.GetEvent<GlobalActionsSettings>().Publish(ActionType.Delete);
        }

        private void HandleEditMode(bool mode)
        {
            _isEditMode = mode;
            // Delete's can-execute is re-queried explicitly here, because its condition depends on
            // this flag as well as on the grid selection.
            Delete.RaiseCanExecuteChanged();
        }

        private void HandleElementsGridSelectionAvailability(bool hasSelection)
        {
            _hasElementsSelectionForDelete = hasSelection;
            Delete.RaiseCanExecuteChanged();
        }

        private void HandleImportXml()
        {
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
    }
}
