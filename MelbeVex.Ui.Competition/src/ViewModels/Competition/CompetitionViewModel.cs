/*
 * Backs the competition details screen. On navigation it either loads an existing competition's
 * details, setup parameters and officials from the competition hubs, or builds a new competition
 * with default values. For non-international competitions it then opens the flexible data and
 * global actions views. Save, delete, cancel and add-category arrive through one global action
 * event and are handled only while the screen is active. The date properties keep the start no
 * later than the end. Up to two extra rinks can be shown or cleared when the multi-rink permission
 * is granted, and a load counter drops server responses that arrive after a later navigation.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using MelbeVex.Ui.Competition.Events;
using MelbeVex.Ui.Competition.Views.Competition;
using MelbeVex.Ui.Infrastructure;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using static MelbeVex.Ui.Infrastructure.BasicComponents.EnumerationExtension;
using MelbeVex.Ui.Infrastructure.Common;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.ViewModels;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using ServiceContracts;
using ServiceContracts.Events;
using ServiceContracts.Events.Categories;
using ServiceContracts.Events.Officials;
using ServiceContracts.Events.Parameter;
using ServiceContracts.Permissions;
using ServiceContracts.Settings;
using ServiceContracts.Setup;
using ServiceContracts.SignalR;
using ServiceContracts.Validator;

namespace MelbeVex.Ui.Competition.ViewModels.Competition
{
    public class CompetitionViewModel : EditModeViewModelBase, INavigationAware
    {
        /// <summary>
        /// Setup name given to each new competition built with defaults in OnNavigatedTo.
        /// </summary>
        const string DEFAULT_SETUP_NAME = "None";

        private readonly IHubProxy _eventDataHub;
        private readonly IHubProxy _eventHub;
        private readonly IServiceFactory _serviceFactory;

        private CompetitionDetailsDto _detail;
        private IFlexibleCompetitionDataViewModel _flexibleCompetitionDataViewModel;
        /// <summary>
        /// Set at the end of OnNavigatedTo and cleared in OnNavigatedFrom; HandleGlobalAction
        /// ignores events while it is false, because the event subscription stays live for the
        /// object's whole lifetime.
        /// </summary>
        private bool _isActive;
        /// <summary>
        /// Incremented by both OnNavigatedTo and OnNavigatedFrom; a detail load keeps its own copy
        /// and, after awaiting the server, stops if the field has moved on in the meantime.
        /// </summary>
        private int _loadVersion;
        private IRegionNavigationService _regionNavigationService;
        private bool _showRink2;
        private bool _showRink3;

        public ICommand AddRinkCommand { get; private set; }
        /// <summary>
        /// Example: with multi-rink enabled, rink 2 shown and rink 3 hidden this is true; once both
        /// are shown, or the permission is missing, it is false.
        /// </summary>
        public bool CanAddMoreRinks
        {
            get { return IsMultiRinkEnabled && (!ShowRink2 || !ShowRink3); }
        }

        public DateTime CompetitionEndDate
        {
            get { return Detail?.EndDate ?? new DateTime(); }
            // Setting an end earlier than the current start pulls the start back to it, e.g. start
            // 10 March and end set to 8 March leaves both on 8 March.
            set
            {
                if (Detail == null) return;
                if (Detail.EndDate == value) return;
                Detail.EndDate = value;
                RaisePropertyChanged("CompetitionEndDate");

                AdjustStartDateAfterEndChanged();
            }
        }

        public ICompetitionHelper CompetitionHelper { get; set; }
        public DateTime CompetitionStartDate
        {
            get { return Detail?.StartDate ?? new DateTime(); }
            // Moving the start past the end drags the end along with it; moving the start earlier
            // leaves the end untouched.
            set
            {
                if (Detail == null) return;
                if (Detail.StartDate == value) return;
                Detail.StartDate = value;
                RaisePropertyChanged("CompetitionStartDate");

                AdjustEndDateAfterStartChanged();
            }
        }

        /// <summary>
        /// The list is rebuilt on every read. NSK users get four entries and all other users get
        /// three; CompetitionType.None is never offered.
        /// </summary>
        public IEnumerable<EnumerationMember> CompetitionTypes
        {
            get
            {
                List<EnumerationMember> returnValue = new List<EnumerationMember>();
                var values = Enum.GetValues(typeof(CompetitionType));
                foreach ( CompetitionType value in values )
                {
                    // The sub-national (sectional) championship is offered only to NSK users; any
                    // enum value not listed in either group is never offered.
                    switch ( value )
                    {
                        case CompetitionType.SubNationalChampionship:
                            bool isNskUser = PermissionProvider.UserMode == UserModeDto.NSK;
                            if ( isNskUser ) returnValue.Add(GetEnumWrapper(value));
                            break;
                        case CompetitionType.InternationalCompetition:
                        case CompetitionType.WorldChampionships:
                        case CompetitionType.EuropeanChampionships:
                            returnValue.Add(GetEnumWrapper(value));
                            break;
                    }
                }

                return returnValue;
            }
        }

        public CompetitionDetailsDto Detail
        {
            get { return _detail; }
            // Also raises the properties derived from Detail, so the date pickers and IsCustom
            // rebind. The rink flags are not derived here and are set separately.
            set
            {
                _detail = value;
                RaisePropertyChanged("Detail");
                RaisePropertyChanged("CompetitionStartDate");
                RaisePropertyChanged("CompetitionEndDate");
                RaisePropertyChanged("IsCustom");
            }
        }

        public IFlexibleCompetitionDataViewModel FlexibleCompetitionDataViewModel
        {
            get { return _flexibleCompetitionDataViewModel; }
            set
            {
                _flexibleCompetitionDataViewModel = value;
                RaisePropertyChanged("FlexibleCompetitionDataViewModel");
            }
        }

        /// <summary>
        /// OnNavigatedTo uses the same international test to decide whether to open the flexible
        /// setup views.
        /// </summary>
        public bool IsCustom { get { return Detail != null && !Detail.IsInternationalCompetition; } }

        private bool IsMultiRinkEnabled
        {
            get
            {
                bool returnValue;
                // A missing permission map or a missing MultiIceRink entry counts as disabled; the
                // feature is looked up by name, so this stays false while the contracts lack it.
                return (PermissionProvider?.Permissions != null &&
                        Enum.TryParse("MultiIceRink", out PermissionForFeatureDto multiIceRink) &&
                        PermissionProvider.Permissions.TryGetValue(multiIceRink, out returnValue) &&
                        returnValue);
            }
        }

        public INationProvider NationProvider { get; set; }

        public ObservableCollection<CompetitionOfficialDto> Officials { get; }

        public IRegionManager RegionManager { get; set; }
        public ICommand RemoveRink2Command { get; private set; }
        public ICommand RemoveRink3Command { get; private set; }

        public ISetupWrapperFactory SetupWrapperFactory { get; set; }

        public bool ShowRink2
        {
            get { return _showRink2; }
            set
            {
                _showRink2 = value;
                RaisePropertyChanged("ShowRink2");
                
                RaisePropertyChanged("CanAddMoreRinks");
            }
        }

        public bool ShowRink3
        {
            get { return _showRink3; }
            set
            {
                _showRink3 = value;
                RaisePropertyChanged("ShowRink3");

                RaisePropertyChanged("CanAddMoreRinks");
            }
        }

        /// <summary>
        /// Two hubs are kept: the competition-only hub serves details, save and delete, while the
        /// competition hub serves officials. _detail starts as an empty DTO so the bindings have an
        /// object before the first navigation.
        /// </summary>
        public CompetitionViewModel(IServiceFactory factory, IEventAggregator eventAggregator)
        {
            _serviceFactory = factory;
            _eventHub = factory.GetCompetitionOnlyHub();
            _eventDataHub = factory.GetCompetitionHub();

            EventAggregator = eventAggregator;
            EventAggregator.GetEvent<GlobalActionCompetitionEvent>().Subscribe(HandleGlobalAction);

            _detail = new CompetitionDetailsDto();
            Officials = new ObservableCollection<CompetitionOfficialDto>();

            AddRinkCommand = new DelegateCommand(AddRink);
            RemoveRink2Command = new DelegateCommand(RemoveRink2);
            RemoveRink3Command = new DelegateCommand(RemoveRink3);

            _showRink2 = false;
            _showRink3 = false;
        }

        /// <summary>
        /// Returning true lets Prism reuse this instance for every navigation, so state from the
        /// previous competition stays until OnNavigatedTo overwrites it.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            _isActive = false;
            // Invalidates any detail load that is still awaiting the server.
            _loadVersion++;
            NavigationHelper.RequestNavigateFromSubRegions(RegionManager, CompetitionRegionDetailNames.CompetitionDetailsRegion, navigationContext);

            // Removes the views that OnNavigatedTo opened for non-international competitions.
            // Either view may be absent, so each removal is guarded by a null check.
            var region = RegionManager.Regions[CompetitionRegionNames.CompetitionGlobalActionsItems];
            var view = region.Views.FirstOrDefault(v => v is FlexibleCompetitionGlobalActionsView);
            if ( view != null ) region.Remove(view);

            region = RegionManager.Regions[CompetitionRegionNames.CompetitionFlexibleRegion];
            view = region.Views.FirstOrDefault(v => v is FlexibleCompetitionDataView);
            if ( view != null ) region.Remove(view);
        }

        public async void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Captures this navigation's load number for the staleness check after the await.
            int loadVersion = ++_loadVersion;
            NavigationHelper.RequestNavigateToSubRegions(RegionManager, CompetitionRegionDetailNames.CompetitionDetailsRegion, navigationContext);

            // Empty parameter set used for new competitions; an existing competition replaces it
            // with the server's parameters before the setup wrapper is built.
            CompetitionParameterDto competitionParameter = new CompetitionParameterDto
            {
                CustomSetups = new List<SetupDto>(),
                CustomValidations = new List<ValidationDto>()
            };

            var competition = navigationContext.Parameters[NavigationParameterNames.CompetitionName] as CompetitionDto;
            if ( competition != null )
            {
                var request = new GetCompetitionDetailsRequest { Competition = new Identifier { Id = competition.Id } };
                var response = await _eventHub.Invoke<GetCompetitionDetailsResponse>("GetCompetitionDetailsById", request);
                // Another navigation, to or from this view, changed _loadVersion while the request
                // was pending, so this response is stale and is dropped.
                if ( loadVersion != _loadVersion ) return;
                Detail = response.Competition;

                competitionParameter = response.CompetitionParameter;

                // A rink counts as present when any of its three fields is non-empty. A rink that
                // was added but saved blank is therefore hidden again on the next load.
                ShowRink2 = !string.IsNullOrEmpty(Detail.RinkName2) || !string.IsNullOrEmpty(Detail.RinkSize2) || !string.IsNullOrEmpty(Detail.IceCondition2);
                ShowRink3 = !string.IsNullOrEmpty(Detail.RinkName3) || !string.IsNullOrEmpty(Detail.RinkSize3) || !string.IsNullOrEmpty(Detail.IceCondition3);
                if ( !IsMultiRinkEnabled )
                {
                    ShowRink2 = false;
                    ShowRink3 = false;
                }

                // Not awaited: officials appear when their own request returns, and that call
                // switches edit mode off again.
                LoadOfficials();
                HandleDisableEditMode();
            }
            else
            {
                // Null or false builds a fresh competition with defaults. True keeps whatever
                // Detail currently holds, such as the competition shown before, and turns it into
                // a new team competition.
                bool? createNew = (bool?)navigationContext.Parameters[NavigationParameterNames.CreateNewTeamCompetition];

                if ( createNew is null || !(bool)createNew )
                {
                    Detail = new CompetitionDetailsDto();
                    var seasons = Enum.GetValues(typeof(Season));
                    // The default season is the last declared Season value.
                    if ( seasons.Length > 0 ) Detail.Season = seasons.Cast<Season>().Last();
                    Detail.TrimmedMean = TrimmedMean.StartsWith5Judges;

                    Detail.VenueCode = "FSK";
                    Detail.IceCondition = "very good";
                    Detail.RinkSize = "30m*60m";

                    DateTime startTime = DateTime.Now;
                    Detail.StartDate = startTime;
                    Detail.EndDate = startTime;
                    Detail.IsCurrent = true;

                    Detail.CompetitionType = CompetitionType.None;
                    Detail.EventStatus = CompetitionEventStatus.Scheduled;

                    Detail.CustomSetupName = DEFAULT_SETUP_NAME;
                }
                else
                {
                    Detail.Name = string.Empty;
                    Detail.ShortName = string.Empty;
                    Detail.IsTeamCompetition = true;
                    // Id 0 marks the competition as unsaved; CancelEvent relies on this to go back
                    // in history instead of refreshing the tree.
                    Detail.Id = 0;
                }

                // The values were written onto the DTO directly, not through the setters, so the
                // bindings are notified here. In the team branch the Detail setter never runs, so
                // these are its only notifications.
                RaisePropertyChanged("Detail");
                RaisePropertyChanged("CompetitionStartDate");
                RaisePropertyChanged("CompetitionEndDate");
                HandleEnableEditMode();
            }

            // Kept for CancelEvent, which steps back through this journal when an unsaved
            // competition is cancelled.
            _regionNavigationService = navigationContext.NavigationService;
            RaisePropertyChanged("IsCustom");
            if ( !Detail.IsInternationalCompetition )
            {
                RegionManager.RequestNavigate(CompetitionRegionNames.CompetitionGlobalActionsItems, "FlexibleCompetitionGlobalActionsView");
                
                // The flexible data view receives a setup wrapper built from the competition
                // parameters and the current Detail.
                RegionManager.RequestNavigate(CompetitionRegionNames.CompetitionFlexibleRegion, "FlexibleCompetitionDataView", new NavigationParameters
                {
                    {NavigationParameterNames.CompetitionName, SetupWrapperFactory.Create(competitionParameter, Detail)}
                });
            }

            _isActive = true;
        }

        /// <summary>
        /// Builds an unsaved category attached to this competition. Its level comes from
        /// CompetitionHelper and is fetched before navigating, and the category editor is then
        /// opened with the created flag set.
        /// </summary>
        private async Task AddCategory()
        {
            CategoryWrapper wrapper = new CategoryWrapper(_serviceFactory, Detail, new CategoryDto())
            {
                Item =
                {
                    ParentEventType = ParentEventType.Competition,
                    ParentEventId = Detail.Id,
                    Level = await CompetitionHelper.SetCategoryLevel(Detail.Id)
                }
            };

            // The default name is the description of the wrapper's type.
            wrapper.Name = EnumHelper.Description(wrapper.Type);

            RegionManager.RequestNavigate(CompetitionRegionNames.CompetitionPropertiesRegion, "CompetitionCategoryView",
                new NavigationParameters
                {
                    { NavigationParameterNames.CompetitionName, _detail },
                    { NavigationParameterNames.CategoryName, wrapper },
                    { NavigationParameterNames.CategoryIsCreated, true }
                });
            HandleEnableEditMode();
        }

        /// <summary>
        /// Rink 2 is filled first, and rink 3 only once rink 2 is shown. With both shown nothing
        /// changes except edit mode. New rink fields start as empty strings, while the remove
        /// commands set them to null.
        /// </summary>
        private void AddRink()
        {
            if ( !IsMultiRinkEnabled ) return;

            if ( !ShowRink2 )
            {
                ShowRink2 = true;
                Detail.RinkName2 = string.Empty;
                Detail.RinkSize2 = string.Empty;
                Detail.IceCondition2 = string.Empty;
            }
            else if ( !ShowRink3 )
            {
                ShowRink3 = true;
                Detail.RinkName3 = string.Empty;
                Detail.RinkSize3 = string.Empty;
                Detail.IceCondition3 = string.Empty;
            }

            HandleEnableEditMode();
        }

        /// <summary>
        /// Writes to Detail directly rather than through CompetitionEndDate, so the end setter's
        /// own adjustment does not run in turn.
        /// </summary>
        private void AdjustEndDateAfterStartChanged()
        {
            if ( Detail == null ) return;
            var start = Detail.StartDate;
            if ( Detail.EndDate < start )
            {
                Detail.EndDate = start;
                RaisePropertyChanged("CompetitionEndDate");
            }
        }

        private void AdjustStartDateAfterEndChanged()
        {
            if ( Detail == null ) return;
            var start = Detail.StartDate;
            var end = Detail.EndDate;

            // A start still equal to new DateTime(), meaning it was never set, is also replaced by
            // the end.
            if ( (start == new DateTime()) || (start > end) )
            {
                Detail.StartDate = end;
                RaisePropertyChanged("CompetitionStartDate");
            }
        }

        /// <summary>
        /// An unsaved competition (Id 0) steps back in navigation history when it can, while a
        /// saved one asks the tree to reselect the current Detail. In both cases
        /// CompetitionCancelledEvent carries the Id, which is 0 for an unsaved one.
        /// </summary>
        private void CancelEvent()
        {
            if ( Detail.Id == 0 )
            {
                if ( _regionNavigationService.Journal.CanGoBack ) _regionNavigationService.Journal.GoBack();
            }
            else SendUpdateEventTree();
            EventAggregator.GetEvent<CompetitionCancelledEvent>().Publish(Detail.Id);
            HandleDisableEditMode();
        }

        /// <summary>
        /// Handed to the confirmation prompt in PromptForDelete. Afterwards Detail is null: the
        /// tree update carries no competition, the date properties fall back to new DateTime(), and
        /// IsCustom reads false.
        /// </summary>
        private async void DeleteEvent()
        {
            if ( Detail != null )
            {
                int id = Detail.Id;
                var request = new DeleteEventRequest { Id = id };

                await _eventHub.Invoke<Response>("DeleteCompetition", request);
            }
            Detail = null;
            SendUpdateEventTree();
            HandleDisableEditMode();
        }

        private static EnumerationMember GetEnumWrapper(CompetitionType type)
        {
            return new EnumerationMember { Value = type, IntValue = (int)type, Key = Enum.GetName(typeof(CompetitionType), type), Description = EnumHelper.Description(type) };
        }

        /// <summary>
        /// Only AddCategory is awaited here; the other handlers are started without waiting.
        /// </summary>
        private async void HandleGlobalAction(GlobalActionCompetitionEventSwitch obj)
        {
            if ( !_isActive ) return;
            switch ( obj )
            {
                case GlobalActionCompetitionEventSwitch.Delete:
                    PromptForDelete();
                    break;
                case GlobalActionCompetitionEventSwitch.Save:
                    SaveEvent();
                    break;
                case GlobalActionCompetitionEventSwitch.Cancel:
                    CancelEvent();
                    break;
                case GlobalActionCompetitionEventSwitch.AddCategory:
                    await AddCategory();
                    break;
            }
        }

        /// <summary>
        /// Keeps only six official functions and sorts them by the numeric value of the Function
        /// enum. The collection is cleared first, so repeated loads replace the list rather than
        /// extend it.
        /// </summary>
        private async void LoadOfficials()
        {
            var request = new GetOfficialsForCompetitionRequest { CompetitionId = Detail.Id };
            var response = await _eventDataHub.Invoke<GetOfficialsForCompetitionResponse>("GetOfficialsForCompetition", request);

            Officials.Clear();
            Officials.AddRange(
                response.Officials
                    .Where(
                        o =>
                            (o.Function == OfficialFunctionDto.Referee) || (o.Function == OfficialFunctionDto.TechnicalController) ||
                            (o.Function == OfficialFunctionDto.TechnicalSpecialist) || (o.Function == OfficialFunctionDto.TechnicalControllerAssistant) ||
                            (o.Function == OfficialFunctionDto.Solist) || (o.Function == OfficialFunctionDto.JudgeAtReferee))
                    .OrderBy(o => o.Function));
            HandleDisableEditMode();
        }

        private void PromptForDelete()
        {
            MessageBox.AskUserConfirmation(Ui.Infrastructure.Properties.Properties.Delete, Ui.Infrastructure.Properties.Properties.DeletePromptCompetition, DeleteEvent);
        }

        /// <summary>
        /// Rink 3 is left untouched, so if it is shown it stays shown, and the next AddRink fills
        /// slot 2 again.
        /// </summary>
        private void RemoveRink2()
        {
            Detail.RinkName2 = null;
            Detail.RinkSize2 = null;
            Detail.IceCondition2 = null;

            ShowRink2 = false;
            HandleEnableEditMode();
        }

        private void RemoveRink3()
        {
            Detail.RinkName3 = null;
            Detail.RinkSize3 = null;
            Detail.IceCondition3 = null;

            ShowRink3 = false;

            HandleEnableEditMode();
        }

        /// <summary>
        /// Detail is replaced by the copy the server returns, so the Id published below is the one
        /// the server sent back. For example, a new competition sent with Id 0 is published with
        /// the returned Id.
        /// </summary>
        private async void SaveEvent()
        {
            var request = new SaveEventRequest { Setting = Detail };
            var response = await _eventHub.Invoke<SaveEventResponse>("SaveCompetition", request);

            Detail = response.Detail;
            HandleDisableEditMode();
            EventAggregator.GetEvent<CompetitionSavedEvent>().Publish(Detail.Id);
            EventAggregator.GetEvent<UpdateCacheEvent>().Publish(true);
        }

        /// <summary>
        /// Publishes the current Detail as the selected competition so the tree refreshes around
        /// it; after DeleteEvent this value is null.
        /// </summary>
        private void SendUpdateEventTree()
        {
            EventAggregator.GetEvent<TreeViewNeedsUpdateEvent>().Publish(
                new SelectedCompetitionTreeItemChangedArgs
                {
                    SelectedType = TreeViewSelectionTypes.Competition,
                    SelectedCompetition = Detail
                });
        }
    }
}
