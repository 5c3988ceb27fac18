/*
 * Shows each judge's element and component scores for the live segment, and lets the operator send
 * a global judge-expert message through the run-segment hub. A PublishGivenScores push stores the
 * score list, queues SetLiveScoreData on the WPF dispatcher and updates NumberOfJudges. That
 * setter passes the new count to every presentation model. JudgeScores holds two dictionaries
 * keyed by judge index, elements first and components second, built in the constructor. Tree-view
 * selection events track the current category and segment; the message command needs both, and a
 * segment change resets the judge count to zero.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.Interfaces;
using Prism.Events;
using ServiceContracts;
using ServiceContracts.Events.Categories;
using ServiceContracts.Events.Segments;
using ServiceContracts.ExpertLegacy;
using ServiceContracts.Publisher;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.RunSegment.ViewModels.JudgesDetails
{
    public class JudgesScoredViewModel : BindableBase, IJudgeScored
    {
        /// <summary>
        /// The keys created run from 0 to MAX_JUDGES - 1, giving 16 slots per row.
        /// </summary>
        private const int MAX_JUDGES = 16;
        private readonly IHubProxy _runSegmentHub;
        /// <summary>
        /// This is the last pushed list; SetLiveScoreData reads it when the dispatcher runs, not
        /// when the call was queued.
        /// </summary>
        private IList<JudgeScoreData> _givenScore;
        private bool _isElementListConfirmed;
        private int _numberOfJudges;
        private CategoryDto _selectedCategory;
        private SegmentDto _selectedSegment;

        public bool IsElementListConfirmed
        {
            get { return _isElementListConfirmed; }
            set
            {
                _isElementListConfirmed = value;
                RaisePropertyChanged();
            }
        }

        public ICommand JudgeExpertCommand { get; }

        public int NumberOfJudges
        {
            get { return _numberOfJudges; }
            private set
            {
                // Skipping an equal value avoids a redundant notification and a pass over every
                // score model.
                if (_numberOfJudges == value)
                {
                    return;
                }
                _numberOfJudges = value;
                RaisePropertyChanged();
                UpdateJudgeVisibility();
            }
        }

        public bool ShowElementsComponentsRows => true;

        public ObservableCollection<Dictionary<int, JudgeScorePresentationViewModel>> JudgeScores { get; } =
            new ObservableCollection<Dictionary<int, JudgeScorePresentationViewModel>>();

        public JudgesScoredViewModel(IServiceFactory factory, ILiveHandler liveHandler,
            IEventAggregator eventAggregator)
        {
            _runSegmentHub = factory.GetRunSegmentHub();

            // Handlers are bound by hub method name; TechnicalPanelDetailsViewModel also listens
            // to the PublishTechnicalPanelChanges push.
            liveHandler.On<GivenScore>("PublishGivenScores", OnData);
            liveHandler.On<ServiceContracts.Publisher.LiveScores.TechnicalPanelDetails>("PublishTechnicalPanelChanges",
                HandleTechnicalPanel);
            JudgeExpertCommand = new DelegateCommand<JudgeExpertMessageType?>(OnJudgeExpertMessage);

            eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(OnTreeViewSelectionChanged);
            InitJudgesScoresCollection();
        }

        /// <summary>
        /// Returns false if any displayed, indexed entry is valid or not yet marked and has an
        /// approval other than NotDone or Waiting. For example, one entry with IsValid null and any
        /// other approval blocks the scores. Empty dictionaries yield true.
        /// </summary>
        public bool CanShowScores()
        {
            bool canShowScore = true;
            foreach (Dictionary<int, JudgeScorePresentationViewModel> judgeScoreDictionary in JudgeScores)
            {
                if (judgeScoreDictionary.Values
                    .Where(s => !string.IsNullOrEmpty(s.Index) && s.IsDisplayed).Any(value =>
                        (value.IsValid == null || value.IsValid.Value == true) && value.Data?.JudgeApproval !=
                        Approval.NotDone
                        && value.Data?.JudgeApproval != Approval.Waiting))
                {
                    canShowScore = false;
                }
            }
            return canShowScore;
        }

        private void HandleTechnicalPanel(ServiceContracts.Publisher.LiveScores.TechnicalPanelDetails technicalPanelDetails)
        {
            IsElementListConfirmed = technicalPanelDetails.IsConfirmed;
        }

        private void InitJudgesScoresCollection()
        {
            JudgeScores.Clear();
            Dictionary<int, JudgeScorePresentationViewModel> elements =
                new Dictionary<int, JudgeScorePresentationViewModel>();
            Dictionary<int, JudgeScorePresentationViewModel> components =
                new Dictionary<int, JudgeScorePresentationViewModel>();

            JudgeScores.Add(elements);
            JudgeScores.Add(components);

            // The loop creates judges 1 to 15 and judge 0 is added after it, so each dictionary
            // holds keys 0 to 15.
            for (int i = 1; i < MAX_JUDGES; i++)
            {
                elements.Add(i, new JudgeScorePresentationViewModel(null, JudgeDataType.Elements, i));
                components.Add(i, new JudgeScorePresentationViewModel(null, JudgeDataType.Components, i));
            }

            elements.Add(0, new JudgeScorePresentationViewModel(null, JudgeDataType.Elements, 0));
            components.Add(0, new JudgeScorePresentationViewModel(null, JudgeDataType.Components, 0));

            // The judge count is still 0 here at construction.
            UpdateJudgeVisibility();
        }

        private void OnData(GivenScore givenScore)
        {
            _givenScore = givenScore.Data;

            // BeginInvoke queues the update on the UI thread without waiting for it to run.
            Application.Current.Dispatcher.BeginInvoke(new Action(SetLiveScoreData));
            NumberOfJudges = givenScore.NumberOfJudges;
        }

        private async void OnJudgeExpertMessage(JudgeExpertMessageType? type)
        {
            // Returns without sending unless a message type, a category and a segment are all
            // present.
            if (type == null || _selectedCategory == null || _selectedSegment == null)
            {
                return;
            }
            JudgeExpertGlobalMessageRequest request = new JudgeExpertGlobalMessageRequest
            {
                Type = type.Value,
                CategoryType = _selectedCategory.Type,
                SegmentType = _selectedSegment.SegmentType
            };
            // The hub response is awaited but its content is not inspected.
            await _runSegmentHub.Invoke<Response>("SendJudgeExpertGlobalMessage", request);
        }

        private void OnTreeViewSelectionChanged(SelectedCompetitionTreeItemChangedArgs args)
        {
            // The comparison is by Id, so reselecting the same segment keeps the count. Moving to
            // another segment, or to or from no segment, resets it to 0 until the next score push.
            if (_selectedSegment?.Id != args.SelectedSegment?.Id)
            {
                NumberOfJudges = 0;
            }

            _selectedSegment = args.SelectedSegment;
            _selectedCategory = args.SelectedCategory;
        }

        private void SetLiveScoreData()
        {
            foreach (Dictionary<int, JudgeScorePresentationViewModel> judgeScore in JudgeScores)
            {
                foreach (KeyValuePair<int, JudgeScorePresentationViewModel> keyValue in judgeScore)
                {
                    // Every slot is overwritten. A slot whose index no pushed entry carries gets
                    // FirstOrDefault's default.
                    keyValue.Value.SetData(
                        _givenScore.FirstOrDefault(data => data.JudgeIndex == keyValue.Key));
                }
            }
        }

        private void UpdateJudgeVisibility()
        {
            foreach (Dictionary<int, JudgeScorePresentationViewModel> judgeScore in JudgeScores)
            {
                foreach (JudgeScorePresentationViewModel scoreViewModel in judgeScore.Values)
                {
                    // Each model in both rows receives the same judge count.
                    scoreViewModel.SetMaxJudgeIndex(_numberOfJudges);
                }
            }
        }
    }
}
