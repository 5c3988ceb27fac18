/*
 * View models for the pre-segment scoreboard buttons. Five classes derive from
 * ScoreBoardAutomaticScreen and differ only in the screen they fix. Three of them also require a
 * selected segment with a positive Id before sending. PreSegmentScoreboardControlViewModel sends
 * whichever screen its command receives for the tree's selected segment, through
 * "PresentAutomaticScreens". SendOfficialViewModel presents a single official through
 * "PresentIndividualOfficials". Both keep the segment from TreeViewSelectionChangedEvent, and both
 * do nothing until one has arrived.
 */
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.Interfaces;
using MelbeVex.Ui.Infrastructure.ViewModels;
using MelbeVex.Ui.Scoreboard.ViewModels.Buttons;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using ScoreBoard = ServiceContracts.ScoreBoard;
using Screen = ServiceContracts.ScoreBoard.Screen;
using ServiceContracts.Events.Officials;
using ServiceContracts.Events.Segments;
using ServiceContracts.Publisher;
using ServiceContracts.Settings;
using ServiceContracts.SignalR;
using ServiceContracts.Television;
using System.Windows.Input;

namespace MelbeVex.Ui.Scoreboard.ViewModels.PreSegment
{
    /// <summary>
    /// The Judges screen has no CanSend override, so it keeps the base class's rule. The same holds
    /// for Schedule and SeasonBests below.
    /// </summary>
    public class SendJudgesViewModel : ScoreBoardAutomaticScreen
    {
        protected override Screen Screen => Screen.Judges;

        public SendJudgesViewModel(IEventAggregator eventAggregator, IServiceFactory serviceFactory)
        :base(eventAggregator, serviceFactory)
        {
        }
    }

    public class SendCompetitionScheduleViewModel : ScoreBoardAutomaticScreen
    {

        protected override Screen Screen => Screen.Schedule;

        public SendCompetitionScheduleViewModel(IEventAggregator eventAggregator, IServiceFactory serviceFactory)
        :base(eventAggregator, serviceFactory)
        {
        }
    }

    public class SendSegmentSeasonsBestViewModel : ScoreBoardAutomaticScreen
    {
        protected override Screen Screen => Screen.SeasonBestsInSegment;

        public SendSegmentSeasonsBestViewModel(IEventAggregator eventAggregator, IServiceFactory serviceFactory)
        :base(eventAggregator, serviceFactory)
        {
        }

        /// <summary>
        /// Uses the same rule as the other segment screens: a null Segment, or an Id of 0 or less,
        /// blocks sending.
        /// </summary>
        public override bool CanSend()
        {
            return Segment?.Id > 0;
        }
    }

    public class SendSegmentTechnicalDelegatesViewModel : ScoreBoardAutomaticScreen
    {
        protected override Screen Screen => Screen.Officials;

        public SendSegmentTechnicalDelegatesViewModel(IEventAggregator eventAggregator, IServiceFactory serviceFactory)
        :base(eventAggregator, serviceFactory)
        {
        }
        public override bool CanSend()
        {
            return Segment?.Id > 0;
        }
    }

    public class SendOverallSeasonsBestViewModel : ScoreBoardAutomaticScreen
    {
        protected override Screen Screen => Screen.SeasonBests;

        public SendOverallSeasonsBestViewModel(IEventAggregator eventAggregator, IServiceFactory serviceFactory)
            : base(eventAggregator, serviceFactory)
        {
        }
    }

    /// <summary>
    /// Sends any automatic screen, passed as the command parameter, for the segment selected in the
    /// tree. It also exposes the selected competition and segment names for display.
    /// </summary>
    public class PreSegmentScoreboardControlViewModel: ExtendedBaseViewModel
    {
        private readonly IHubProxy _scoreBoardControlHub;
        private string _competitionName;
        private SegmentDto _segment;
        private string _segmentName;

        public string CompetitionName
        {
            get => _competitionName;
            set
            {
                _competitionName = value;
                RaisePropertyChanged();
            }
        }

        public string SegmentName
        {
            get => _segmentName;
            set
            {
                _segmentName = value;
                RaisePropertyChanged();
            }
        }

        public ICommand CommandSendToScb { get; }

        public PreSegmentScoreboardControlViewModel(IEventAggregator eventAggregator, IServiceFactory serviceFactory)
        {
            _scoreBoardControlHub = serviceFactory.GetScoreBoardControlHub();

            // Using Screen? lets a binding without a parameter pass null, which OnSend ignores.
            CommandSendToScb = new DelegateCommand<Screen?>(OnSend);
            eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(CompetitionTreeSelectionChangedHandler);
        }

        /// <summary>
        /// Deselecting sets both names to null, and it also stops OnSend through the _segment
        /// check.
        /// </summary>
        private void CompetitionTreeSelectionChangedHandler(SelectedCompetitionTreeItemChangedArgs args)
        {
            _segment = args.SelectedSegment;
            SegmentName = _segment?.Name;
            CompetitionName = args.SelectedCompetition?.Name;
        }

        private async void OnSend(Screen? screen)
        {
            if (!screen.HasValue || _segment == null)
            {
                return;
            }

            // A segment must have been selected before a screen is sent; otherwise nothing is
            // sent.
            var request = new ScoreBoard.PresentAutomaticScreenRequest
            {
                Screen = screen.Value,
                SegmentId = _segment.Id
            };

            // The screen and segment both travel in one request; the hub method name is plural
            // even for a single screen.
            await _scoreBoardControlHub.Invoke("PresentAutomaticScreens", request);
        }
    }

    /// <summary>
    /// Presents one official on the scoreboard for the segment selected in the tree.
    /// </summary>
    public class SendOfficialViewModel : BindableBase
    {
        private readonly IHubProxy _scoreBoardControlHub;
        
        private SegmentDto _selectedSegment;

        public ICommand CommandSend { get; }

        public SendOfficialViewModel(IEventAggregator eventAggregator, IServiceFactory serviceFactory)
        {
            _scoreBoardControlHub = serviceFactory.GetScoreBoardControlHub();
            // The parameter type is Identifier, so segment officials and competition officials can
            // share one command.
            CommandSend = new DelegateCommand<Identifier>(OnSendOfficial);

            eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(CompetitionTreeSelectionChangedHandler);
        }

        private void CompetitionTreeSelectionChangedHandler(SelectedCompetitionTreeItemChangedArgs args)
        {
            _selectedSegment = args.SelectedSegment;
        }

        private async void OnSendOfficial(Identifier official)
        {
            if (official == null || _selectedSegment == null)
            {
                return;
            }

            var request = new ScoreBoard.PresentIndividualOfficialsRequest
            {
                PersonIdentifier = official.Id,
                SegmentId = _selectedSegment.Id
            };

            // Only one function field is filled, chosen by the official's runtime type. An
            // Identifier of any other type is sent with neither field set.
            if (official is SegmentOfficialDto segmentOfficial)
            {
                request.SegmentOfficialFunction = segmentOfficial.OfficialType;
            }
            else if (official is CompetitionOfficialDto competitionOfficial)
            {
                request.CompetitionOfficialFunction = competitionOfficial.Function;
            }
           
            await _scoreBoardControlHub.Invoke("PresentIndividualOfficials", request);
        }
    }
}
