/*
 * Turns the competition-tree selection into hub requests that create data-feed messages at
 * segment, category or competition level, and marks a segment official. The three selection fields
 * are set only by the tree-selection event handler. Each command's can-execute check and each
 * request builder reads those fields, so a command is enabled once its level is selected. Each
 * action method is async void and awaits one hub call keyed by an id from the stored selection.
 * After a segment is set official, the same selection is published again as a tree-update event.
 */
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.ViewModels;
using Prism.Commands;
using Prism.Events;
using ServiceContracts.Events;
using ServiceContracts.Events.Categories;
using ServiceContracts.Events.Segments;
using ServiceContracts.Odf;
using ServiceContracts.Odf.Models;
using ServiceContracts.Settings;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.Odf.ViewModels
{
    /// <summary>
    /// Sends results, rankings, medal and archive messages for the tree selection and marks
    /// segments official.
    /// </summary>
    public class OdfRunSegmentViewModel : ExtendedBaseViewModel
    {
        #region Private Fields

        /// <summary>
        /// Kept only to publish the tree-update event after a segment is set official.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;
        private readonly IHubProxy _odfHub;
        /// <summary>
        /// The three selection fields are overwritten together on every tree selection event, so
        /// they always describe the latest selection and never mix levels from different events.
        /// </summary>
        private CategoryDto _selectedCategory;
        private CompetitionDto _selectedCompetition;
        private SegmentDto _selectedSegment;

        #endregion

        #region Commands

        public DelegateCommand CommandCumulativeResult { get; set; }
        public DelegateCommand CommandMedalListDiscipline { get; set; }
        public DelegateCommand CommandMedalLists { get; set; }
        public DelegateCommand CommandMedalStanding { get; set; }
        public DelegateCommand CommandRanking { get; set; }
        public DelegateCommand CommandResult { get; set; }
        public DelegateCommand CommandSetOfficial { get; set; }
        public DelegateCommand CommandSkatingArchive { get; set; }

        #endregion

        #region Constructor

        public OdfRunSegmentViewModel(IEventAggregator eventAggregator, IServiceFactory factory)
        {
            _eventAggregator = eventAggregator;
            // This subscription is the only source of selection state; until the first event all
            // three fields are null, so every command starts disabled.
            eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(HandleTreeViewSelectionChangedEvent);
            _odfHub = factory.GetOdfHub();

            CreateCommands();
        }

        #endregion

        #region Private Methods

        private void CreateCommands()
        {
            CommandSetOfficial = new AutoCanExecuteCommand(OnSetOfficial, () => _selectedSegment != null);
            // Each command is enabled by the selection level its request needs: segment, category
            // or competition.
            CommandRanking = new AutoCanExecuteCommand(() => OnSendCategoryOdfMessage(OdfTableCategory.FinalRanking), () => _selectedCategory != null );
            CommandMedalLists = new AutoCanExecuteCommand(() => OnSendCategoryOdfMessage(OdfTableCategory.Medallists), () => _selectedCategory != null);
            // The per-discipline medal list needs only a competition, so it can run while no
            // category or segment is selected.
            CommandMedalListDiscipline = new AutoCanExecuteCommand(OnSendMedalListDiscipline, () => _selectedCompetition != null);

            CommandResult = new AutoCanExecuteCommand(() => OnSendSegmentMessage(OdfTableSegment.Result), () => _selectedSegment != null);
            CommandCumulativeResult = new AutoCanExecuteCommand(() => OnSendSegmentMessage(OdfTableSegment.Cumulative_Result), () => _selectedSegment != null);

            CommandMedalStanding = new AutoCanExecuteCommand(() => OnSendCategoryOdfMessage(OdfTableCategory.Medals), () => _selectedCategory != null);
            // Archive export creates the result and the cumulative result message; both calls
            // start without waiting for each other.
            CommandSkatingArchive = new AutoCanExecuteCommand(() =>
            {
                // Archive export goes to "CreateSkatingArchiveOdf" and leaves the skip-check,
                // automatic-export and post-segment flags unset, unlike the segment send below.
                OnExportSegmentMessage(OdfTableSegment.Result);
                OnExportSegmentMessage(OdfTableSegment.Cumulative_Result);
            }, () => _selectedSegment != null);
        }

        private void HandleTreeViewSelectionChangedEvent(SelectedCompetitionTreeItemChangedArgs args)
        {
            _selectedSegment = args.SelectedSegment;
            _selectedCompetition = args.SelectedCompetition;
            _selectedCategory = args.SelectedCategory;
        }

        /// <summary>
        /// The segment id is read when the command runs, so a selection change between the two
        /// archive calls could send them for different segments.
        /// </summary>
        private async void OnExportSegmentMessage(OdfTableSegment odfTable)
        {
            var request = new CreateSegmentOdfRequest
            {
                SegmentIdentifier = new Identifier{Id = _selectedSegment.Id},
                MessageType = odfTable,
            };

            await _odfHub.Invoke("CreateSkatingArchiveOdf", request);
        }

        private async void OnSendCategoryOdfMessage(OdfTableCategory category)
        {
            // Only FinalRanking is flagged as post-segment; Medallists and Medals go out with
            // IsPostSegment false.
            var request = new CreateCategoryOdfRequest
                { CategoryIdentifier = new Identifier { Id = _selectedCategory.Id }, MessageType = category, IsPostSegment = category == OdfTableCategory.FinalRanking };
            await _odfHub.Invoke("CreateCategoryOdf", request);
        }

        private async void OnSendMedalListDiscipline()
        {
            var request = new CreateCompetitionOdfRequest
                { CompetitionIdentifier = new Identifier { Id = _selectedCompetition.Id }, MessageType = OdfTableCompetition.MedallistDiscipline };
            await _odfHub.Invoke("CreateCompetitionOdf", request);
        }

        private async void OnSendSegmentMessage(OdfTableSegment odfTable)
        {
            var request = new CreateSegmentOdfRequest
            {
                SegmentIdentifier = new Identifier{Id = _selectedSegment.Id}, MessageType = odfTable, SkipSendCheck = true, AutomaticExport = true, IsPostSegment = true
            };
            await _odfHub.Invoke("CreateSegmentOdf", request);
        }
        
        private async void OnSetOfficial()
        {
            // The segment type travels with the id, taken from the same stored segment object.
            var request = new SetOfficialRequest{ SegmentIdentifier = new Identifier { Id = _selectedSegment.Id }, SegmentType = _selectedSegment.SegmentType };
            // The tree update below runs only after this call completes; if the hub call throws,
            // the method stops here and no update is published.
            await _odfHub.Invoke("SetSegmentOfficial", request);

            // Republishes the current selection with the segment type so the tree reloads and
            // shows the segment's new official state while keeping it selected.
            _eventAggregator.GetEvent<TreeViewNeedsUpdateEvent>().Publish(new SelectedCompetitionTreeItemChangedArgs
            {
                SelectedCompetition = _selectedCompetition,
                SelectedCategory = _selectedCategory,
                SelectedSegment = _selectedSegment,
                SelectedType = TreeViewSelectionTypes.Segment
            });
        }

        #endregion

    }
}
