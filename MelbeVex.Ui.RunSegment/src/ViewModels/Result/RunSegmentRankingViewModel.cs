/*
 * Maintains the ranking grid for the selected segment. Live PublishRankingChanges messages and
 * imported segment result packages both end in HandleRanking, which rebuilds RankingDetails on the
 * UI dispatcher and refreshes the column layout. A competition tree selection sets two flags, team
 * competition and last segment. These decide which sort and score slot is read and which entries
 * in ColumnInfos are visible. _shortNames holds the four segment headers from the latest ranking
 * and drives segment column visibility.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using AutoMapper;
using MelbeVex.Ui.Infrastructure;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.Interfaces;
using ServiceContracts.Events.Segments;
using ServiceContracts.Publisher;
using ServiceContracts.Lanrotro;
using Prism.Events;
using Prism.Mvvm;

namespace MelbeVex.Ui.RunSegment.ViewModels.Result
{
    public class RunSegmentRankingViewModel: BindableBase
    {
        /// <summary>
        /// Number of segment score columns; _shortNames is sized to it and UpdateColumnInfos reads
        /// indexes 0 to 3.
        /// </summary>
        private const Int32 MaxSegmentColumn = 4;

        public IDictionary<RankingColumnType, ColumnInfo> ColumnInfos { get; }
        public ObservableCollection<RankingWrapper> RankingDetails { get; }
        public IDictionary<SegmentPointsType, String> SkatingComponentShortNames { get; set; }

        private Boolean _isLastSegment;
        private Boolean _isTeamCompetitionSelected;

        /// <summary>
        /// Starts as four nulls, so until the first ranking arrives every segment score column is
        /// hidden and has a null header.
        /// </summary>
        private String[] _shortNames = new String[MaxSegmentColumn];

        public RunSegmentRankingViewModel()
        {}

        public RunSegmentRankingViewModel(IEventAggregator eventAggregator, ILiveHandler liveHandler)
        {
            ColumnInfos = new Dictionary<RankingColumnType, ColumnInfo>();
            CreateColumnInfos();

            RankingDetails = new ObservableCollection<RankingWrapper>();

            // The subscriptions come last so that ColumnInfos and RankingDetails exist before any
            // handler can run; UpdateColumnInfos indexes the dictionary and would throw on a
            // missing key.
            liveHandler.On<Ranking>("PublishRankingChanges", HandleRanking);
            eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(CompetitionTreeSelectionChangedHandler);
            eventAggregator.GetEvent<ImportedSegmentResultsEvent>().Subscribe(HandleImportedResults);
        }

        private void AddRanking(RankingWrapper wrapper, Boolean isCurrent)
        {
            // Marshals the change onto the UI dispatcher, where a bound ObservableCollection must
            // be modified; Invoke waits until the row is in. With no Application.Current the row
            // is dropped.
            Application.Current?.Dispatcher?.Invoke(() =>
            {
                wrapper.IsCurrent = isCurrent;
                RankingDetails.Add(wrapper);
            });
        }

        private void ClearResults()
        {
            // Takes the same dispatcher route as AddRanking, so the clear and the adds that follow
            // run in order on the UI thread.
            Application.Current?.Dispatcher?.Invoke(() => RankingDetails.Clear());
        }

        private void CompetitionTreeSelectionChangedHandler(SelectedCompetitionTreeItemChangedArgs
            selectedCompetitionTreeItemChangedArgs)
        {
            // The property pattern is false for a null competition, so having no selection counts
            // as an individual competition.
            _isTeamCompetitionSelected = selectedCompetitionTreeItemChangedArgs.SelectedCompetition is
            {
                IsTeamCompetition: true
            };
            // A null segment counts as not last, which keeps the qualification column eligible.
            _isLastSegment = selectedCompetitionTreeItemChangedArgs.SelectedSegment?.IsLastSegment ?? false;

            // Re-applies the layout with the existing short names so the columns change at once,
            // before the next ranking arrives.
            UpdateColumnInfos(_isTeamCompetitionSelected);
        }

        private void CreateColumnInfos()
        {
            // For the score columns, the last argument equals the DisplayIndex that
            // UpdateColumnInfos gives them when they are shown (3 to 7).
            ColumnInfos.Add(RankingColumnType.TotalScore, new ColumnInfo(RankingColumnType.TotalScore, true, 3));
            ColumnInfos.Add(RankingColumnType.ScoreSegment1, new ColumnInfo(RankingColumnType.ScoreSegment1, true, 4));
            ColumnInfos.Add(RankingColumnType.ScoreSegment2, new ColumnInfo(RankingColumnType.ScoreSegment2, true, 5));
            ColumnInfos.Add(RankingColumnType.ScoreSegment3, new ColumnInfo(RankingColumnType.ScoreSegment3, true, 6));
            ColumnInfos.Add(RankingColumnType.ScoreSegment4, new ColumnInfo(RankingColumnType.ScoreSegment4, true, 7));
            ColumnInfos.Add(RankingColumnType.QualificationMark, new ColumnInfo(RankingColumnType.QualificationMark, true, 17));
            ColumnInfos.Add(RankingColumnType.TeamPoints, new ColumnInfo(RankingColumnType.TeamPoints, true, 18));
        }

        private void HandleRanking(Ranking ranking)
        {
            // Stored before UpdateColumnInfos so headers and visibility follow this ranking's
            // segments. ShortNames must hold at least four entries because indexes 0 to 3 are
            // read.
            _shortNames = ranking.ShortNames;

            UpdateColumnInfos(_isTeamCompetitionSelected);

            var rankings = ranking.Details;

            // The property has no notifying setter, so the change is raised by name for bindings.
            SkatingComponentShortNames = ranking.SkatingComponentShortNames;
            RaisePropertyChanged("SkatingComponentShortNames");
            // The whole list is rebuilt on each message: cleared, then refilled in sort order.
            ClearResults();

            // Individual competitions read slot 0 of SortNumbers, Ranks and Scores; team
            // competitions read slot 1.
            if (!_isTeamCompetitionSelected)
            {
                foreach (var detail in rankings.OrderBy(x => x.SortNumbers[0]))
                {
                    var wrapper = Mapper.Map<RankingWrapper>(detail);
                    // A rank of 0 shows the Status text instead. For example, Ranks[0] = 3 shows
                    // "3", while Ranks[0] = 0 shows Status.
                    wrapper.DisplayRank = detail.Ranks[0] == 0 ? detail.Status : detail.Ranks[0].ToString();
                    // Invariant culture keeps a decimal point regardless of locale, so a score of
                    // 187.42 renders as "187.42".
                    wrapper.TotalScore = detail.Scores[0].ToString(System.Globalization.CultureInfo.InvariantCulture);
                    wrapper.IsCurrent = ranking.CurrentCompetitorId.Equals(detail.CompetitorId);
                    wrapper.SegmentQualificationMarkDisplay = EnumHelper.Description(detail.SegmentQualificationMarks[0]);

                    AddRanking(wrapper, detail.CompetitorId.Equals(ranking.CurrentCompetitorId));
                }
            }
            else
            {
                foreach (var detail in rankings.OrderBy(x => x.SortNumbers[1]))
                {
                    var wrapper = Mapper.Map<RankingWrapper>(detail);
                    wrapper.DisplayRank = detail.Ranks[1] == 0 ? detail.Status : detail.Ranks[1].ToString();
                    wrapper.TotalScore = detail.Scores[1].ToString(System.Globalization.CultureInfo.InvariantCulture);
                    wrapper.IsCurrent = ranking.CurrentCompetitorId.Equals(detail.CompetitorId);
                    wrapper.SegmentQualificationMarkDisplay = EnumHelper.Description(detail.SegmentQualificationMarks[0]);

                    AddRanking(wrapper, detail.CompetitorId.Equals(ranking.CurrentCompetitorId));
                }
            }
        }

        private void HandleImportedResults(LanrotroSegmentResultPackageDto package)
        {
            // A null package or a null athlete list leaves the current ranking untouched.
            if (package?.Athletes == null)
                return;

            var details = new List<RankingDetail>();
            // Athletes are ordered by rank; HandleRanking re-sorts by SortNumbers, which here also
            // equal the rank.
            foreach (var athlete in package.Athletes.OrderBy(a => a.Rank))
            {
                // Both slots of Ranks, Scores and SortNumbers get the same value, so the package
                // displays the same way whichever branch HandleRanking takes. A rank of 0 falls
                // back to Status.
                var detail = new RankingDetail
                {
                    CompetitorId = athlete.CompetitorId,
                    Name = athlete.Name ?? string.Empty,
                    Noc = athlete.Noc ?? string.Empty,
                    Status = athlete.Status ?? string.Empty,
                    TotalDeduction = athlete.TotalDeduction,
                    Ranks = new[] { athlete.Rank, athlete.Rank },
                    Scores = new[] { athlete.SegmentScore, athlete.SegmentScore },
                    SortNumbers = new[] { athlete.Rank, athlete.Rank },
                    SegmentPoints = new IDictionary<SegmentPointsType, decimal>[]
                    {
                        new Dictionary<SegmentPointsType, decimal>
                        {
                            { SegmentPointsType.TechnicalElementScore, athlete.TechnicalElementsScore },
                            { SegmentPointsType.ProgramComponentScore, athlete.ProgramComponentScore }
                        }
                    },
                    SegmentStatus = new[] { CompetitorStatus.Active },
                    SegmentQualificationMarks = new[] { QualificationMark.None },
                    SegmentTeamPoints = new[] { string.Empty }
                };
                details.Add(detail);
            }

            var segmentName = package.SegmentName ?? string.Empty;
            // Only the first short name is non-empty, so for individual competitions
            // UpdateColumnInfos shows just ScoreSegment1, headed by the segment name. A
            // CurrentCompetitorId of 0 marks no row as current unless a competitor's id is 0.
            var ranking = new Ranking
            {
                CurrentCompetitorId = 0,
                Details = details,
                ShortNames = new[] { segmentName, string.Empty, string.Empty, string.Empty },
                SkatingComponentShortNames = new Dictionary<SegmentPointsType, string>
                {
                    { SegmentPointsType.TechnicalElementScore, "TES" },
                    { SegmentPointsType.ProgramComponentScore, "PCS" },
                    { SegmentPointsType.Record1, string.Empty },
                    { SegmentPointsType.Record2, string.Empty },
                    { SegmentPointsType.Record3, string.Empty },
                    { SegmentPointsType.Record4, string.Empty },
                    { SegmentPointsType.Record5, string.Empty }
                }
            };
            // Routed through HandleRanking so imported data gets the same clearing, sorting and
            // column update as live data.
            HandleRanking(ranking);
        }

        private void UpdateColumnInfos(Boolean isTeamCompetition)
        {
            // Team competitions hide the total and every segment score column by giving them
            // DisplayIndex -1 and IsVisible false.
            ColumnInfos[RankingColumnType.TotalScore].DisplayIndex = isTeamCompetition ? -1 : 3;
            ColumnInfos[RankingColumnType.TotalScore].IsVisible = !isTeamCompetition;

            // A segment column is shown only for individual competitions with a non-empty short
            // name. For example, short names {"S1","S2","",""} show segments 1 and 2 at indexes 4
            // and 5 and hide segments 3 and 4.
            ColumnInfos[RankingColumnType.ScoreSegment1].DisplayIndex = !isTeamCompetition && !string.IsNullOrEmpty(_shortNames[0]) ? 4 : -1;
            ColumnInfos[RankingColumnType.ScoreSegment1].IsVisible = !isTeamCompetition && !string.IsNullOrEmpty(_shortNames[0]);
            ColumnInfos[RankingColumnType.ScoreSegment1].Header = _shortNames[0];

            ColumnInfos[RankingColumnType.ScoreSegment2].DisplayIndex = !isTeamCompetition && !string.IsNullOrEmpty(_shortNames[1]) ? 5 : -1;
            ColumnInfos[RankingColumnType.ScoreSegment2].IsVisible = !isTeamCompetition && !string.IsNullOrEmpty(_shortNames[1]);
            ColumnInfos[RankingColumnType.ScoreSegment2].Header = _shortNames[1];

            ColumnInfos[RankingColumnType.ScoreSegment3].DisplayIndex = !isTeamCompetition && !string.IsNullOrEmpty(_shortNames[2]) ? 6 : -1;
            ColumnInfos[RankingColumnType.ScoreSegment3].IsVisible = !isTeamCompetition && !string.IsNullOrEmpty(_shortNames[2]);
            ColumnInfos[RankingColumnType.ScoreSegment3].Header = _shortNames[2];

            ColumnInfos[RankingColumnType.ScoreSegment4].DisplayIndex = !isTeamCompetition && !string.IsNullOrEmpty(_shortNames[3]) ? 7 : -1;
            ColumnInfos[RankingColumnType.ScoreSegment4].IsVisible = !isTeamCompetition && !string.IsNullOrEmpty(_shortNames[3]);
            ColumnInfos[RankingColumnType.ScoreSegment4].Header = _shortNames[3];

            // Qualification marks appear only for individual competitions, and only when the
            // selected segment is not the last.
            ColumnInfos[RankingColumnType.QualificationMark].IsVisible = !isTeamCompetition && !_isLastSegment;

            // Team points are shown only for team competitions, the reverse of every other column
            // here.
            ColumnInfos[RankingColumnType.TeamPoints].IsVisible = isTeamCompetition;
        }
    }
}
