/*
 * Handles drag and drop between the team list grid and the team entry grid. OnDragOver allows a
 * drop only when the dragged rows come from a grid bound to a different collection, and OnDrop
 * then picks the direction from the source grid's Name. Dropping teams maps each one to a team
 * entry and moves it across. Dropping entries hands each one to the bound EntryTeamViewModel,
 * which fetches the team again and adds it to its team list.
 */
using MelbeVex.Ui.Competition.Events;
using MelbeVex.Ui.Infrastructure.Common;
using Prism.Events;
using ServiceContracts.Settings;
using ServiceContracts.SignalR;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.Xpf.Grid;
using ServiceContracts;
using ServiceContracts.Events;
using ServiceContracts.Events.Entries;

namespace MelbeVex.Ui.Competition.ViewModels.Entry
{
    public class EntryDragDropManager : GridDragDropManager
    {
        public const string CoupleEntriesGrid = "CoupleEntries";
        public const string CoupleGrid = "Couples";
        public const string PeopleEntriesGrid = "PeopleEntries";
        public const string PeopleGrid = "People";
        public const string TeamEntriesGrid = "TeamEntries";
        public const string TeamsGrid = "Teams";
        /// <summary>
        /// A source that is not a GridControl gives a null collection, which counts as different,
        /// so the drop is allowed unless this grid's ItemsSource is also null.
        /// </summary>
        public override void OnDragOver(DragDropManagerBase sourceManager, UIElement source, Point pt)
        {
            var sourceGrid = (source as GridControl)?.ItemsSource;
            AllowDrop = !Equals(sourceGrid, ItemsSource);
            base.OnDragOver(sourceManager, source, pt);
        }

        protected override async void OnDrop(DragDropManagerBase sourceManager, UIElement source, Point pt)
        {
            if (!AllowDrop) return;
            var sourceGrid = source as GridControl;
            if (string.IsNullOrEmpty(sourceGrid?.Name)) return;
            // The cases use nameof, so they compare against the constant identifiers and not their
            // values: the source grid's Name must be exactly "TeamsGrid" or "TeamEntriesGrid", and
            // any other name is ignored.
            switch (sourceGrid.Name)
            {
                case nameof(TeamsGrid):
                    AssignTeamEntry(sourceManager, sourceGrid);
                    break;
                case nameof(TeamEntriesGrid):
                    await UnassignTeamEntry(sourceManager, sourceGrid);
                    break;
            }
        }

        /// <summary>
        /// Rows that are not TeamDto are skipped. The team is removed from the source only when
        /// that source is an ObservableCollection of TeamDto.
        /// </summary>
        private void AssignTeamEntry(DragDropManagerBase sourceManager, DataControlBase sourceGrid)
        {
            var teams = sourceGrid.ItemsSource as ObservableCollection<ServiceContracts.Athletes.Teams.TeamDto>;
            foreach (var dragSource in sourceManager.DraggingRows)
            {
                var team = dragSource as ServiceContracts.Athletes.Teams.TeamDto;
                if (team == null) continue;
                ItemsSource.Add(AutoMapper.Mapper.Map<TeamEntryDto>(team));
                teams?.Remove(team);
            }
        }

        private async Task UnassignTeamEntry(DragDropManagerBase sourceManager, DataControlBase sourceGrid)
        {
            var entries = sourceGrid.ItemsSource as ObservableCollection<TeamEntryDto>;
            foreach (var dragSource in sourceManager.DraggingRows)
            {
                var selectedEntry = dragSource as TeamEntryDto;
                if (selectedEntry == null) continue;
                // If the grid's DataContext is not an EntryTeamViewModel, the row is skipped and
                // stays in the entry grid. Otherwise the entries are moved one at a time, each
                // awaited before the next.
                if (!(AssociatedControl.DataContext is EntryTeamViewModel viewModel)) continue;
                await viewModel.MoveUnassignedEntryToTeams(selectedEntry.Entry);
                entries?.Remove(selectedEntry);
            }
        }
    }
}
