/*
 * The view model behind the segment editing screen. On navigation it loads a segment's details
 * through the segment hub, or builds a blank default when none come back, and fills the rink
 * dropdown from the competition in that reply or from a second call to the competition hub. It
 * then navigates the flexible region with a parameter wrapper built from the loaded detail. Add,
 * save, cancel and delete actions arrive through the event aggregator and are handled only while
 * _isActive is set, which OnNavigatedTo does last and OnNavigatedFrom undoes. Saving pulls
 * parameters back from FlexibleSegmentDataViewModel, stores the server's reply in Detail and
 * publishes tree, edit-mode and qualified-count events.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using MelbeVex.Ui.Competition.Events;
using MelbeVex.Ui.Infrastructure;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.ViewModels;
using Prism.Events;
using Prism.Regions;
using ServiceContracts;
using ServiceContracts.Events;
using ServiceContracts.Events.Ceremony;
using ServiceContracts.Events.Categories;
using ServiceContracts.Events.Segments;
using ServiceContracts.Events.Segments.Parameter;
using ServiceContracts.Settings;
using ServiceContracts.SignalR;
using ServiceContracts.Validator;
using CompetitionResources = MelbeVex.Ui.Competition.Properties.Resources;

namespace MelbeVex.Ui.Competition.ViewModels.Competition.Segments
{
    public class CompetitionSegmentViewModel : EditModeViewModelBase, INavigationAware
    {
        /// <summary>
        /// Used only in OnNavigatedTo, and only when the segment reply carries no competition, to
        /// fetch competition details for the rink list.
        /// </summary>
        private readonly IHubProxy _competitionOnlyHub;

        /// <summary>
        /// Serves the three segment calls: loading details, saving and deleting.
        /// </summary>
        private readonly IHubProxy _segmentHub;
        private CategoryTypeDto _categoryType;
        /// <summary>
        /// Judge count reported by the server at load time; SaveSegment refuses to save when
        /// Detail.NumberOfJudges is set below it.
        /// </summary>
        private int _currentNumberOfJudges;
        private SegmentDetailDto _detail;
        private IFlexibleSegmentDataViewModel _flexibleSegmentDataViewModel;
        /// <summary>
        /// False until OnNavigatedTo has finished, including its awaited hub calls, and again after
        /// OnNavigatedFrom. Global actions and parameter-change events are ignored while it is
        /// false.
        /// </summary>
        private bool _isActive;
        /// <summary>
        /// Snapshot of NumberQualified taken at load; SaveSegment compares against it to decide
        /// whether to publish NumberOfQualifiedChangedEvent.
        /// </summary>
        private int _numberOfQualified;
        /// <summary>
        /// Captured in OnNavigatedTo; Cancel uses its journal to leave a segment that was never
        /// saved.
        /// </summary>
        private IRegionNavigationService _regionNavigationService;
        private bool _showDanceList;
        private bool _showIceRinkDropdown;
        private bool _showQualificationNumber;
        private bool _showSession;

        public CategoryTypeDto CategoryType
        {
            get => _categoryType;
            set
            {
                _categoryType = value;
                RaisePropertyChanged(nameof(CategoryType));
            }
        }

        /// <summary>
        /// The setter also raises SegmentRinkSelectionId, because that property is read from
        /// Detail.RinkId and must refresh whenever Detail is replaced.
        /// </summary>
        public virtual SegmentDetailDto Detail
        {
            get => _detail;
            set
            {
                _detail = value;
                RaisePropertyChanged(nameof(Detail));
                RaisePropertyChanged(nameof(SegmentRinkSelectionId));
            }
        }

        public IFlexibleSegmentDataViewModel FlexibleSegmentDataViewModel
        {
            get => _flexibleSegmentDataViewModel;
            set
            {
                _flexibleSegmentDataViewModel = value;
                RaisePropertyChanged(nameof(FlexibleSegmentDataViewModel));
            }
        }

        /// <summary>
        /// This property and the two below are set from outside and used without null checks during
        /// navigation, so they must be assigned before the view is navigated to.
        /// </summary>
        public IParameterWrapperFactory ParameterWrapperFactory { get; set; }

        public IPrismMessageBox PrismMessageBox { get; set; }

        public IRegionManager RegionManager { get; set; }

        /// <summary>Available ice rinks for segments.</summary>
        public ObservableCollection<RinkOption> SegmentIceRinks { get; }

        /// <summary>
        /// Maps a null RinkId to 0, the Id of the "not assigned" entry that RebuildSegmentIceRinks
        /// puts first. Writing 0 stores null.
        /// </summary>
        public int SegmentRinkSelectionId
        {
            get => Detail?.RinkId ?? 0;
            set
            {
                // Selections made before any detail is loaded are dropped.
                if (Detail == null)
                {
                    return;
                }

                var newVal = value != 0 ? value : (int?)null;
                // An unchanged value returns early, so re-raising this property from Detail or
                // RebuildSegmentIceRinks does not switch on edit mode.
                if (Detail.RinkId == newVal)
                {
                    return;
                }

                Detail.RinkId = newVal;
                RaisePropertyChanged(nameof(SegmentRinkSelectionId));
                EnableEditMode?.Execute();
            }
        }

        public virtual bool ShowDanceList
        {
            get => _showDanceList;
            set
            {
                _showDanceList = value;
                RaisePropertyChanged(nameof(ShowDanceList));
            }
        }

        public virtual bool ShowIceRinkDropdown
        {
            get => _showIceRinkDropdown;
            set
            {
                _showIceRinkDropdown = value;
                RaisePropertyChanged(nameof(ShowIceRinkDropdown));
            }
        }

        public virtual bool ShowQualificationNumber
        {
            get => _showQualificationNumber;
            set
            {
                _showQualificationNumber = value;
                RaisePropertyChanged(nameof(ShowQualificationNumber));
            }
        }

        public virtual bool ShowSession
        {
            get => _showSession;
            set
            {
                _showSession = value;
                RaisePropertyChanged(nameof(ShowSession));
            }
        }

        /// <summary>
        /// Both hubs are fetched once and kept. All three subscriptions last as long as this
        /// instance, which is reused across navigations because IsNavigationTarget returns true.
        /// </summary>
        public CompetitionSegmentViewModel(
            IServiceFactory factory,
            IEventAggregator eventAggregator)
        {
            _segmentHub = factory.GetSegmentHub();
            _competitionOnlyHub = factory.GetCompetitionOnlyHub();
            SegmentIceRinks = new ObservableCollection<RinkOption>();

            EventAggregator = eventAggregator;

            EventAggregator.GetEvent<GlobalActionCompetitionEvent>()
                .Subscribe(HandleGlobalActions);
            EventAggregator.GetEvent<SegmentParameterChangedEvent>()
                .Subscribe(OnSegmentParameterChanged);
            EventAggregator.GetEvent<SegmentDetailsChangedEvent>()
                .Subscribe(OnSegmentDetailsChanged);
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        /// <summary>
        /// Removes the flexible global actions view that OnNavigatedTo requested for
        /// non-international competitions, so it does not remain in the shared actions region.
        /// </summary>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            _isActive = false;
            var region = RegionManager.Regions[CompetitionRegionNames.CompetitionGlobalActionsItems];
            var x = region.Views.FirstOrDefault(v => v is Views.Competition.Segments.FlexibleSegmentGlobalActionsView);
            if (x != null)
            {
                region.Remove(x);
            }
        }

        /// <summary>
        /// Async void, so exceptions from the hub calls are not returned to the navigation caller.
        /// The order of steps matters: Detail must be set before the visibility flags and the
        /// flexible region navigation read it.
        /// </summary>
        public async void OnNavigatedTo(NavigationContext navigationContext)
        {

            // The competition parameter may be absent; the code below checks for null before using
            // it.
            var competition = navigationContext.Parameters[NavigationParameterNames.CompetitionName] as CompetitionDto;

            if (navigationContext.Parameters[NavigationParameterNames.SegmentName] is SegmentDto segment)
            {
                var request = new SegmentRequest
                {
                    Segment = new Identifier {Id = segment.Id}
                };
                var response = await _segmentHub.Invoke<GetSegmentDetailsResponse>("GetSegmentDetailsById", request);
                // When the server has no detail, a scheduled default is built. It uses the last
                // ValidationYear enum value, the current time and empty parameter lists, so later
                // code can add to the lists without null checks.
                Detail = response.SegmentDetail ?? new SegmentDetailDto
                {
                    ParentCategoryId = segment.ParentCategoryId,
                    SegmentStatus = ScheduleStatusDto.Scheduled,
                    ValidationYear = System.Enum.GetValues(typeof(ValidationYear))
                        .Cast<ValidationYear>()
                        .Last(),
                    StartTime = System.DateTime.Now,
                    SegmentParameter = new SegmentParameterDto
                    {
                        Validations = new List<string>(),
                        ComponentFactors = new List<ComponentFactorDto>(),
                        CustomValidations = new List<ValidationDto>(),
                        DeductionFactors = new List<DeductionFactorDto>()
                    }
                };

                _numberOfQualified = Detail.NumberQualified;
                _currentNumberOfJudges = response.CurrentNumberOfJudges;
                ShowDanceList = segment.IsPatternDance;

                CompetitionDto rinkSource = null;
                // Rink source priority: the competition in an error-free segment reply first, else
                // a fresh fetch when the passed competition has a positive Id, else null.
                if (!response.HasErrors && response.Competition != null)
                {
                    rinkSource = response.Competition;
                }
                else if (competition != null && competition.Id > 0)
                {
                    var compResponse = await _competitionOnlyHub.Invoke<GetCompetitionDetailsResponse>(
                        "GetCompetitionDetailsById",
                        new GetCompetitionDetailsRequest
                        {
                            Competition = new Identifier { Id = competition.Id }
                        });
                    rinkSource = compResponse?.Competition;
                }

                // A null source clears the list and hides the dropdown.
                RebuildSegmentIceRinks(rinkSource);
            }

            if (competition != null)
            {
                // Hidden for team competitions. Otherwise it is shown unless this is the last
                // segment with nothing qualified. Example: last segment with NumberQualified 0 is
                // hidden, and last segment with 8 is shown.
                ShowQualificationNumber = !competition.IsTeamCompetition && (!Detail.IsLastSegment || Detail.NumberQualified > 0);
                ShowSession = competition.IsMultiSportCompetition;

                if (!competition.IsInternationalCompetition)
                {
                    RegionManager.RequestNavigate(CompetitionRegionNames.CompetitionGlobalActionsItems,
                        nameof(Views.Competition.Segments.FlexibleSegmentGlobalActionsView));
                }
            }

            if (navigationContext.Parameters[NavigationParameterNames.CategoryName] is CategoryDto category)
            {
                CategoryType = category.Type;
            }

            // Decided by SegmentType on every navigation, including those without a segment
            // parameter, and replaces the value set from IsPatternDance.
            ShowDanceList = Detail.SegmentType == SegmentTypeDto.PatternDanceWithKeyPoint || Detail.SegmentType == SegmentTypeDto.PatternDanceWithoutKeyPoint;

            _regionNavigationService = navigationContext.NavigationService;

            // The wrapper passed here wraps Detail.SegmentParameter. SaveSegment later reads the
            // edited parameters back through FlexibleSegmentDataViewModel.ParameterWrapper.Item.
            RegionManager.RequestNavigate(
                CompetitionRegionNames.CompetitionSegmentFlexibleRegion,
                "FlexibleSegmentDataView",
                new NavigationParameters
                {
                    {
                        NavigationParameterNames.SegmentName,
                        ParameterWrapperFactory.Create(competition, Detail.SegmentParameter, Detail)
                    }
                });

            // Edit mode is reset to off, then switched on when Name or ShortName is empty, so a
            // new or incomplete segment opens ready for editing.
            HandleDisableEditMode();
            if (string.IsNullOrEmpty(Detail.Name) || string.IsNullOrEmpty(Detail.ShortName))
            {
                HandleEnableEditMode();
            }
            // Set last so that actions published while the awaits above were pending are ignored.
            _isActive = true;
        }

        private void Cancel()
        {
            // Id 0 means the segment was never saved. In that case the journal goes back, if it
            // can; otherwise the tree is asked to select the saved segment again. Both paths then
            // switch edit mode off.
            if (Detail.Id == 0)
            {
                if (_regionNavigationService.Journal.CanGoBack)
                    _regionNavigationService.Journal.GoBack();
            }
            else
            {
                EventAggregator.GetEvent<TreeViewNeedsUpdateEvent>().Publish(
                    new SelectedCompetitionTreeItemChangedArgs
                    {
                        SelectedType = TreeViewSelectionTypes.Segment,
                        SelectedSegment = Detail
                    });
            }            

            EventAggregator.GetEvent<EnableEditMode>().Publish(false);
        }

        private async void DeleteSegment()
        {
            // The delete reply is not inspected; the tree is then moved to the parent category in
            // any case.
            await _segmentHub.Invoke<Response>("DeleteSegment",
                new DeleteSegmentRequest {Id = Detail.Id});

            EventAggregator.GetEvent<TreeViewNeedsUpdateEvent>()
                .Publish(new SelectedCompetitionTreeItemChangedArgs
                {
                    SelectedType = TreeViewSelectionTypes.Category,
                    SelectedCategory = new CategoryDto {Id = Detail.ParentCategoryId}
                });
        }

        private void HandleGlobalActions(GlobalActionCompetitionEventSwitch args)
        {
            if (!_isActive) return;

            switch (args)
            {
                case GlobalActionCompetitionEventSwitch.AddSegment:
                    // The new detail keeps only the parent category and a scheduled status, and
                    // the properties region is navigated with it as the segment parameter.
                    Detail = new SegmentDetailDto()
                    {
                        ParentCategoryId = Detail.ParentCategoryId,
                        SegmentStatus = ScheduleStatusDto.Scheduled
                    };
                    RegionManager.RequestNavigate(CompetitionRegionNames.CompetitionPropertiesRegion,
                        "CompetitionSegmentView",
                        new NavigationParameters {{NavigationParameterNames.SegmentName, Detail}});
                    break;
                case GlobalActionCompetitionEventSwitch.Save:
                    SaveSegment();
                    break;
                case GlobalActionCompetitionEventSwitch.Cancel:
                    Cancel();
                    break;
                case GlobalActionCompetitionEventSwitch.Delete:
                    PromptForDelete();
                    break;
            }
        }

        /// <summary>
        /// Not gated by _isActive: Detail is replaced whenever this event arrives, and the tree is
        /// asked to select the new detail.
        /// </summary>
        private void OnSegmentDetailsChanged(SegmentDetailDto segmentDetailDto)
        {
            Detail = segmentDetailDto;
            EventAggregator.GetEvent<TreeViewNeedsUpdateEvent>().Publish(
                new SelectedCompetitionTreeItemChangedArgs
                {
                    SelectedType = TreeViewSelectionTypes.Segment,
                    SelectedSegment = Detail
                });
        }

        private void OnSegmentParameterChanged(SegmentParameterDto segmentParameterDto)
        {
            if (!_isActive) return;

            // Only the parameter Id is copied into Detail; the rest of the parameter is taken from
            // the flexible view model at save time.
            Detail.SegmentParameter.Id = segmentParameterDto.Id;
        }

        private void PromptForDelete()
        {
            // An unsaved segment needs no server call, so delete behaves like cancel; otherwise
            // DeleteSegment runs only as the confirmation callback.
            if (Detail.Id == 0)
            {
                Cancel();
                return;
            }

            PrismMessageBox.AskUserConfirmation(
                Infrastructure.Properties.Properties.Delete,
                Infrastructure.Properties.Properties.DeletePromptSegment,
                DeleteSegment);
        }

        /// <summary>Seeds <see cref="SegmentIceRinks"/> from the rink names of the given competition.</summary>
        private void RebuildSegmentIceRinks(CompetitionDto competitionDto)
        {
            // Cleared first so repeated navigations on this reused instance do not accumulate
            // entries.
            SegmentIceRinks.Clear();

            // No competition, or all three rink names blank, hides the dropdown. The selection is
            // still re-raised so the binding reflects the cleared list.
            if (competitionDto == null
                || (string.IsNullOrWhiteSpace(competitionDto.RinkName)
                    && string.IsNullOrWhiteSpace(competitionDto.RinkName2)
                    && string.IsNullOrWhiteSpace(competitionDto.RinkName3)))
            {
                ShowIceRinkDropdown = false;
                RaisePropertyChanged(nameof(SegmentRinkSelectionId));

                return;
            }

            // Id 0 pairs with SegmentRinkSelectionId, which maps a null RinkId to 0.
            SegmentIceRinks.Add(new RinkOption
            {
                Id = 0,
                DisplayText = CompetitionResources.SegmentIceRinkNotAssigned,
                Name = string.Empty
            });

            // Slots 1 to 3 are fallback ids when a rink has no id. Example: RinkId null and
            // RinkName "North" gives an entry with id 1. If a later slot resolves to an id already
            // listed, that slot is skipped.
            TryAddSegmentRink(SegmentIceRinks, competitionDto.RinkId, competitionDto.RinkName, 1);
            TryAddSegmentRink(SegmentIceRinks, competitionDto.RinkId2, competitionDto.RinkName2, 2);
            TryAddSegmentRink(SegmentIceRinks, competitionDto.RinkId3, competitionDto.RinkName3, 3);

            ShowIceRinkDropdown = true;
            // Raised after the list is filled so the bound selection can match an entry.
            RaisePropertyChanged(nameof(SegmentRinkSelectionId));
        }

        private async void SaveSegment()
        {
            // Example: 5 judges recorded at load and NumberOfJudges set to 3 shows an error with 5
            // and 3 formatted into the resource text, and nothing is saved. Escaped \n sequences
            // in that text become real line breaks.
            if (_currentNumberOfJudges > Detail.NumberOfJudges)
            {
                MessageBox.ShowUserNotification(
                    Infrastructure.Properties.Properties.Error,
                    string.Format(CompetitionResources.ErrorTooManyJudgesChosen, _currentNumberOfJudges, Detail.NumberOfJudges).Replace("\\n", System.Environment.NewLine));
                return;
            }

            // True when NumberQualified changed since load; for example, 12 loaded and 10 now
            // triggers the event after saving.
            var showDialog = !(_numberOfQualified == Detail.NumberQualified);

            // The flexible view model's parameter object replaces Detail's, and it takes the
            // segment's name and short name before sending.
            Detail.SegmentParameter = FlexibleSegmentDataViewModel.ParameterWrapper.Item;
            Detail.SegmentParameter.Name = Detail.Name;
            Detail.SegmentParameter.ShortName = Detail.ShortName;
            var request = new SaveSegmentRequest
            {
                Setting = Detail
            };

            // Detail is replaced with the server's saved copy, which raises Detail and
            // SegmentRinkSelectionId again.
            Detail = (await _segmentHub.Invoke<SaveSegmentResponse>("SaveSegment", request)).Detail;

            // Edit state is cleared before the tree is asked to select the saved segment; the
            // qualified-count event follows only when the count changed.
            EventAggregator.GetEvent<EditStatusChangedEvent>().Publish(false);
            EventAggregator.GetEvent<EnableEditMode>().Publish(false);
            EventAggregator.GetEvent<TreeViewNeedsUpdateEvent>().Publish(
                new SelectedCompetitionTreeItemChangedArgs
                {
                    SelectedType = TreeViewSelectionTypes.Segment,
                    SelectedSegment = Detail
                });

            if (showDialog)
                EventAggregator.GetEvent<NumberOfQualifiedChangedEvent>().Publish(Detail.NumberQualified);
        }

        /// <summary>Adds a rink entry if <paramref name="name"/> is non-empty; uses <paramref name="rinkId"/> and falls back to slot index when DB id is absent.</summary>
        private static void TryAddSegmentRink(
            ICollection<RinkOption> list,
            int? rinkId,
            string name,
            int fallbackOrdinal)
        {
            // Blank or whitespace names add nothing.
            if (string.IsNullOrWhiteSpace(name))
            {
                return;
            }

            // A stored id wins; otherwise the slot number is used. Any entry already holding that
            // id, including the "not assigned" entry with 0, blocks the add.
            var id = rinkId ?? fallbackOrdinal;
            if (list.Any(r => r.Id == id))
            {
                return;
            }

            // The trimmed name serves as both stored name and display text.
            var t = name.Trim();
            list.Add(new RinkOption
            {
                Id = id,
                Name = t,
                DisplayText = t
            });
        }
    }
}
