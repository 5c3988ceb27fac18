/*
 * Lets the user view and edit a competition's PDF print options (header, footer, event title, one
 * athlete per page, official city/state) through the print hub. Navigating to the view subscribes
 * to competition save and cancel events and loads the settings of the competition passed as a
 * navigation parameter, and leaving the view unsubscribes. Changing any option enters edit mode
 * and publishes EnableEditMode. A later save event writes the options to the hub and a cancel
 * event reloads them, and both end by leaving edit mode.
 */
namespace MelbeVex.Ui.Print.ViewModels
{
    using System;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Input;

    using MelbeVex.Ui.Infrastructure;
    using MelbeVex.Ui.Infrastructure.Events;
    using MelbeVex.Ui.Infrastructure.Permissions;
    using MelbeVex.Ui.Infrastructure.ViewModels;

    using Prism.Commands;
    using Prism.Events;
    using Prism.Regions;

    using ServiceContracts.Events;
    using ServiceContracts.Permissions;
    using ServiceContracts.Print;
    using ServiceContracts.SignalR;

    public class PrintCompetitionSettingsViewModel : ExtendedBaseViewModel, INavigationAware
    {
        private readonly IEventAggregator _eventAggregator;

        private readonly IHubProxy _printHub;

        /// <summary>
        /// Set from the navigation parameter; save and cancel events do nothing while it is null.
        /// </summary>
        private CompetitionDto _currentCompetition;

        private bool _isEditMode;

        private bool _pdfUseOfficialCityState;

        private bool _showEventTitle;

        private bool _showOneAthletePerPAge;

        private bool _useFooter;

        private bool _useHeader;

        public DelegateCommand EnableEditMode { get; }

        public bool IsEditMode
        {
            get
            {
                return _isEditMode;
            }

            set
            {
                _isEditMode = value;
                RaisePropertyChanged(nameof(IsEditMode));
            }
        }

        /// <summary>
        /// Starts from the LocalClubs permission; loading settings can only raise it to true, never
        /// clear it.
        /// </summary>
        public bool IsLanrotroFeature { get; set; }

        public bool PdfUseOfficialCityState
        {
            get => _pdfUseOfficialCityState;
            set
            {
                _pdfUseOfficialCityState = value;
                RaisePropertyChanged(nameof(PdfUseOfficialCityState));
                // Every option setter calls HandleEnableEditMode, so any assignment, including
                // those made while loading, switches edit mode on.
                HandleEnableEditMode();
            }
        }

        public bool ShowEventTitle
        {
            get => _showEventTitle;
            set
            {
                _showEventTitle = value;
                RaisePropertyChanged(nameof(ShowEventTitle));
                HandleEnableEditMode();
            }
        }

        public bool ShowOneAthletePerPage
        {
            get => _showOneAthletePerPAge;
            set
            {
                _showOneAthletePerPAge = value;
                RaisePropertyChanged(nameof(ShowOneAthletePerPage));
                HandleEnableEditMode();
            }
        }

        public bool UseFooter
        {
            get => _useFooter;
            set
            {
                _useFooter = value;
                RaisePropertyChanged(nameof(UseFooter));
                HandleEnableEditMode();
            }
        }

        public bool UseHeader
        {
            get => _useHeader;
            set
            {
                _useHeader = value;
                RaisePropertyChanged(nameof(UseHeader));
                HandleEnableEditMode();

                // Turning the header off also clears the event title; turning it on leaves the
                // title as it was.
                if (!value)
                {
                    ShowEventTitle = false;
                }
            }
        }

        public PrintCompetitionSettingsViewModel(IServiceFactory serviceFactory, IEventAggregator eventAggregator, IPermissionProvider permissionProvider)
        {
            _eventAggregator = eventAggregator;

            _printHub = serviceFactory.GetPrintHub();
            IsLanrotroFeature = permissionProvider.Permissions[PermissionForFeatureDto.LocalClubs];
            // The command calls the same method as the option setters, so it only switches edit
            // mode on.
            EnableEditMode = new DelegateCommand(HandleEnableEditMode);
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Always true, so Prism reuses this instance for every navigation to the view instead
            // of creating a new one.
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Pairs with the subscriptions in OnNavigatedTo, so save and cancel events are handled
            // only while this view is the navigation target.
            _eventAggregator.GetEvent<CompetitionSavedEvent>().Unsubscribe(HandleSave);
            _eventAggregator.GetEvent<CompetitionCancelledEvent>().Unsubscribe(HandleCancel);
        }

        /// <summary>
        /// Prism does not await this method, so loading the settings continues after navigation
        /// returns.
        /// </summary>
        public async void OnNavigatedTo(NavigationContext navigationContext)
        {
            _eventAggregator.GetEvent<CompetitionSavedEvent>().Subscribe(HandleSave);
            _eventAggregator.GetEvent<CompetitionCancelledEvent>().Subscribe(HandleCancel);

            _currentCompetition = (CompetitionDto)navigationContext.Parameters[NavigationParameterNames.CompetitionName];

            // When no competition is passed, nothing is loaded, but edit mode is still reset
            // below.
            if (_currentCompetition != null)
            {
                await LoadCompetitionSettings(_currentCompetition);
            }

            HandleDisableEditMode();
        }

        protected virtual void HandleDisableEditMode()
        {
            IsEditMode = false;
            _eventAggregator.GetEvent<EnableEditMode>().Publish(IsEditMode);
            // Asks WPF on the UI thread to re-evaluate CanExecute for all commands; skipped when
            // Application.Current is null.
            Application.Current?.Dispatcher.Invoke(CommandManager.InvalidateRequerySuggested);
        }

        protected virtual void HandleEnableEditMode()
        {
            // Publishes only on the switch from false to true; further option changes while
            // already editing raise no new event.
            if (IsEditMode)
            {
                return;
            }

            IsEditMode = true;
            _eventAggregator.GetEvent<EnableEditMode>().Publish(IsEditMode);
        }

        private async void HandleCancel(int competitionId)
        {
            // The competition id in the event is ignored; the handler acts only while this view is
            // editing and has a competition.
            if (!IsEditMode || _currentCompetition == null)
            {
                return;
            }

            // Discards local edits by reloading the stored values from the hub.
            await LoadCompetitionSettings(_currentCompetition);
        }

        private async void HandleSave(int competitionId)
        {
            if (!IsEditMode || _currentCompetition == null)
            {
                return;
            }

            await SaveCompetitionSettings();
        }

        private async Task LoadCompetitionSettings(CompetitionDto competition)
        {
            var response = await _printHub.Invoke<GetPdfHeaderFooterSettingsResponse>(
                               "GetPdfHeaderFooterSettings",
                               new GetPdfHeaderFooterSettingsRequest { CompetitionSettingsId = competition.SettingsId });
            // The header is assigned before the event title, so the title's loaded value wins even
            // when the header is off; each assignment also switches edit mode on.
            UseHeader = response.PdfUseHeader;
            UseFooter = response.PdfUseFooter;
            ShowEventTitle = response.PdfShowEventTitle;
            ShowOneAthletePerPage = response.OneAthletePerPage;
            PdfUseOfficialCityState = response.PdfUseOfficialCityState;
            // Keeps these options available when the competition already uses one of them.
            // Example: permission false and OneAthletePerPage true gives true.
            IsLanrotroFeature = IsLanrotroFeature || ShowOneAthletePerPage || PdfUseOfficialCityState;

            // Needed because the assignments above switched edit mode on; this resets it to false
            // and publishes that.
            HandleDisableEditMode();
        }

        private async Task SaveCompetitionSettings()
        {
            var request = new SetPdfHeaderFooterSettingsRequest
                              {
                                  CompetitionSettingsId = _currentCompetition.SettingsId,
                                  PdfUseFooter = UseFooter,
                                  PdfUseHeader = UseHeader,
                                  PdfShowEventTitle = ShowEventTitle,
                                  OneAthletePerPage = ShowOneAthletePerPage,
                                  PdfUseOfficialCityState = PdfUseOfficialCityState
                              };

            // The hub's response is not inspected. If the call throws, the next line is not
            // reached and edit mode stays on.
            await _printHub.Invoke<ServiceContracts.Response>("SetPdfHeaderFooterSettings", request);

            HandleDisableEditMode();
        }
    }
}
