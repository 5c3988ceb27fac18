/*
 * Backs the draw configuration screen: it loads draw settings from a settings hub, exposes them as
 * bindable properties, and sends them back on Save. Each setter for a saved value, the function
 * collection and the three custom officials switch edit mode on, and every edit mode change is
 * published through the event aggregator. Save and Cancel arrive as GlobalActionsSettings events,
 * which are subscribed only between OnNavigatedTo and OnNavigatedFrom; Save sends the current
 * values and Cancel reloads them. Selected functions and custom officials travel as delimited
 * strings, built in SaveSettings and parsed back in SetValues.
 */
using System;
using System.Linq;
using System.Windows.Documents;
using DevExpress.Mvvm;
using MelbeVex.Ui.Infrastructure.Common;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.Permissions;
using MelbeVex.Ui.Infrastructure.ViewModels;
using Prism.Events;
using Prism.Regions;
using ServiceContracts.Events.Officials;
using ServiceContracts.Settings;
using ServiceContracts.SignalR;
using DrawSettingsRequest = ServiceContracts.Settings.DrawSettingsRequest;

namespace MelbeVex.Ui.Draw.ViewModels
{
    public class DrawConfigurationViewModel : ViewModelBase, INavigationAware
    {
        /// <summary>
        /// Obtained once in the constructor and used for both GetDrawSettings and SaveDrawSettings.
        /// </summary>
        private readonly IHubProxy _settingsHub;

        private string _backgroundPath;

        private string _customImagePath;

        private string _freeText;

        /// <summary>
        /// Neither loaded from nor sent to the hub; SetValues only replaces it with an empty
        /// document, and its setter does not switch edit mode on.
        /// </summary>
        private FlowDocument _freeTextDocument;

        /// <summary>
        /// True once anything has changed since the last load or save; HandleGlobalActions ignores
        /// Save and Cancel while it is false.
        /// </summary>
        private bool _isEditMode;

        private string _logoOnePath;

        private string _logoTwoPath;

        private bool _showCustomOfficialsFirst;

        private bool _showLogoOne;

        private bool _showLogoTwo;

        public DrawConfigurationViewModel(IServiceFactory factory)
        {
            Functions = new DirtyObservableCollection<FunctionSelectViewModel>();
            // One selectable entry per enum value, in the order Enum.GetValues returns them, which
            // is also the order used when the selection is joined for saving.
            foreach (OfficialFunctionDto value in Enum.GetValues(typeof(OfficialFunctionDto))) Functions.Add(new FunctionSelectViewModel(value));

            _settingsHub = factory.GetSettingsHub();
            // LoadSettings is async void, so the constructor continues at its first await and the
            // loaded values arrive later, after the handlers below are attached.
            LoadSettings();

            // A dirty change in the function collection switches edit mode on.
            Functions.DirtyChanged += (sender, args) => { HandleEnableEditMode(); };
            // So does changing a custom official's function, name or nation.
            Official1.PropertyChanged += (sender, args) => { HandleEnableEditMode(); };
            Official2.PropertyChanged += (sender, args) => { HandleEnableEditMode(); };
            Official3.PropertyChanged += (sender, args) => { HandleEnableEditMode(); };

            EnableEditMode = new DelegateCommand(HandleEnableEditMode);
            OpenPathCommand = new DelegateCommand<DrawImageType>(OnOpenFileDialog);
        }

        public CustomOfficial Official1 { get; } = new CustomOfficial();

        public CustomOfficial Official2 { get; } = new CustomOfficial();

        public CustomOfficial Official3 { get; } = new CustomOfficial();

        public string BackgroundPath
        {
            get => _backgroundPath;
            set
            {
                _backgroundPath = value;
                RaisePropertyChanged();
                HandleEnableEditMode();
            }
        }

        public string CustomImagePath
        {
            get => _customImagePath;
            set
            {
                _customImagePath = value;
                RaisePropertyChanged();
                HandleEnableEditMode();
            }
        }

        public DelegateCommand EnableEditMode { get; }

        public IEventAggregator EventAggregator { get; set; }

        /// <summary>
        /// Resolved on each access, so OnOpenFileDialog looks the service up again for every use;
        /// virtual so a subclass can supply another service.
        /// </summary>
        protected virtual IOpenFileDialogService FileOpenDialogService => GetService<IOpenFileDialogService>();

        public string FreeText
        {
            get => _freeText;
            set
            {
                _freeText = value;
                HandleEnableEditMode();
                RaisePropertyChanged();
            }
        }

        public FlowDocument FreeTextDocument
        {
            get => _freeTextDocument;
            set
            {
                _freeTextDocument = value;
                RaisePropertyChanged();
            }
        }

        public DirtyObservableCollection<FunctionSelectViewModel> Functions { get; }

        public bool IsEditMode
        {
            get => _isEditMode;
            set
            {
                _isEditMode = value;
                RaisePropertyChanged();
            }
        }

        public string LogoOnePath
        {
            get => _logoOnePath;
            set
            {
                _logoOnePath = value;
                RaisePropertyChanged();
                HandleEnableEditMode();
            }
        }

        public string LogoTwoPath
        {
            get => _logoTwoPath;
            set
            {
                _logoTwoPath = value;
                RaisePropertyChanged();
                HandleEnableEditMode();
            }
        }

        public DelegateCommand<DrawImageType> OpenPathCommand { get; }

        public IPermissionProvider PermissionProvider { get; set; }

        public IRegionManager RegionManager { get; set; }

        public bool ShowCustomOfficialsFirst
        {
            get => _showCustomOfficialsFirst;
            set
            {
                _showCustomOfficialsFirst = value;
                RaisePropertyChanged();
                HandleEnableEditMode();
            }
        }

        public bool ShowLogoOne
        {
            get => _showLogoOne;
            set
            {
                _showLogoOne = value;
                RaisePropertyChanged();
                HandleEnableEditMode();
            }
        }

        public bool ShowLogoTwo
        {
            get => _showLogoTwo;
            set
            {
                _showLogoTwo = value;
                RaisePropertyChanged();
                HandleEnableEditMode();
            }
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning true makes Prism reuse this instance whenever the view is navigated to
            // again, which is why subscriptions are added and removed per navigation.
            return true;
        }

        /// <summary>
        /// Unsubscribing stops this view model from reacting to Save and Cancel once another screen
        /// is shown.
        /// </summary>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            EventAggregator.GetEvent<GlobalActionsSettings>().Unsubscribe(HandleGlobalActions);
            NavigationHelper.RemoveGlobalActions(RegionManager);
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            EventAggregator.GetEvent<GlobalActionsSettings>().Subscribe(HandleGlobalActions);
            // The region and view names are plain strings and must match what is registered with
            // the region manager.
            RegionManager.RequestNavigate("GlobalActionsRegion", "DrawConfigurationGlobalActionsView");
        }

        protected virtual void HandleDisableEditMode()
        {
            IsEditMode = false;
            // Publishes even if edit mode was already off, unlike HandleEnableEditMode.
            EventAggregator.GetEvent<EnableEditMode>().Publish(IsEditMode);
        }

        protected virtual void HandleEnableEditMode()
        {
            // Only the switch from off to on is published, so typing five characters into FreeText
            // publishes one event, not five.
            if (IsEditMode) return;

            IsEditMode = true;
            EventAggregator.GetEvent<EnableEditMode>().Publish(IsEditMode);
        }

        private static void FillOfficialFields(CustomOfficial official, string data)
        {
            // Splitting with None keeps empty parts: "Judge;;" gives three parts and fills an
            // empty name and nation. A field containing its own ";" gives four or more parts, and
            // the official keeps its current values.
            string[] customOfficialData = data.Split(new[] { ";" }, StringSplitOptions.None);
            if (customOfficialData.Length != 3) return;

            official.Function = customOfficialData[0];
            official.Name = customOfficialData[1];
            official.Nation = customOfficialData[2];
        }

        /// <summary>
        /// Save and Cancel from the shared action bar are ignored unless something has been edited
        /// since the last load or save.
        /// </summary>
        private void HandleGlobalActions(ActionType actionType)
        {
            if (!IsEditMode) return;

            // Action types other than Save and Cancel are ignored.
            switch (actionType)
            {
                case ActionType.Save:
                    SaveSettings();
                    break;
                case ActionType.Cancel:
                    LoadSettings();
                    break;
            }
        }

        /// <summary>
        /// Applying the loaded values runs every setter, and each setter switches edit mode on. The
        /// call to HandleDisableEditMode must come after SetValues so the screen ends up clean
        /// after loading or resetting. The method is async void, so callers continue at the first
        /// await; a failed load keeps the current values.
        /// </summary>
        private async void LoadSettings()
        {
            // An empty request; the hub returns the stored draw settings for GetDrawSettings.
            var drawSettingsRequest = new DrawSettingsRequest();
            DrawSettingsResponse drawSettingsResponse;
            try
            {
                drawSettingsResponse = await _settingsHub.Invoke<DrawSettingsResponse>("GetDrawSettings", drawSettingsRequest);
            }
            catch
            {
                // The hub could not be reached; the screen keeps what it shows.
                return;
            }

            SetValues(drawSettingsResponse);

            HandleDisableEditMode();
        }

        private void OnOpenFileDialog(DrawImageType type)
        {
            // A cancelled dialog leaves every path unchanged.
            if (!FileOpenDialogService.ShowDialog()) return;

            switch (type)
            {
                case DrawImageType.LogoOne:
                    // The path is rebuilt from directory and file name: C:\Images and logo.png
                    // give C:\Images\logo.png. Going through the property setter also switches
                    // edit mode on.
                    LogoOnePath = FileOpenDialogService.File.DirectoryName + "\\" + FileOpenDialogService.File.Name;
                    break;
                case DrawImageType.LogoTwo:
                    LogoTwoPath = FileOpenDialogService.File.DirectoryName + "\\" + FileOpenDialogService.File.Name;
                    break;
                case DrawImageType.Background:
                    BackgroundPath = FileOpenDialogService.File.DirectoryName + "\\" + FileOpenDialogService.File.Name;
                    break;
                case DrawImageType.Custom:
                    CustomImagePath = FileOpenDialogService.File.DirectoryName + "\\" + FileOpenDialogService.File.Name;
                    break;
            }
        }

        private async void SaveSettings()
        {
            // Edit mode goes off before the await, so a second Save while the request is running
            // is ignored by HandleGlobalActions, and any edit made meanwhile switches it back on.
            HandleDisableEditMode();

            // Enum names of the selected entries joined by commas, in collection order: two
            // selected values A and B give "A,B", no selection gives an empty string, which
            // SetValues reads back as nothing selected.
            string selectedFunctions = string.Join(",", Functions.Where(f => f.IsSelected).Select(f => f.Function.ToString()));

            // Every setting that SetValues restores is sent; FreeTextDocument is not part of the
            // request.
            var drawUpdatedSettingsRequest = new DrawSettingsRequest
            {
                DrawLogoOnePath = LogoOnePath,
                DrawLogoTwoPath = LogoTwoPath,
                DrawBackgroundPath = BackgroundPath,
                DrawCustomImagePath = CustomImagePath,
                DrawFreeText = FreeText,
                DisplayedOfficialFunctions = selectedFunctions,
                ShowLogoOne = ShowLogoOne,
                ShowLogoTwo = ShowLogoTwo,
                CustomOfficialData1 = Official1.Function + ";" + Official1.Name + ";" + Official1.Nation,
                CustomOfficialData2 = Official2.Function + ";" + Official2.Name + ";" + Official2.Nation,
                CustomOfficialData3 = Official3.Function + ";" + Official3.Name + ";" + Official3.Nation,
                ShowCustomOfficialsFirst = ShowCustomOfficialsFirst
            };

            try
            {
                await _settingsHub.Invoke<DrawSettingsResponse>("SaveDrawSettings", drawUpdatedSettingsRequest);
            }
            catch
            {
                // Not saved: edit mode comes back on, so the edits can be saved again.
                HandleEnableEditMode();
                return;
            }

            // Published only after the hub call returned without an exception.
            EventAggregator.GetEvent<DrawSettingsSavedEvent>().Publish(true);
        }

        private void SetValues(DrawSettingsRequest drawSettings)
        {
            // Each of these setters switches edit mode on; LoadSettings turns it off again
            // afterwards.
            LogoOnePath = drawSettings.DrawLogoOnePath;
            LogoTwoPath = drawSettings.DrawLogoTwoPath;
            ShowLogoOne = drawSettings.ShowLogoOne;
            ShowLogoTwo = drawSettings.ShowLogoTwo;
            BackgroundPath = drawSettings.DrawBackgroundPath;
            CustomImagePath = drawSettings.DrawCustomImagePath;
            ShowCustomOfficialsFirst = drawSettings.ShowCustomOfficialsFirst;
            FreeText = drawSettings.DrawFreeText;

            // Replaced with a fresh empty document on every load, not filled from FreeText.
            FreeTextDocument = new FlowDocument();

            // Clearing first means functions missing from the saved list end up unselected rather
            // than keeping an earlier selection.
            foreach (FunctionSelectViewModel selectable in Functions) selectable.IsSelected = false;

            if (!string.IsNullOrEmpty(drawSettings.DisplayedOfficialFunctions))
            {
                // RemoveEmptyEntries drops the blank parts of "A,,B" or a trailing comma.
                string[] displayedFunctions = drawSettings.DisplayedOfficialFunctions.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < displayedFunctions.Length; i++)
                {
                    string functionString = displayedFunctions[i];
                    // Matching is by exact, case-sensitive enum name; unknown names are skipped
                    // and duplicates only select the same entry again.
                    FunctionSelectViewModel function = Functions.FirstOrDefault(f => f.Function.ToString().Equals(functionString));
                    if (function != null)
                        function.IsSelected = true;
                }
            }

            // The officials are filled last; a string that does not split into exactly three parts
            // leaves that official as it was.
            FillOfficialFields(Official1, drawSettings.CustomOfficialData1);
            FillOfficialFields(Official2, drawSettings.CustomOfficialData2);
            FillOfficialFields(Official3, drawSettings.CustomOfficialData3);
        }
    }
}
