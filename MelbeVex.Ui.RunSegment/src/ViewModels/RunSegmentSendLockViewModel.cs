/*
 * Tree selection events fill the category and segment fields, and both commands later read them to
 * build a global judge and expert message sent through the run segment hub. The shared state means
 * a selection should arrive before either command runs.
 */
using System.Windows.Input;
using Prism.Events;
using DevExpress.Mvvm;
using MelbeVex.Ui.Infrastructure.Events;
using ServiceContracts;
using ServiceContracts.Events.Categories;
using ServiceContracts.Events.Segments;
using ServiceContracts.ExpertLegacy;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.RunSegment.ViewModels
{
    /// <summary>
    /// Sends a lock or unlock of the judge programs for the selected category type and segment
    /// type.
    /// </summary>
    public class RunSegmentSendLockViewModel : ViewModelBase
    {
        private readonly IHubProxy _runSegmentHub;
        private CategoryDto _category;
        private SegmentDto _segment;

        public RunSegmentSendLockViewModel(IEventAggregator eventAggregator, IServiceFactory serviceFactory)
        {
            _runSegmentHub = serviceFactory.GetRunSegmentHub();

            // No can-execute condition is given, so both commands stay enabled whether or not a
            // selection exists.
            CommandSendLock = new DelegateCommand(OnSendLock);
            CommandSendUnLock = new DelegateCommand(OnSendUnLock);

            eventAggregator.GetEvent<TreeViewSelectionChangedEvent>()
                .Subscribe(CompetitionTreeSelectionChangedHandler);
        }

        public ICommand CommandSendLock { get; }

        public ICommand CommandSendUnLock { get; }

        /// <summary>
        /// Each selection overwrites both fields, setting them to null when the chosen tree item
        /// carries no segment or category.
        /// </summary>
        private void CompetitionTreeSelectionChangedHandler(SelectedCompetitionTreeItemChangedArgs args)
        {
            _segment = args.SelectedSegment;
            _category = args.SelectedCategory;
        }

        /// <summary>
        /// Category and segment must both be selected; either being null throws here.
        /// </summary>
        private async void OnSendLock()
        {
            // The category and segment types are read when the command runs, so a later tree
            // selection does not alter a message already built.
            var message = new JudgeExpertGlobalMessageRequest
            {
                Type = JudgeExpertMessageType.Lock,
                CategoryType = _category.Type,
                SegmentType = _segment.SegmentType
            };
            // The typed response is awaited but not inspected, so the lock result is not shown to
            // the user.
            await _runSegmentHub.Invoke<Response>("SendJudgeExpertGlobalMessage", message);
        }

        /// <summary>
        /// Mirrors the lock message, differing only in the message type.
        /// </summary>
        private async void OnSendUnLock()
        {
            var message = new JudgeExpertGlobalMessageRequest
            {
                Type = JudgeExpertMessageType.Unlock,
                CategoryType = _category.Type,
                SegmentType = _segment.SegmentType
            };
            await _runSegmentHub.Invoke<Response>("SendJudgeExpertGlobalMessage", message);
        }
    }
}
