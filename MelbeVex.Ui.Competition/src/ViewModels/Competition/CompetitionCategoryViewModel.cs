/*
 * Shows one competition category in the properties region and carries out the global toolbar
 * actions for it. OnNavigatedTo takes the competition and the category wrapper from the navigation
 * parameters, then loads entry counts and category rules from the competition hub. It marks the
 * instance active only after that loading is done. HandleGlobalActions then sends Save, Cancel,
 * Delete, AddCategory and AddSegment to the matching private methods. Those methods call the hubs
 * and then either navigate the properties region or publish tree events, which the main
 * competition view model turns into further navigation.
 */
using DevExpress.Mvvm;
using Prism.Events;
using Prism.Regions;
using ServiceContracts;
using ServiceContracts.Events;
using ServiceContracts.Events.Categories;
using ServiceContracts.Events.Entries;
using ServiceContracts.Events.Segments;
using ServiceContracts.Permissions;
using ServiceContracts.SignalR;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using MelbeVex.Ui.Infrastructure;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.ViewModels;
using MelbeVex.Ui.Competition.Events;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using System.Collections.Generic;
using static MelbeVex.Ui.Infrastructure.BasicComponents.EnumerationExtension;
using MelbeVex.Ui.Competition.Properties;

namespace MelbeVex.Ui.Competition.ViewModels.Competition
{
    /// <summary>
    /// Edit mode is switched through the base class's HandleEnableEditMode and
    /// HandleDisableEditMode. A category counts as unsaved while Detail.Item.Id is 0.
    /// </summary>
    public class CompetitionCategoryViewModel : EditModeViewModelBase, INavigationAware
    {
        private readonly IHubProxy _competitionHub;
        private readonly IHubProxy _competitionOnlyHub;
        private readonly IServiceFactory _serviceFactory;
        private CompetitionDto _competitionDto;
        private CategoryWrapper _detail;
        private string _infoSettingsHeader;
        /// <summary>
        /// Set false in OnNavigatedFrom and true at the very end of OnNavigatedTo. Until then
        /// HandleGlobalActions ignores every action.
        /// </summary>
        private bool _isActive;
        private bool _isCustom;
        private int _numberOfEntries;
        private int _numberOfNations;
        private int _numberOfParticipants;
        private IRegionNavigationService _regionNavigationService;

        /// <summary>
        /// Leaves the hubs, the factory and EventAggregator unset and makes no global-action
        /// subscription, so an instance built this way never reacts to toolbar actions.
        /// </summary>
        internal CompetitionCategoryViewModel()
        {
        }

        public CompetitionCategoryViewModel(IServiceFactory factory, IEventAggregator eventAggregator)
        {
            _serviceFactory = factory;
            _competitionHub = factory.GetCompetitionHub();
            _competitionOnlyHub = factory.GetCompetitionOnlyHub();

            // Every instance subscribes to global actions; _isActive keeps inactive instances from
            // acting. The handler is async void, so exceptions from HandleGlobalActions escape to
            // the dispatcher.
            eventAggregator.GetEvent<GlobalActionCompetitionEvent>().Subscribe(async @event =>
            {
                await HandleGlobalActions(@event);
            });

            EventAggregator = eventAggregator;

            CommandLoaded = new DelegateCommand(OnLoaded);
        }

        /// <summary>
        /// Recomputed on every read, so the offered types follow the current US federation
        /// permission.
        /// </summary>
        public IEnumerable<EnumerationMember> CategoryTypes => CategoryTypeHelper.GetCategoryTypeOptions(IsUsFederationEnabled);

        public ICommand CommandLoaded { get; }

        public ICompetitionHelper CompetitionHelper { get; set; }

        public CategoryWrapper Detail
        {
            get { return _detail; }
            set
            {
                _detail = value;
                RaisePropertyChanged(nameof(Detail));
            }
        }

        public string InfoSettingsHeader
        {
            get => _infoSettingsHeader;
            set
            {
                _infoSettingsHeader = value;
                RaisePropertyChanged(nameof(InfoSettingsHeader));
            }
        }

        public bool IsCustom
        {
            get => _isCustom;
            set
            {
                _isCustom = value;
                RaisePropertyChanged(nameof(IsCustom));
            }
        }

        /// <summary>
        /// False when PermissionProvider or its Permissions is null, when the UsFederation key is
        /// absent, or when its value is false.
        /// </summary>
        private bool IsUsFederationEnabled
        {
            get
            {
                return PermissionProvider?.Permissions != null &&
                       PermissionProvider.Permissions.TryGetValue(PermissionForFeatureDto.UsFederation,
                           out var usFederationEnabled) && usFederationEnabled;
            }
        }

        public int NumberOfEntries
        {
            get => _numberOfEntries;
            set
            {
                _numberOfEntries = value;
                RaisePropertyChanged(nameof(NumberOfEntries));
            }
        }

        public int NumberOfNations
        {
            get => _numberOfNations;
            set
            {
                _numberOfNations = value;
                RaisePropertyChanged(nameof(NumberOfNations));
            }
        }

        public int NumberOfParticipants
        {
            get => _numberOfParticipants;
            set
            {
                _numberOfParticipants = value;
                RaisePropertyChanged(nameof(NumberOfParticipants));
            }
        }

        public IRegionManager RegionManager { get; set; }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            _isActive = false;
        }

        /// <summary>
        /// The steps are ordered: the rules request reads Detail.Item.Id, so Detail must be set
        /// from the parameters first. The CategoryIsCreated parameter is checked only for presence,
        /// not for its value.
        /// </summary>
        public async void OnNavigatedTo(NavigationContext navigationContext)
        {
            _competitionDto = navigationContext.Parameters[NavigationParameterNames.CompetitionName] as CompetitionDto;
            _regionNavigationService = navigationContext.NavigationService;

            await ObtainCategoryFromParameters(navigationContext);
            await ObtainCategoryRules();

            if (navigationContext.Parameters[NavigationParameterNames.CategoryIsCreated] != null)
                HandleEnableEditMode();
            else
                HandleDisableEditMode();

            // Null-safe comparison: a missing competition gives false, so IsCustom is true only
            // for a known competition that is not international.
            IsCustom = _competitionDto?.IsInternationalCompetition == false;
            InfoSettingsHeader = _isCustom ? Resources.InfoCustomSettings : Resources.InfoSettings;

            _isActive = true;
        }

        /// <summary>
        /// Builds a sibling of the current category under the same parent event, with a level
        /// chosen by CompetitionHelper. It then opens it in a fresh CompetitionCategoryView. That
        /// navigation passes no CategoryIsCreated, so edit mode for the new item comes from
        /// OnLoaded seeing an Id of 0.
        /// </summary>
        private async Task AddCategory()
        {
            var category = new CategoryWrapper(_serviceFactory, _competitionDto, new CategoryDto())
            {
                Item =
                {
                    ParentEventId = Detail.Item.ParentEventId,
                    ParentEventType = Detail.Item.ParentEventType,
                    Level = await CompetitionHelper.SetCategoryLevel(Detail.Item.ParentEventId)
                }
            };
            // The default name is the description of whatever Type the new wrapper starts with.
            category.Name = EnumHelper.Description(category.Type);

            RegionManager.RequestNavigate(CompetitionRegionNames.CompetitionPropertiesRegion, "CompetitionCategoryView", new NavigationParameters
            {
                {NavigationParameterNames.CompetitionName, _competitionDto},
                {NavigationParameterNames.CategoryName, category}
            });
        }

        /// <summary>
        /// Opens the segment view for a new Pending segment under this category and passes the raw
        /// CategoryDto, not the wrapper. Edit mode is enabled straight after the navigation
        /// request.
        /// </summary>
        private void AddSegment()
        {
            var segment = new SegmentDetailDto
            {
                ParentCategoryId = Detail.Item.Id,
                SegmentStatus = ScheduleStatusDto.Pending
            };

            RegionManager.RequestNavigate(CompetitionRegionNames.CompetitionPropertiesRegion, "CompetitionSegmentView", new NavigationParameters
            {
                {NavigationParameterNames.SegmentName, segment},
                {NavigationParameterNames.CategoryName, Detail.Item},
                {NavigationParameterNames.CompetitionName, _competitionDto}
            });

            HandleEnableEditMode();
        }

        /// <summary>
        /// An unsaved category (Id 0) has nothing to reload, so Cancel just steps back in the
        /// region journal when it can. A saved one is reselected through the tree, which discards
        /// unsaved edits by rebuilding the view from the selected item.
        /// </summary>
        private void Cancel()
        {
            if (Detail.Item.Id == 0)
            {
                if (_regionNavigationService.Journal.CanGoBack)
                    _regionNavigationService.Journal.GoBack();
            }
            else
                EventAggregator.GetEvent<TreeViewNeedsUpdateEvent>().Publish(new SelectedCompetitionTreeItemChangedArgs
                {
                    SelectedType = TreeViewSelectionTypes.Category,
                    SelectedCategory = Detail.Item
                });

            HandleDisableEditMode();
        }

        /// <summary>
        /// Runs as the confirmation callback from PromptForDelete. The tree is first told to select
        /// the parent competition by Id alone. The full competition details are then fetched, so
        /// the TreeViewSelectionChangedEvent handler can open CompetitionView with a complete
        /// object.
        /// </summary>
        private async void DeleteCategory()
        {
            await _competitionHub.Invoke<Response>("DeleteCategory", new DeleteCategoryRequest
            {
                Id = Detail.Item.Id
            });

            EventAggregator.GetEvent<TreeViewNeedsUpdateEvent>().Publish(new SelectedCompetitionTreeItemChangedArgs
            {
                SelectedType = TreeViewSelectionTypes.Competition,
                SelectedCompetition = new CompetitionDto
                {
                    Id = Detail.Item.ParentEventId
                }
            });

            var response = await _competitionOnlyHub.Invoke<GetCompetitionDetailsResponse>("GetCompetitionDetailsById", new GetCompetitionDetailsRequest
            {
                Competition = new ServiceContracts.Settings.Identifier
                {
                    Id = Detail.Item.ParentEventId
                }
            });

            EventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Publish(new SelectedCompetitionTreeItemChangedArgs { SelectedCompetition = response.Competition, SelectedType = TreeViewSelectionTypes.Competition });

        }

        /// <summary>
        /// Switch values other than the five listed fall through and do nothing.
        /// </summary>
        private async Task HandleGlobalActions(GlobalActionCompetitionEventSwitch globalActionCompetitionEventSwitch)
        {
            if (!_isActive)
                return;

            switch (globalActionCompetitionEventSwitch)
            {
                case GlobalActionCompetitionEventSwitch.Save:
                    await SaveCategory();
                    break;

                case GlobalActionCompetitionEventSwitch.Cancel:
                    Cancel();
                    break;

                case GlobalActionCompetitionEventSwitch.Delete:
                    PromptForDelete();
                    break;

                case GlobalActionCompetitionEventSwitch.AddCategory:
                    await AddCategory();
                    break;

                case GlobalActionCompetitionEventSwitch.AddSegment:
                    AddSegment();
                    break;
            }
        }

        /// <summary>
        /// The parameter is cast with as, so a value of another type leaves Detail null before
        /// SetCategoryInfo reads Detail.Type.
        /// </summary>
        private async Task ObtainCategoryFromParameters(NavigationContext navigationContext)
        {
            var category = navigationContext.Parameters[NavigationParameterNames.CategoryName] as CategoryWrapper;

            Detail = category;

            await SetCategoryInfo();
        }

        private async Task ObtainCategoryRules()
        {
            var request = new GetCategoryRulesRequest
            {
                CategoryId = Detail.Item.Id
            };

            var getCategoryRulesResponse = await _competitionHub.Invoke<GetCategoryRulesResponse>("GetCategoryRules", request);

            Detail.CalculateFallDeduction = getCategoryRulesResponse.CalculateFallDeduction;
            Detail.DisableFallInDeduction = getCategoryRulesResponse.DisableFallInDeduction;
            Detail.ShowBonusOption = getCategoryRulesResponse.ShowBonusOption;
            Detail.LevelMapIndex = getCategoryRulesResponse.LevelMapIndex;
            // A null LevelMapIndex makes the lifted comparison false. So the index is shown only
            // when it has at least one element and the US federation permission is on.
            Detail.ShowLevelMapIndex = getCategoryRulesResponse.LevelMapIndex?.Length > 0 && IsUsFederationEnabled;
        }

        /// <summary>
        /// Runs when the view loads and can override the mode set in OnNavigatedTo. An unsaved
        /// category (Id 0) always opens in edit mode. A null Detail or Item makes the comparison
        /// false, which gives read-only mode.
        /// </summary>
        private void OnLoaded()
        {
            if (Detail?.Item?.Id == 0)
                HandleEnableEditMode();
            else
                HandleDisableEditMode();
        }

        private void PromptForDelete()
        {
            MessageBox.AskUserConfirmation(
                MelbeVex.Ui.Infrastructure.Properties.Properties.Delete,
                MelbeVex.Ui.Infrastructure.Properties.Properties.DeletePromptCategory,
                DeleteCategory);
        }

        /// <summary>
        /// Detail is replaced by a new wrapper around the category the server returns. Later
        /// actions therefore work on the server's copy rather than the edited one. The tree is then
        /// told to reselect it.
        /// </summary>
        private async Task SaveCategory()
        {
            var request = new SaveCategoryRequest
            {
                Setting = Detail.Item
            };

            var response = await _competitionHub.Invoke<SaveCategoryResponse>("SaveCategory", request);

            Detail = new CategoryWrapper(_serviceFactory, _competitionDto, response.Detail);

            EventAggregator.GetEvent<TreeViewNeedsUpdateEvent>().Publish(new SelectedCompetitionTreeItemChangedArgs
            {
                SelectedType = TreeViewSelectionTypes.Category,
                SelectedCategory = Detail.Item
            });

            HandleDisableEditMode();
        }

        /// <summary>
        /// Issues one of three hub requests, chosen by category type. Category types not listed
        /// issue no request and leave the three counts at their previous values. Example: entries
        /// with NocCode A, A, B, where two have Active status, give 3 entries, 2 participants and 2
        /// nations.
        /// </summary>
        private async Task SetCategoryInfo()
        {
            switch (Detail.Type)
            {
                case CategoryTypeDto.Men:
                case CategoryTypeDto.Ladies:
                case CategoryTypeDto.SoloIceDance:
                case CategoryTypeDto.UsSingles:
                    // The braces only scope the response variable; singleEntries stays visible
                    // after the block.
                    ICollection<PersonEntryDto> singleEntries;
                    {
                        var getEntriesSingleResult = await _competitionHub.Invoke<GetEntriesSingleResponse>("GetEntriesSingle", new GetEntriesRequest
                        {
                            CategoryId = Detail.Item.Id
                        });
                        
                        singleEntries = getEntriesSingleResult.Entries;
                    }

                    NumberOfEntries = singleEntries.Count;
                    NumberOfParticipants = singleEntries.Count(e => e.Status == EntryStatusDto.Active);
                    // Distinct compares the codes as given, so a null NocCode counts as one nation
                    // of its own.
                    NumberOfNations = singleEntries.Select(e => e.NocCode).Distinct().Count();
                    break;

                case CategoryTypeDto.Pairs:
                case CategoryTypeDto.IceDance:
                case CategoryTypeDto.UsCouples:
                    ICollection<CoupleEntryDto> coupleEntries;
                    {
                        var getEntriesCoupleResult = await _competitionHub.Invoke<GetEntriesCoupleResponse>("GetEntriesCouple", new GetEntriesRequest
                        {
                            CategoryId = Detail.Item.Id
                        });

                        coupleEntries = getEntriesCoupleResult.Entries;
                    }

                    NumberOfEntries = coupleEntries.Count;
                    NumberOfParticipants = coupleEntries.Count(e => e.Status == EntryStatusDto.Active);
                    NumberOfNations = coupleEntries.Select(e => e.NocCode).Distinct().Count();
                    break;

                case CategoryTypeDto.SynchronizedSkating:
                case CategoryTypeDto.UsTeams:
                    ICollection<SynchronizedTeamEntryDto> synchronizedTeamEntries;
                    {
                        var getEntriesSynchronizedTeamResponse = await _competitionHub.Invoke<GetEntriesSynchronizedTeamResponse>("GetEntriesSynchronizedTeam", new GetEntriesRequest
                        {
                            CategoryId = Detail.Item.Id
                        });

                        synchronizedTeamEntries = getEntriesSynchronizedTeamResponse.Entries;
                    }

                    NumberOfEntries = synchronizedTeamEntries.Count;
                    NumberOfParticipants = synchronizedTeamEntries.Count(e => e.Status == EntryStatusDto.Active);
                    NumberOfNations = synchronizedTeamEntries.Select(e => e.NocCode).Distinct().Count();
                    break;
            }
        }
    }
}
