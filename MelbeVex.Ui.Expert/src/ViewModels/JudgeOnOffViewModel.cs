/*
 * Lets an operator switch all judges on or off for the selected category and segment. The
 * selection arrives through TreeViewSelectionChangedEvent. The command sends a global message over
 * the run-segment SignalR hub and shows the result in Message, which navigation and selection
 * changes clear.
 */
using System.Windows.Input;
using DevExpress.Mvvm;
using MelbeVex.Ui.Expert.Properties;
using MelbeVex.Ui.Infrastructure.Events;
using Prism.Events;
using Prism.Regions;
using ServiceContracts;
using ServiceContracts.Events.Categories;
using ServiceContracts.Events.Segments;
using ServiceContracts.ExpertLegacy;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.Expert.ViewModels
{
    public class JudgeOnOffViewModel : ViewModelBase, INavigationAware
    {
        private readonly IHubProxy _runSegmentHub;
        private bool _judgesLocked;

        private CategoryDto _selectedCategory;

        private SegmentDto _selectedSegment;

        public JudgeOnOffViewModel(IEventAggregator eventAggregator, IServiceFactory factory)
        {
            _runSegmentHub = factory.GetRunSegmentHub();

            eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(OnTreeViewSelectionChanged);

            // The parameter is ignored when deciding if the command can run, so it stays disabled
            // until a selection with a segment arrives.
            JudgeExpertCommand = new DelegateCommand<JudgeExpertMessageType?>(OnJudgeExpertMessage,
                _ => _selectedSegment != null);
        }

        public ICommand JudgeExpertCommand { get; }

        public string Message
        {
            get => _message;
            set
            {
                _message = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Shows "N/A" until the first navigation or selection clears it to empty.
        /// </summary>
        private string _message = "N/A";

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            _judgesLocked = false;
            Message = string.Empty;
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            _judgesLocked = false;
            Message = string.Empty;
        }

        private async void OnJudgeExpertMessage(JudgeExpertMessageType? type)
        {
            // A null type or no segment means there is nothing to address, so nothing is sent.
            if (!type.HasValue || _selectedSegment == null)
                return;
            var m = new JudgeExpertGlobalMessageRequest
            {
                Type = type.Value,
                CategoryType = _selectedCategory.Type,
                SegmentType = _selectedSegment.SegmentType
            };

            //this is called by warmup tab, the currently selected segment can be something else. Therefore we must pass
            //catageory and segment explicitly
            await _runSegmentHub.Invoke<Response>("SendJudgeExpertGlobalMessage", m);
            // Set only after the hub call returns. For example, AllJudgesOff gives locked=true and
            // the AllJudgesOff text, and any other type shows AllJudgesOn. If Invoke throws,
            // Message is left unchanged.
            _judgesLocked = type == JudgeExpertMessageType.AllJudgesOff;
            Message = _judgesLocked ? Resources.AllJudgesOff : Resources.AllJudgesOn;
        }

        /// <summary>
        /// A new selection invalidates the last on/off result, so state and message are reset.
        /// </summary>
        private void OnTreeViewSelectionChanged(SelectedCompetitionTreeItemChangedArgs obj)
        {
            _selectedSegment = obj.SelectedSegment;
            _selectedCategory = obj.SelectedCategory;
            _judgesLocked = false;
            Message = string.Empty;
        }
    }
}
