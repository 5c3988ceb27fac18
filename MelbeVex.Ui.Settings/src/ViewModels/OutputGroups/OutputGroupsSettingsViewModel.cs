/*
 * Edits print output groups. It loads them from the print hub, wraps each one through the injected
 * factory, lets the user add and remove groups and outputs and reorder outputs, and sends all
 * group DTOs back on save. On navigation it shows its Save/Cancel view in the global actions
 * region and subscribes to those actions; Cancel reloads from the server and discards edits. Each
 * edit goes through SetEditMode or the dirty handler, which mark the page dirty and publish
 * EnableEditMode so the toolbar buttons enable. Adding, removing and moving outputs keep each
 * group's SortOrder values numbered 1..Count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using DevExpress.Mvvm.Native;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Common;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.ViewModels;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using ServiceContracts.Print;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.Settings.ViewModels.OutputGroups
{
    public partial class OutputGroupsSettingsViewModel : DirtyIndicationViewModel, INavigationAware
    {
        private readonly IHubProxy _printHub;
        private OutputGroupWrapper _selectedOutputGroup;
        private OutputInGroupWrapper _selectedOutputInGroup;
        /// <summary>
        /// Null means no print table entry is picked, and adding an output to a group needs a
        /// value.
        /// </summary>
        private PrintTable? _selectedPrintTableItem;

        #region Constructors

        /// <summary>
        /// Leaves the print hub and OutputGroups unset and creates no commands.
        /// </summary>
        public OutputGroupsSettingsViewModel ()
        {
        }

        public OutputGroupsSettingsViewModel (IServiceFactory factory)
        {
            _printHub = factory.GetPrintHub ();

            OutputGroups = new DirtyObservableCollection<OutputGroupWrapper> ();
            // Dirty changes bubbling up from any group or its outputs put the page into edit mode.
            OutputGroups.DirtyChanged += OnOutputGroupsDirtyChanged;

            CreateCommands ();
        }

        #endregion

        #region Properties

        public ICommand CommandAddGroup { get; private set; }

        public ICommand CommandAddOutputInGroup { get; private set; }

        public ICommand CommandExportGroups { get; private set; }

        public ICommand CommandImportGroups { get; private set; }

        public ICommand CommandMoveDown { get; private set; }

        public ICommand CommandMoveUp { get; private set; }

        public ICommand CommandRemoveGroup { get; private set; }

        public ICommand CommandRemoveOutputInGroup { get; private set; }

        /// <summary>
        /// EventAggregator, OutputGroupWrapperFactory, PrismMessageBox and RegionManager are set
        /// after construction and are needed by navigation, loading and the remove confirmations.
        /// </summary>
        public IEventAggregator EventAggregator { get; set; }

        public DirtyObservableCollection<OutputGroupWrapper> OutputGroups { get; }

        public IOutputGroupWrapperFactory OutputGroupWrapperFactory { get; set; }

        public IPrismMessageBox PrismMessageBox { get; set; }

        public IRegionManager RegionManager { get; set; }

        public OutputGroupWrapper SelectedOutputGroup
        {
            get { return _selectedOutputGroup; }
            set
            {
                _selectedOutputGroup = value;
                RaisePropertyChanged ();
            }
        }

        public OutputInGroupWrapper SelectedOutputInGroup
        {
            get { return _selectedOutputInGroup; }
            set
            {
                _selectedOutputInGroup = value;
                RaisePropertyChanged ();
            }
        }

        public PrintTable? SelectedPrintTableItem
        {
            get { return _selectedPrintTableItem; }
            set
            {
                _selectedPrintTableItem = value;
                RaisePropertyChanged ();
            }
        }

        #endregion

        #region MelbeVex

        public bool IsNavigationTarget (NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom (NavigationContext navigationContext)
        {
            EventAggregator.GetEvent<GlobalActionsSettings> ().Unsubscribe (HandleGlobalActions);
            NavigationHelper.RemoveGlobalActions (RegionManager);
        }

        public void OnNavigatedTo (NavigationContext navigationContext)
        {
            RegionManager.RequestNavigate ("GlobalActionsRegion", "OutputGroupsSettingsGlobalActionsView");
            EventAggregator.GetEvent<GlobalActionsSettings> ().Subscribe (HandleGlobalActions);
            LoadOutputGroups ();
        }

        #endregion

        #region Internals

        private void CreateCommands ()
        {
            CommandAddGroup = new AutoCanExecuteCommand (OnAddGroup);
            CommandRemoveGroup = new AutoCanExecuteCommand (OnRemoveGroup,
                () => SelectedOutputGroup != null);

            CommandAddOutputInGroup = new AutoCanExecuteCommand (OnAddOutputInGroup,
                () => SelectedPrintTableItem.HasValue && SelectedOutputGroup != null);
            CommandRemoveOutputInGroup = new AutoCanExecuteCommand (OnRemoveOutputInGroup,
                () => SelectedOutputInGroup != null);

            CommandExportGroups = new AutoCanExecuteCommand (OnExportGroups,
                () => OutputGroups.Count > 0);
            CommandImportGroups = new AutoCanExecuteCommand (OnImportGroups);

            // With SortOrder numbered 1..Count, only the last output cannot move down; with 3
            // outputs, the one at 3 is disabled.
            CommandMoveDown = new AutoCanExecuteCommand (OnMoveDown,
                () => SelectedOutputGroup != null
                      && SelectedOutputInGroup != null
                      && SelectedOutputGroup.Outputs.Count > 0
                      && SelectedOutputInGroup.SortOrder < SelectedOutputGroup.Outputs.Count);

            // The output at SortOrder 1 cannot move up.
            CommandMoveUp = new AutoCanExecuteCommand (OnMoveUp,
                () => SelectedOutputGroup != null
                      && SelectedOutputInGroup != null
                      && SelectedOutputGroup.Outputs.Count > 0
                      && SelectedOutputInGroup.SortOrder > 1);
        }

        /// <summary>
        /// Action types other than Save and Cancel are ignored.
        /// </summary>
        private void HandleGlobalActions (ActionType actionType)
        {
            switch (actionType)
            {
                case ActionType.Save:
                    Save ();
                    break;
                case ActionType.Cancel:
                    LoadOutputGroups ();
                    break;
            }
        }

        /// <summary>
        /// Clears at once, so the list stays empty while the hub call is pending.
        /// </summary>
        private async void LoadOutputGroups ()
        {
            OutputGroups.Clear ();

            var request = new GetOutputGroupsRequest ();
            var response = await _printHub.Invoke<GetOutputGroupsResponse> ("GetOutputGroups", request);
            response.OutputGroups.ForEach (o => OutputGroups.Add (OutputGroupWrapperFactory.Create (o)));

            // Resets the dirty flag and edit mode after the reload, whatever the adds above may
            // have set.
            SetEditMode (mode: false);
        }

        private void OnAddGroup ()
        {
            // The new DTO gets an empty Outputs list because OutputGroupWrapper reads it in its
            // constructor and copies later adds and removes into it.
            var item = OutputGroupWrapperFactory.Create (new OutputGroupDto
            {
                Outputs = new List<OutputInGroupDto> ()
            });
            OutputGroups.Add (item);
            SelectedOutputGroup = item;
        }

        private void OnAddOutputInGroup ()
        {
            if (SelectedOutputGroup == null || !SelectedPrintTableItem.HasValue)
            {
                return;
            }


            // SortOrder goes one past the current highest, or 1 in an empty group; with outputs at
            // 1, 2 and 3 the new one gets 4.
            var item = new OutputInGroupWrapper (new OutputInGroupDto
            {
                OutputId = SelectedPrintTableItem.Value,
                NumberOfCopies = 1,
                SortOrder = SelectedOutputGroup.Outputs.Count == 0 ? 1 : SelectedOutputGroup.Outputs.Max (o => o.SortOrder) + 1,
                Mode = OutputMode.Print
            });


            // The group wrapper's collection handler also adds the DTO to the group's DTO list.
            SelectedOutputGroup.Outputs.Add (item);

            SelectedOutputInGroup = item;
            // Raised again so bindings and command predicates that read
            // SelectedOutputGroup.Outputs re-evaluate.
            RaisePropertyChanged (nameof (SelectedOutputGroup));
            SetEditMode (mode: true);
        }

        /// <summary>
        /// Swaps places with the next output. With the selected output at 2 and another at 3, they
        /// end at 3 and 2. The live-sorted view then reorders the rows.
        /// </summary>
        private void OnMoveDown ()
        {
            var nextItem =
                SelectedOutputGroup.Outputs.FirstOrDefault (o => o.SortOrder == SelectedOutputInGroup.SortOrder + 1);

            SelectedOutputInGroup.SortOrder++;

            if (nextItem != null)
            {
                nextItem.SortOrder--;
            }
        }

        /// <summary>
        /// Mirror of OnMoveDown: with the selected output at 3 and another at 2, they end at 2 and
        /// 3.
        /// </summary>
        private void OnMoveUp ()
        {
            var prevItem =
                SelectedOutputGroup.Outputs.FirstOrDefault (o => o.SortOrder == SelectedOutputInGroup.SortOrder - 1);

            SelectedOutputInGroup.SortOrder--;

            if (prevItem != null)
            {
                prevItem.SortOrder++;
            }
        }

        private void OnRemoveGroup ()
        {
            // Removes nothing unless the user confirms.
            if (SelectedOutputGroup != null
                && PrismMessageBox.AskUserConfirmation (
                    "Warning",
                    "Do you really want to remove selected output group?"))
            {
                OutputGroups.Remove (SelectedOutputGroup);
                SetEditMode (mode: true);
            }
        }

        private void OnRemoveOutputInGroup ()
        {
            if (SelectedOutputInGroup != null
                && PrismMessageBox.AskUserConfirmation (
                    "Warning",
                    "Do you really want to remove selected output?"))
            {
                // Closes the gap left by the removed output: removing 2 from 1, 2, 3, 4 leaves 1,
                // 3, 4, which becomes 1, 2, 3.
                var removedOrder = SelectedOutputInGroup.SortOrder;
                // Removing the wrapper also removes its DTO from the group's DTO list through the
                // wrapper's handler.
                SelectedOutputGroup.Outputs.Remove (SelectedOutputInGroup);
                foreach (var output in SelectedOutputGroup.Outputs.Where (o => o.SortOrder > removedOrder))
                {
                    output.SortOrder--;
                }
                SetEditMode (mode: true);
            }
        }

        /// <summary>
        /// Sends the wrapped DTOs, which the wrappers have edited in place, and leaves edit mode
        /// only after the hub call completes.
        /// </summary>
        private async void Save ()
        {
            await _printHub.Invoke ("SaveOutputGroups",
                new SaveOutputGroupsRequest
                {
                    OutputGroups = OutputGroups.Select (w => w.Item).ToList ()
                });

            SetEditMode (mode: false);
        }

        /// <summary>
        /// Keeps the local dirty flag and the toolbar's edit mode in step.
        /// </summary>
        private void SetEditMode (bool mode)
        {
            SetDirty (mode);
            EventAggregator.GetEvent<EnableEditMode> ().Publish (mode);
        }

        private void OnOutputGroupsDirtyChanged (object sender, EventArgs args)
        {
            SetDirty (true);
            // The null-conditional skips publishing if a dirty change fires before EventAggregator
            // has been assigned.
            EventAggregator?.GetEvent<EnableEditMode> ().Publish (true);
        }

        #endregion
    }
}
