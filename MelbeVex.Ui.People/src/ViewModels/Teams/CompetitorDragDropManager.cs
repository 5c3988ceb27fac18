/*
 * Handles drops onto the unassigned-competitor grid. Team member rows dragged out of a slot grid
 * are removed from that grid's TeamMemberViewModel and released through its factory. The target
 * grid's view model then rebuilds its competitor list, so the removed members reappear there.
 */
namespace MelbeVex.Ui.People.ViewModels.Teams
{
    #region Using Directives

    using System.Windows;
    using DevExpress.Xpf.Grid;

    #endregion

    public class CompetitorDragDropManager : GridDragDropManager
    {
        #region Public Methods and Operators

        protected override void OnDrop(DragDropManagerBase sourceManager, UIElement source, Point pt)
        {
            var sender = sourceManager as GridDragDropManager;
            var sourceGrid = sourceManager.AssociatedControl as GridControl;
            var teamMemberViewModel = sourceGrid?.DataContext as TeamMemberViewModel;

            if (sender == null)
                return;

            // Rows that are not TeamMemberWrapper are ignored. Base OnDrop is not called, so the
            // grid does no default move.
            foreach (var obj in sourceManager.DraggingRows)
            {
                var competitor = obj as TeamMemberWrapper;
                if (competitor == null)
                    continue;

                teamMemberViewModel?.TeamMember.Remove(competitor);
                teamMemberViewModel?.TeamMemberFactory.Dispose(competitor);
            }

            (AssociatedControl.DataContext as TeamMemberViewModel)?.RefreshCompetitorList();
        }

        #endregion
    }
}
