/*
 * Drives a WPF screen that pulls competition data from an external API through a hub proxy, stores
 * two API keys, imports a segment layout file and saves a generated results file. Selections in a
 * shared competition tree arrive through the event aggregator and decide which category and
 * segment commands can execute. Each fetch shows a one-time description, asks for confirmation,
 * invokes a named hub method, then writes received and saved counts, warnings and missing
 * dependencies into ResponseText. Get All chains the fetch methods with an options object that
 * skips confirmation, appends output and leaves IsLoading to the caller. It stops only on
 * authorization-like errors. OnNavigatedTo wires the tree and permission events and loads keys and
 * categories; OnNavigatedFrom detaches those handlers.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using MelbeVex.Ui.RestApi.Services;
using MelbeVex.Ui.Infrastructure;
using MelbeVex.Ui.Infrastructure.Common;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.ViewModels;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using Microsoft.Win32;
using ServiceContracts.SignalR;
using ServiceContracts.Lanrotro;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;

namespace MelbeVex.Ui.RestApi.ViewModels
{
    public class RestApiViewModel : ExtendedBaseViewModel, INavigationAware
    {
        /// <summary>
        /// Used only by the connection test; every other operation goes through _lanrotroHub
        /// instead of calling the API client directly.
        /// </summary>
        private readonly IApiClient _apiClient;
        /// <summary>
        /// Hub proxy obtained once in the constructor; each data operation invokes a hub method by
        /// name and awaits a typed response object.
        /// </summary>
        private readonly IHubProxy _lanrotroHub;
        /// <summary>
        /// Keys of operations whose description has already been appended to ResponseText. It is
        /// never cleared, so each description is shown once for the lifetime of this instance,
        /// across visits and across Get All runs.
        /// </summary>
        private readonly HashSet<string> _shownOperationDescriptions = new HashSet<string>();

        private string _apiKey = string.Empty;
        private string _resultsApiKey = string.Empty;
        private bool _isNothingSelected = true;
        /// <summary>
        /// Initial placeholder. AppendHubResponseLine looks for the prefix "Click any button above"
        /// to replace this text instead of appending to it, so any new wording must keep that
        /// prefix or the first log line will be appended under the placeholder.
        /// </summary>
        private string _responseText = "Click any button above to call the LANROTRO API via LanrotroHub...\n\nNote: The Hub calls LANROTRO external API.\nAPI Key is loaded from database automatically.";
        private string _segmentId = string.Empty;
        private string _segmentIdRules = string.Empty;
        private ObservableCollection<SegmentItem> _segments = new ObservableCollection<SegmentItem>();
        /// <summary>
        /// Local cache of categories, filled from the database by LoadCategoriesFromDatabaseAsync
        /// and extended by tree selections whose category is not yet cached. A successful reload
        /// clears it, dropping entries that were added from tree selections.
        /// </summary>
        private readonly ObservableCollection<CategoryItem> Categories = new ObservableCollection<CategoryItem>();
        /// <summary>
        /// Set only by tree selection. Every category-level CanExecute predicate tests its
        /// ExternalCategoryId, so RefreshApiCommandStates has to run after each change.
        /// </summary>
        private CategoryItem? _selectedCategory;
        /// <summary>
        /// Commands that have CanExecute predicates are kept in fields so RefreshApiCommandStates
        /// can raise CanExecuteChanged on the same instances the view is bound to. They stay null
        /// until the view first reads the property, which is why every refresh call uses the
        /// null-conditional operator.
        /// </summary>
        private DelegateCommand? _getCategoryByIdCommand;
        private DelegateCommand? _getCompetitorsCommand;
        private DelegateCommand? _getSegmentByIdCommand;
        private DelegateCommand? _getSegmentRulesCommand;
        private DelegateCommand? _getSegmentsCommand;
        private DelegateCommand? _getVerificationRulesCommand;
        private DelegateCommand? _importCustomLayoutCommand;
        /// <summary>
        /// The same default text is assigned again in HandleTreeViewSelectionChanged whenever the
        /// selection clears or moves to a competition, so the strings have to stay identical.
        /// </summary>
        private string _selectedCategoryDisplay = "None - Select a category from the tree";
        private SegmentItem? _selectedSegment;
        private string _selectedSegmentDisplay = "None - Select a segment from the tree";
        private bool _isCategorySelected;
        private bool _isCompetitionSelected;
        private bool _isLoading;
        private bool _isSegmentSelected;
        private DelegateCommand? _saveApiKeyCommand;
        private DelegateCommand? _saveResultsApiKeyCommand;
        private string _statusText = "Ready";

        public string ApiKey
        {
            get => _apiKey;
            set
            {
                // SetProperty returns true only when the value actually changed, so CanSaveApiKey
                // is re-queried only then. A blank or whitespace-only key disables the save
                // button.
                if (SetProperty(ref _apiKey, value))
                {
                    _saveApiKeyCommand?.RaiseCanExecuteChanged();
                }
            }
        }

        public string ResultsApiKey
        {
            get => _resultsApiKey;
            set
            {
                // Same pattern as ApiKey, tied to the results-key save command and
                // CanSaveResultsApiKey.
                if (SetProperty(ref _resultsApiKey, value))
                {
                    _saveResultsApiKeyCommand?.RaiseCanExecuteChanged();
                }
            }
        }

        /// <summary>
        /// Assigned as a property rather than through the constructor. OnNavigatedTo,
        /// OnNavigatedFrom and several fetch methods call it without a null check, so it has to be
        /// set before the view is navigated to.
        /// </summary>
        public IEventAggregator EventAggregator { get; set; }
        /// <summary>
        /// Its LoadNations is called in the finally block of GetNationsAsync, after every attempted
        /// nations call.
        /// </summary>
        public INationProvider NationProvider { get; set; }

        /// <summary>
        /// IsNothingSelected, IsCategorySelected, IsSegmentSelected and IsCompetitionSelected are
        /// always assigned together, in OnNavigatedTo and in each branch of
        /// HandleTreeViewSelectionChanged, with exactly one of them true.
        /// </summary>
        public bool IsCategorySelected
        {
            get => _isCategorySelected;
            set => SetProperty(ref _isCategorySelected, value);
        }

        public bool IsCompetitionSelected
        {
            get => _isCompetitionSelected;
            set => SetProperty(ref _isCompetitionSelected, value);
        }

        /// <summary>
        /// Each standalone operation raises and lowers it. During Get All the steps run with
        /// ManageLoadingState false, so the flag stays true for the whole chain and is cleared only
        /// in GetAllAsync.
        /// </summary>
        public bool IsLoading
        {
            get => _isLoading;
            set => SetProperty(ref _isLoading, value);
        }

        public bool IsNothingSelected
        {
            get => _isNothingSelected;
            set => SetProperty(ref _isNothingSelected, value);
        }

        public bool IsSegmentSelected
        {
            get => _isSegmentSelected;
            set => SetProperty(ref _isSegmentSelected, value);
        }

        /// <summary>
        /// Computed on each read from the inherited PermissionProvider. It returns false when the
        /// provider or its dictionary is null or the UsFederation key is absent. Nothing stores the
        /// result, so the view learns of changes only through the RaisePropertyChanged calls in
        /// OnNavigatedTo and OnPermissionsLoaded.
        /// </summary>
        public bool IsUsFederationPermissionEnabled
        {
            get
            {
                if (PermissionProvider?.Permissions != null &&
                    PermissionProvider.Permissions.TryGetValue(ServiceContracts.Permissions.PermissionForFeatureDto.UsFederation, out var hasAccess))
                {
                    return hasAccess;
                }
                return false;
            }
        }

        public IRegionManager RegionManager { get; set; }

        public string ResponseText
        {
            get => _responseText;
            set => SetProperty(ref _responseText, value);
        }

        public string SegmentId
        {
            get => _segmentId;
            set => SetProperty(ref _segmentId, value);
        }

        public string SegmentIdRules
        {
            get => _segmentIdRules;
            set => SetProperty(ref _segmentIdRules, value);
        }

        public string SelectedCategoryDisplay
        {
            get => _selectedCategoryDisplay;
            set => SetProperty(ref _selectedCategoryDisplay, value);
        }

        /// <summary>
        /// Plain private property with no change notification. Command enablement follows it only
        /// through RefreshApiCommandStates.
        /// </summary>
        private SegmentItem? SelectedSegment
        {
            get => _selectedSegment;
            set => _selectedSegment = value;
        }

        public string SelectedSegmentDisplay
        {
            get => _selectedSegmentDisplay;
            set => SetProperty(ref _selectedSegmentDisplay, value);
        }

        public string StatusText
        {
            get => _statusText;
            set => SetProperty(ref _statusText, value);
        }

        /// <summary>
        /// Only the hub source and the API client come through the constructor. EventAggregator,
        /// NationProvider and RegionManager are set as properties after construction.
        /// </summary>
        public RestApiViewModel(IServiceFactory serviceFactory, IApiClient apiClient)
        {
            _lanrotroHub = serviceFactory.GetLanrotroHub();
            _apiClient = apiClient;
        }

        /// <summary>
        /// Returning true lets Prism reuse this instance on every navigation to the view. That is
        /// why fields such as _shownOperationDescriptions and the cached commands keep their state
        /// between visits.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext) => true;

        /// <summary>
        /// Undoes what OnNavigatedTo set up. Unsubscribing with the same method group removes the
        /// tree handler added there. Detaching PermissionsLoaded means the next visit's += does not
        /// leave two handlers attached.
        /// </summary>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            EventAggregator
                .GetEvent<TreeViewSelectionChangedEvent>()
                .Unsubscribe(HandleTreeViewSelectionChanged);

            NavigationHelper.RemoveCompetitionTree(RegionManager);

            if (PermissionProvider != null)
            {
                PermissionProvider.PermissionsLoaded -= OnPermissionsLoaded;
            }
        }

        /// <summary>
        /// Declared void by INavigationAware, so it is async void. The tree is added and events are
        /// subscribed before the first await, so selections made while the keys load are already
        /// handled.
        /// </summary>
        public async void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Show competition tree
            NavigationHelper.AddCompetitionTree(RegionManager, parameter: null);
            NavigationHelper.RemoveGlobalActions(RegionManager);

            EventAggregator.GetEvent<TreeViewSelectionChangedEvent>()
                .Subscribe(HandleTreeViewSelectionChanged);

            if (PermissionProvider != null)
            {
                PermissionProvider.PermissionsLoaded += OnPermissionsLoaded;
                RaisePropertyChanged(nameof(IsUsFederationPermissionEnabled));
            }

            // Each visit starts in the no-selection state until the tree publishes a selection.
            IsNothingSelected = true;
            IsCategorySelected = false;
            IsSegmentSelected = false;
            IsCompetitionSelected = false;

            // Use API key from navigation parameter if provided
            var apiKeyFromParameter = navigationContext.Parameters["ApiKey"] as string;
            // A non-empty ApiKey navigation parameter takes precedence over the stored key. It is
            // applied here and passed on as keepExistingApiKey so the database value cannot
            // overwrite it; the results key is still loaded from the database either way.
            if (!string.IsNullOrEmpty(apiKeyFromParameter))
            {
                ApiKey = apiKeyFromParameter;
            }

            // IsLoading covers only the key load. The category load that follows runs without
            // being awaited.
            IsLoading = true;
            try
            {
                await LoadApiKeyFromDatabaseAsync(keepExistingApiKey: !string.IsNullOrEmpty(apiKeyFromParameter));
            }
            finally
            {
                IsLoading = false;
            }

            // Not awaited: LoadCategoriesFromDatabaseAsync is async void, catches its own
            // exceptions and updates Categories and StatusText when the hub answers.
            LoadCategoriesFromDatabaseAsync();
        }

        /// <summary>
        /// Maps the tree's selection onto the category and segment used by the API commands. None
        /// and Competition clear both. Category sets the category and clears the segment. Segment
        /// sets both. Each handled branch ends with RefreshApiCommandStates. Combinations that
        /// match no branch, such as a Competition type with a null SelectedCompetition or a Segment
        /// without its category, return with the previous state untouched.
        /// </summary>
        private void HandleTreeViewSelectionChanged(SelectedCompetitionTreeItemChangedArgs args)
        {
            if (args == null)
            {
                return;
            }

            if (args.SelectedType == TreeViewSelectionTypes.None)
            {
                _selectedCategory = null;
                SelectedSegment = null;
                SelectedCategoryDisplay = "None - Select a category from the tree";
                SelectedSegmentDisplay = "None - Select a segment from the tree";
                StatusText = "No selection";
                IsNothingSelected = true;
                IsCategorySelected = false;
                IsSegmentSelected = false;
                IsCompetitionSelected = false;
                RefreshApiCommandStates();
                return;
            }

            if (args.SelectedType == TreeViewSelectionTypes.Competition && args.SelectedCompetition != null)
            {
                _selectedCategory = null;
                SelectedSegment = null;
                SelectedCategoryDisplay = "None - Select a category from the tree";
                SelectedSegmentDisplay = "None - Select a segment from the tree";
                StatusText = $"Selected competition: {args.SelectedCompetition.Name}";
                IsNothingSelected = false;
                IsCategorySelected = false;
                IsSegmentSelected = false;
                IsCompetitionSelected = true;
                RefreshApiCommandStates();
                return;
            }

            if (args.SelectedType == TreeViewSelectionTypes.Category && args.SelectedCategory != null)
            {
                // Finds the cached entry whose CategoryId equals the tree's ExternalCategoryId;
                // entries loaded from the database hold the same value in both ids. When no entry
                // matches, a new one is added, so later selections of this category reuse it.
                var category = Categories.FirstOrDefault(c => c.CategoryId == args.SelectedCategory.ExternalCategoryId);
                if (category == null)
                {
                    // Entries created here keep the tree's own Id in CategoryId and its external
                    // id in ExternalCategoryId. The API commands read only ExternalCategoryId.
                    category = new CategoryItem
                    {
                        CategoryId = args.SelectedCategory.Id,
                        ExternalCategoryId = args.SelectedCategory.ExternalCategoryId,
                        DisplayName = args.SelectedCategory.Name
                    };
                    Categories.Add(category);
                }

                _selectedCategory = category;
                SelectedSegment = null;
                SelectedCategoryDisplay = args.SelectedCategory.Name;
                SelectedSegmentDisplay = "None - Select a segment from the tree";
                StatusText = $"Selected category: {args.SelectedCategory.Name}";
                IsNothingSelected = false;
                IsCategorySelected = true;
                IsSegmentSelected = false;
                IsCompetitionSelected = false;
                RefreshApiCommandStates();
                return;
            }

            if (args.SelectedType == TreeViewSelectionTypes.Segment && args.SelectedSegment != null && args.SelectedCategory != null)
            {
                // Same lookup-or-add as the Category branch, so a segment selection also enables
                // the category-level commands for its parent category.
                var category = Categories.FirstOrDefault(c => c.CategoryId == args.SelectedCategory.ExternalCategoryId);
                if (category == null)
                {
                    category = new CategoryItem
                    {
                        CategoryId = args.SelectedCategory.Id,
                        ExternalCategoryId = args.SelectedCategory.ExternalCategoryId,
                        DisplayName = args.SelectedCategory.Name
                    };
                    Categories.Add(category);
                }

                _selectedCategory = category;
                // A new SegmentItem is built for every selection instead of being cached.
                // SegmentId holds the local id as text, which CanImportCustomLayoutFile parses
                // back to an int, while the segment API calls prefer ExternalSegmentId.
                var segment = new SegmentItem
                {
                    SegmentId = args.SelectedSegment.Id.ToString(),
                    ExternalSegmentId = args.SelectedSegment.ExternalSegmentId,
                    DisplayName = args.SelectedSegment.Name
                };
                SelectedSegment = segment;
                SelectedCategoryDisplay = args.SelectedCategory.Name;
                SelectedSegmentDisplay = args.SelectedSegment.Name;
                StatusText = $"Selected segment: {args.SelectedSegment.Name} in category: {args.SelectedCategory.Name}";
                IsNothingSelected = false;
                IsCategorySelected = false;
                IsSegmentSelected = true;
                IsCompetitionSelected = false;
                RefreshApiCommandStates();
            }
        }

        /// <summary>
        /// Permissions can arrive after navigation, so the computed flag is re-announced when they
        /// load.
        /// </summary>
        private void OnPermissionsLoaded(object? sender, EventArgs e)
        {
            RaisePropertyChanged(nameof(IsUsFederationPermissionEnabled));
        }

        // Async command
        public System.Windows.Input.ICommand SaveApiKeyCommand
        {
            // Created on first read and kept in the field so CanExecuteChanged can be raised on
            // this instance when ApiKey changes. SaveApiKeyAsync catches its own exceptions, so
            // the async lambda does not let them escape.
            get => _saveApiKeyCommand ??= new DelegateCommand(async () => await SaveApiKeyAsync(), CanSaveApiKey);
        }

        // Async command
        public System.Windows.Input.ICommand SaveResultsApiKeyCommand
        {
            // Same lazy, cached pattern, tied to CanSaveResultsApiKey.
            get => _saveResultsApiKeyCommand ??= new DelegateCommand(async () => await SaveResultsApiKeyAsync(), CanSaveResultsApiKey);
        }

        // Async commands
        public System.Windows.Input.ICommand GetAllCommand => new DelegateCommand(async () => await GetAllAsync());
        /// <summary>
        /// These getters build a new DelegateCommand on every read and have no CanExecute
        /// predicate, so they are always enabled. The bool results of the Get* methods are
        /// discarded here; only GetAllAsync uses them.
        /// </summary>
        public System.Windows.Input.ICommand GenerateCompetitionResultsFileCommand => new DelegateCommand(async () => await GenerateCompetitionResultsFileAsync());
        public System.Windows.Input.ICommand GetCompetitionsCommand => new DelegateCommand(async () => await GetCompetitionAsync());
        public System.Windows.Input.ICommand GetPersonsCommand => new DelegateCommand(async () => await GetPeopleAsync());
        public System.Windows.Input.ICommand GetTeamsCommand => new DelegateCommand(async () => await GetTeamsAsync());
        public System.Windows.Input.ICommand GetClubsCommand => new DelegateCommand(async () => await GetClubsAsync());
        public System.Windows.Input.ICommand GetElementsCommand => new DelegateCommand(async () => await GetElementsAsync());
        public System.Windows.Input.ICommand GetNationsCommand => new DelegateCommand(async () => await GetNationsAsync());
        public System.Windows.Input.ICommand GetOfficialsCommand => new DelegateCommand(async () => await GetOfficialsAsync());
        public System.Windows.Input.ICommand GetCategoriesCommand => new DelegateCommand(async () => await GetCategoriesAsync());
        
        public System.Windows.Input.ICommand GetCategoryByIdCommand
        {
            // Category and segment commands are cached like the save commands, so
            // RefreshApiCommandStates can re-query their predicates after a tree selection.
            get => _getCategoryByIdCommand ??= new DelegateCommand(async () => await GetCategoryByIdAsync(), CanGetCategoryById);
        }

        public System.Windows.Input.ICommand GetCompetitorsCommand
        {
            get => _getCompetitorsCommand ??= new DelegateCommand(async () => await GetCompetitorsAsync(), CanGetCompetitors);
        }
        
        public System.Windows.Input.ICommand GetVerificationRulesCommand
        {
            get => _getVerificationRulesCommand ??= new DelegateCommand(async () => await GetVerificationRulesAsync(), CanGetVerificationRules);
        }
        
        public System.Windows.Input.ICommand GetSegmentsCommand
        {
            get => _getSegmentsCommand ??= new DelegateCommand(async () => await GetSegmentsAsync(), CanGetSegments);
        }

        public System.Windows.Input.ICommand GetSegmentByIdCommand
        {
            get => _getSegmentByIdCommand ??= new DelegateCommand(async () => await GetSegmentByIdAsync(), CanGetSegmentById);
        }
        
        public System.Windows.Input.ICommand GetSegmentRulesCommand
        {
            get => _getSegmentRulesCommand ??= new DelegateCommand(async () => await GetSegmentRulesForSegmentAsync(), CanGetSegmentRules);
        }

        public System.Windows.Input.ICommand ImportCustomLayoutFileCommand
        {
            // Enabled only for a selected segment whose SegmentId parses as an int.
            // ImportCustomLayoutFileAsync checks the same predicate again before it opens the file
            // dialog.
            get => _importCustomLayoutCommand ??= new DelegateCommand(async () => await ImportCustomLayoutFileAsync(), CanImportCustomLayoutFile);
        }

        // Async command
        public System.Windows.Input.ICommand PingCommand => new DelegateCommand(async () => await TestConnectionAsync());

        /// <summary>
        /// keepExistingApiKey protects a key taken from the navigation parameter. The results key
        /// is replaced whenever the database returns a non-empty one. Empty stored values never
        /// clear either field. An unsuccessful response or any exception leaves both keys as they
        /// were, with no message to the user.
        /// </summary>
        private async Task LoadApiKeyFromDatabaseAsync(bool keepExistingApiKey = false)
        {
            try
            {
                var response = await _lanrotroHub.Invoke<GetApiKeyResponse>("GetApiKey");
                if (response.Success)
                {
                    // Only load API key if not already set from navigation parameter
                    if (!keepExistingApiKey && !string.IsNullOrEmpty(response.ApiKey))
                    {
                        ApiKey = response.ApiKey;
                    }
                    
                    // Always load results API key
                    if (!string.IsNullOrEmpty(response.ResultsApiKey))
                    {
                        ResultsApiKey = response.ResultsApiKey;
                    }
                }
            }
            catch (Exception)
            {
                // Silently fail - not critical
            }
        }

        /// <summary>
        /// async void, so no caller can await it. OnNavigatedTo, GetAllAsync and
        /// GetCompetitionAsync start it in the background. On success it replaces the whole cache.
        /// A "no competition" message counts as the normal empty state and only sets a status line.
        /// Other failures with a message show a dialog. Exceptions are caught here because no
        /// caller could observe them.
        /// </summary>
        private async void LoadCategoriesFromDatabaseAsync()
        {
            try
            {
                var response = await _lanrotroHub.Invoke<GetCategoriesFromDatabaseResponse>("GetCategoriesFromDatabase");
                
                if (response.Success && response.Categories != null)
                {
                    Categories.Clear();
                    foreach (var categoryDto in response.Categories)
                    {
                        // Database entries carry one id, copied into both CategoryId and
                        // ExternalCategoryId so the tree handler's lookup, which matches on the
                        // external id, finds them.
                        var categoryItem = new CategoryItem
                        {
                            CategoryId = categoryDto.CategoryId,
                            ExternalCategoryId = categoryDto.CategoryId,
                            DisplayName = categoryDto.DisplayName
                        };
                        Categories.Add(categoryItem);
                    }
                    StatusText = $"Loaded {Categories.Count} categories from database";
                }
                else
                {
                    // Check if it's the "no competition" case
                    var errorMessage = response.ErrorMessage ?? "Failed to load categories from database";
                    
                    // If it's a "no competition" error, show a silent status message (don't show error dialog)
                    if (errorMessage.Contains("No competition found") || errorMessage.Contains("Please call GetCompetition first"))
                    {
                        // This is expected when no competition has been imported yet
                        StatusText = "No competition data available. Import competition data first.";
                        Categories.Clear(); // Categories list is empty but not an error
                    }
                    else
                    {
                        // Only show error dialog for actual database/connection errors
                        StatusText = errorMessage;
                        // A dialog appears only when the server sent an error message. A failure
                        // with no message shows just the fallback status text.
                        if (!string.IsNullOrEmpty(response.ErrorMessage))
                        {
                            MessageBox?.ShowUserNotification("Load Categories Error", "Failed to load categories from database:\n\n" + response.ErrorMessage);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only show error for actual exceptions (connection issues, etc.)
                StatusText = $"Error loading categories: {ex.Message}";
                MessageBox?.ShowUserNotification("Load Categories Error", $"An error occurred while loading categories:\n\n{ex.Message}");
            }
        }

        /// <summary>
        /// CanExecute predicates. The key saves need non-whitespace text. Category commands need a
        /// selected category with an external id. Segment commands also need a selected segment.
        /// </summary>
        private bool CanSaveApiKey() => !string.IsNullOrWhiteSpace(ApiKey);
        private bool CanSaveResultsApiKey() => !string.IsNullOrWhiteSpace(ResultsApiKey);
        /// <summary>
        /// The null-conditional comparison is false both when no category is selected and when its
        /// ExternalCategoryId is null.
        /// </summary>
        private bool CanGetCategoryById() => _selectedCategory?.ExternalCategoryId != null;
        
        private bool CanGetCompetitors()
        {
            return _selectedCategory?.ExternalCategoryId != null;
        }
        
        private bool CanGetVerificationRules()
        {
            return _selectedCategory?.ExternalCategoryId != null;
        }
        private bool CanGetSegments() => _selectedCategory?.ExternalCategoryId != null;
        private bool CanGetSegmentById() => _selectedCategory?.ExternalCategoryId != null && SelectedSegment != null;
        private bool CanGetSegmentRules() => _selectedCategory?.ExternalCategoryId != null && SelectedSegment != null;
        /// <summary>
        /// The TryParse check keeps the int.Parse in ImportCustomLayoutFileAsync from throwing. For
        /// example, SegmentId "42" enables the command, while an empty or non-numeric value
        /// disables it.
        /// </summary>
        private bool CanImportCustomLayoutFile() => SelectedSegment != null && int.TryParse(SelectedSegment.SegmentId, out _);

        /// <summary>
        /// Has to run after any change to _selectedCategory or SelectedSegment, because neither
        /// raises a notification that DelegateCommand observes. Commands the view has not created
        /// yet are skipped; they evaluate their predicate when first built.
        /// </summary>
        private void RefreshApiCommandStates()
        {
            _getCategoryByIdCommand?.RaiseCanExecuteChanged();
            _getCompetitorsCommand?.RaiseCanExecuteChanged();
            _getVerificationRulesCommand?.RaiseCanExecuteChanged();
            _getSegmentsCommand?.RaiseCanExecuteChanged();
            _getSegmentByIdCommand?.RaiseCanExecuteChanged();
            _getSegmentRulesCommand?.RaiseCanExecuteChanged();
            _importCustomLayoutCommand?.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Asks the hub to build the results JSON, then lets the user choose where to save it, and
        /// writes response.JsonContent locally. There is no confirmation prompt, and ResponseText
        /// is replaced rather than appended to. A null response, an unsuccessful response and
        /// exceptions each set a failure status and show a dialog.
        /// </summary>
        private async Task GenerateCompetitionResultsFileAsync()
        {
            try
            {
                IsLoading = true;
                StatusText = "Generating competition results JSON...";

                // The request carries no fields, so the hub alone decides what the file contains.
                var request = new GenerateCompetitionResultsFileRequest();
                var response = await _lanrotroHub.Invoke<GenerateCompetitionResultsFileResponse>(
                    "GenerateCompetitionResultsFile",
                    request);

                if (response == null)
                {
                    StatusText = "Failed to generate competition results file";
                    ResponseText = "✗ No response received from the server.";
                    MessageBox?.ShowUserNotification("Generate Results Error", "No response received from the server.");
                    return;
                }

                if (!response.Success)
                {
                    StatusText = "Failed to generate competition results file";
                    ResponseText = $"✗ {response.ErrorMessage}";
                    MessageBox?.ShowUserNotification(
                        "Generate Results Error",
                        response.ErrorMessage ?? "Failed to generate competition results file.");
                    return;
                }

                var saveDialog = new SaveFileDialog
                {
                    Title = "Save Competition Results File",
                    Filter = "JSON files (*.json)|*.json|All files (*.*)|*.*",
                    DefaultExt = ".json",
                    FileName = response.FileName
                };

                // ShowDialog returns bool?. Comparing with true treats both false and null as
                // cancel, after which nothing is written and ResponseText keeps its previous text.
                if (saveDialog.ShowDialog() != true)
                {
                    StatusText = "Save cancelled";
                    return;
                }

                // Encoding.UTF8 writes a byte order mark at the start of the file. Write errors
                // such as a locked path are handled by the catch block below.
                File.WriteAllText(saveDialog.FileName, response.JsonContent, System.Text.Encoding.UTF8);

                StatusText = "Competition results file saved";
                // CategoryCount 1 gives "categor" plus "y"; 0 or 3 give "categories".
                ResponseText =
                    $"✓ Saved {response.CategoryCount} categor{(response.CategoryCount == 1 ? "y" : "ies")}, " +
                    $"{response.SegmentCount} segment(s), {response.AthleteCount} athlete result(s) to:\n{saveDialog.FileName}";

                MessageBox?.ShowUserNotification(
                    "Information",
                    $"Competition results file saved successfully " +
                    $"({response.CategoryCount} categor{(response.CategoryCount == 1 ? "y" : "ies")}, " +
                    $"{response.AthleteCount} athlete result(s)).");
            }
            catch (Exception ex)
            {
                StatusText = "Failed to generate competition results file";
                ResponseText = $"✗ {ex.Message}";
                MessageBox?.ShowUserNotification("Generate Results Error", $"An error occurred while generating the results file:\n\n{ex.Message}");
            }
            finally
            {
                IsLoading = false;
            }
        }

        /// <summary>
        /// Sends the key as typed to the hub for storage. On success only its last four characters
        /// are echoed into ResponseText.
        /// </summary>
        private async Task SaveApiKeyAsync()
        {
            try
            {
                IsLoading = true;
                StatusText = "Saving API Key to database via LanrotroHub...";

                var request = new SaveApiKeyRequest
                {
                    ApiKey = ApiKey
                };

                var response = await _lanrotroHub.Invoke<SaveApiKeyResponse>("SaveApiKey", request);

                if (response.Success)
                {
                    // Math.Max keeps Substring in range for short keys. For "abc" the start index
                    // is 0 and all three characters are shown; for "abcdef" the start is 2 and
                    // "cdef" is shown.
                    ResponseText = $"✓ {response.Message}\n\nAPI Key (last 4 chars): ...{ApiKey.Substring(Math.Max(0, ApiKey.Length - 4))}";
                    StatusText = "API Key saved successfully";
                }
                else
                {
                    ResponseText = $"✗ Error: {response.ErrorMessage}";
                    StatusText = "Failed to save API Key";
                    MessageBox?.ShowUserNotification("Save API Key Error", $"Failed to save API Key:\n\n{response.ErrorMessage ?? "Unknown error"}");
                }
            }
            catch (Exception ex)
            {
                ResponseText = $"✗ Error saving API Key: {ex.Message}";
                StatusText = "Failed to save API Key";
                MessageBox?.ShowUserNotification("Save API Key Error", $"An error occurred while saving the API Key:\n\n{ex.Message}");
            }
            finally
            {
                IsLoading = false;
            }
        }

        /// <summary>
        /// Mirrors SaveApiKeyAsync for the results key, with its own hub method, request type,
        /// messages and last-four echo.
        /// </summary>
        private async Task SaveResultsApiKeyAsync()
        {
            try
            {
                IsLoading = true;
                StatusText = "Saving results API key to database...";

                var request = new SaveResultsApiKeyRequest
                {
                    ResultsApiKey = ResultsApiKey
                };

                var response = await _lanrotroHub.Invoke<SaveResultsApiKeyResponse>("SaveResultsApiKey", request);

                if (response.Success)
                {
                    ResponseText = $"✓ {response.Message}\n\nResults API Key (last 4 chars): ...{ResultsApiKey.Substring(Math.Max(0, ResultsApiKey.Length - 4))}";
                    StatusText = "Results API key saved successfully";
                }
                else
                {
                    ResponseText = $"✗ Error: {response.ErrorMessage}";
                    StatusText = "Failed to save results API key";
                    MessageBox?.ShowUserNotification("Save Results API Key Error", $"Failed to save results API key:\n\n{response.ErrorMessage ?? "Unknown error"}");
                }
            }
            catch (Exception ex)
            {
                ResponseText = $"✗ Error saving results API key: {ex.Message}";
                StatusText = "Failed to save results API key";
                MessageBox?.ShowUserNotification("Save Results API Key Error", $"An error occurred while saving the results API key:\n\n{ex.Message}");
            }
            finally
            {
                IsLoading = false;
            }
        }

        /// <summary>
        /// Runs the whole import behind one confirmation. stepOptions suppress each step's own
        /// prompt, append every step's output to the shared ResponseText and leave IsLoading to
        /// this method. A step returns false only for authorization-like errors; any other failure
        /// is reported and the chain continues.
        /// </summary>
        private async Task GetAllAsync()
        {
            ShowOperationDescriptionIfFirstTime(
                "GetAll",
                "Retrieves all competition data from the LANROTRO API in sequence: Nations, Clubs, People, Teams, Elements, Competition, Officials, Categories, and for each category Competitors and Verification Rules. Segment scoringLayout is saved with the category segments.");

            if (!ConfirmApiCall("Get All"))
            {
                return;
            }

            try
            {
                IsLoading = true;
                StatusText = "Getting all competition data from LANROTRO API...";
                // Resets ResponseText to the run title so each step's output is appended beneath
                // it.
                ResponseText = "Get All";

                var stepOptions = new ApiCallOptions
                {
                    SkipConfirmation = true,
                    AppendToResponse = true,
                    ManageLoadingState = false
                };

                // Steps run in this order: competition, elements, nations, clubs, people, teams,
                // officials, categories. The || chain short-circuits, so the first false result
                // skips the remaining steps and the category loop.
                if (!await GetCompetitionAsync(stepOptions) ||
                    !await GetElementsAsync(stepOptions) ||
                    !await GetNationsAsync(stepOptions) ||
                    !await GetClubsAsync(stepOptions) ||
                    !await GetPeopleAsync(stepOptions) ||
                    !await GetTeamsAsync(stepOptions) ||
                    !await GetOfficialsAsync(stepOptions) ||
                    !await GetCategoriesAsync(stepOptions))
                {
                    AppendHubResponseLine(string.Empty);
                    AppendHubResponseLine("Get All aborted.");
                    return;
                }

                // Get categories from database
                var categoriesToProcess = await FetchCategoriesFromDatabaseAsync();

                // Reads the categories back from the database, so it runs after GetCategories has
                // stored them. An empty list, which FetchCategoriesFromDatabaseAsync returns on
                // any failure, skips the loop and the run still reports completed. Each category's
                // database id is sent as the API category id, and its DisplayName is used in the
                // titles.
                foreach (var category in categoriesToProcess)
                {
                    if (!await GetCompetitorsForCategoryAsync(category.CategoryId, category.DisplayName, stepOptions) ||
                        !await GetVerificationRulesForCategoryAsync(category.CategoryId, category.DisplayName, stepOptions))
                    {
                        AppendHubResponseLine(string.Empty);
                        AppendHubResponseLine("Get All aborted.");
                        return;
                    }
                }

                // On completion the cache reloads in the background and TreeViewNeedsUpdateEvent
                // asks the tree to rebuild. The published args carry only the Competition type,
                // with no competition object.
                AppendHubResponseLine(string.Empty);
                AppendHubResponseLine("Get All completed.");
                LoadCategoriesFromDatabaseAsync(); // Keep async to not block UI
                
                // Refresh the competition tree after successful Get All import
                EventAggregator?.GetEvent<TreeViewNeedsUpdateEvent>().Publish(new SelectedCompetitionTreeItemChangedArgs
                {
                    SelectedType = TreeViewSelectionTypes.Competition,
                    SelectedCompetition = null
                });
            }
            catch (Exception ex)
            {
                // Catches what escapes the steps, such as an exception while fetching the category
                // list; each step catches its own call exceptions.
                DisplayError("GetAll", ex);
            }
            finally
            {
                // The only place IsLoading is cleared during Get All, because every step ran with
                // ManageLoadingState false.
                IsLoading = false;
            }
        }

        /// <summary>
        /// Unlike LoadCategoriesFromDatabaseAsync, it returns the DTOs and leaves the cache and
        /// StatusText alone. A null response, a failure or a null list gives an empty list, while a
        /// thrown exception reaches the caller.
        /// </summary>
        private async Task<List<CategoryForUiDto>> FetchCategoriesFromDatabaseAsync()
        {
            // Get all categories from database
            var categoriesResponse = await _lanrotroHub.Invoke<GetCategoriesFromDatabaseResponse>("GetCategoriesFromDatabase");

            if (categoriesResponse?.Success == true && categoriesResponse.Categories != null)
            {
                return categoriesResponse.Categories;
            }

            return new List<CategoryForUiDto>();
        }

        /// <summary>
        /// Template shared by the list fetches. PrepareApiCall may show the description and ask for
        /// confirmation. A declined prompt returns true, meaning do not abort, because nothing was
        /// attempted. The result is false only when the response's error message or the exception
        /// text looks like an authorization failure, which is what GetAllAsync tests.
        /// </summary>
        private async Task<bool> GetCompetitionAsync(ApiCallOptions? options = null)
        {
            // Null options means a standalone button click: confirm, replace ResponseText and
            // manage IsLoading.
            options ??= new ApiCallOptions();
            if (!PrepareApiCall("GetCompetition", "Competition", "Calls GET /api/competition to retrieve competition details and save them to the database.", options))
            {
                return true;
            }

            try
            {
                BeginLoading(options);
                StatusText = "Getting competition from LANROTRO API...";
                BeginOperationResponse("Get Competition", options);

                var response = await _lanrotroHub.Invoke<GetCompetitionResponse>("GetCompetition");

                // The response holds a single competition, so the received count is 1 or 0.
                var receivedCount = response?.Competition != null ? 1 : 0;
                ReportOperationResult(response, receivedCount, "competition");
                
                // On success the category cache reloads in the background and a
                // TreeViewNeedsUpdateEvent asks the tree to rebuild.
                if (response?.Success == true)
                {
                    LoadCategoriesFromDatabaseAsync(); // Keep async
                    
                    // Refresh the competition tree after successful API call
                    EventAggregator?.GetEvent<TreeViewNeedsUpdateEvent>().Publish(new SelectedCompetitionTreeItemChangedArgs
                    {
                        SelectedType = TreeViewSelectionTypes.Competition,
                        SelectedCompetition = null
                    });
                }
                
                // Error popups appear here even during Get All because skipConfirmation is not
                // passed. Only the competitor and verification-rule steps suppress them.
                NotifyIfOperationFailed("Get Competition", response);
                return !ShouldAbortGetAllOnAuthFailure(response);
            }
            catch (Exception ex)
            {
                DisplayError("GetCompetition", ex);
                return !ShouldAbortGetAllOnAuthFailure(ex.Message);
            }
            finally
            {
                EndLoading(options);
            }
        }

        /// <summary>
        /// Same pattern as GetCompetitionAsync. On success only the tree is refreshed; the local
        /// category cache is not reloaded here.
        /// </summary>
        private async Task<bool> GetCategoriesAsync(ApiCallOptions? options = null)
        {
            options ??= new ApiCallOptions();
            if (!PrepareApiCall("GetCategories", "All Categories", "Calls GET /api/competition/categories to retrieve all categories and save them to the database.", options))
            {
                return true;
            }

            try
            {
                BeginLoading(options);
                StatusText = "Getting categories from LANROTRO API...";
                BeginOperationResponse("Get Categories", options);

                var response = await _lanrotroHub.Invoke<GetCategoriesResponse>("GetCategories");
                ReportOperationResult(response, response?.Categories?.Count ?? 0, "category");
                
                if (response?.Success == true)
                {
                    // Refresh the competition tree after successful API call
                    EventAggregator?.GetEvent<TreeViewNeedsUpdateEvent>().Publish(new SelectedCompetitionTreeItemChangedArgs
                    {
                        SelectedType = TreeViewSelectionTypes.Competition,
                        SelectedCompetition = null
                    });
                }
                
                NotifyIfOperationFailed("Get Categories", response);
                return !ShouldAbortGetAllOnAuthFailure(response);
            }
            catch (Exception ex)
            {
                DisplayError("GetCategories", ex);
                return !ShouldAbortGetAllOnAuthFailure(ex.Message);
            }
            finally
            {
                EndLoading(options);
            }
        }

        private async Task GetCategoryByIdAsync()
        {
            // Button-only fetch for the selected category, so it always confirms and manages
            // IsLoading itself. The guard repeats the CanExecute test and shows a validation
            // message instead of calling the hub.
            if (_selectedCategory == null || !_selectedCategory.ExternalCategoryId.HasValue)
            {
                ResponseText = "Error: Please select a category from the tree.";
                MessageBox?.ShowUserNotification("Validation Error", "Please select a category from the tree.");
                return;
            }

            ShowOperationDescriptionIfFirstTime(
                "GetCategoryById",
                "Calls GET /api/competition/categories/{id} to retrieve the selected category and save it to the database.");

            if (!ConfirmApiCall("Get Category Details"))
            {
                return;
            }

            // The external id is read after the confirmation dialog closes, so it reflects the
            // selection the user confirmed.
            var categoryId = _selectedCategory.ExternalCategoryId.Value;

            try
            {
                IsLoading = true;
                StatusText = $"Getting category {categoryId} from LANROTRO API...";

                BeginOperationResponse($"Get Category ({categoryId})");

                var request = new GetCategoryRequest
                {
                    CategoryId = categoryId
                };

                var response = await _lanrotroHub.Invoke<GetCategoryResponse>("GetCategory", request);
                var receivedCount = response?.Category != null ? 1 : 0;
                ReportOperationResult(response, receivedCount, "category");

                NotifyIfOperationFailed($"GetCategory({categoryId})", response);
            }
            catch (Exception ex)
            {
                DisplayError($"GetCategory({categoryId})", ex);
            }
            finally
            {
                IsLoading = false;
            }
        }

        // Async command
        private async Task GetCompetitorsAsync()
        {
            // Button entry point for competitors. It validates, shows the description once,
            // confirms, then delegates with no options, so the inner method sets and clears
            // IsLoading too and this finally clears it again. The returned abort flag is ignored.
            if (_selectedCategory == null || !_selectedCategory.ExternalCategoryId.HasValue)
            {
                var errorMessage = "Please select a category from the tree.";
                ResponseText = $"Error: {errorMessage}";
                MessageBox?.ShowUserNotification("Validation Error", errorMessage);
                return;
            }

            ShowOperationDescriptionIfFirstTime(
                "GetCompetitors",
                "Calls GET /api/competition/categories/{id}/competitors to retrieve competitors for the selected category and save them to the database.");

            if (!ConfirmApiCall("Get Competitors"))
            {
                return;
            }

            try
            {
                IsLoading = true;
                await GetCompetitorsForCategoryAsync(_selectedCategory.ExternalCategoryId.Value, _selectedCategory.DisplayName);
            }
            finally
            {
                IsLoading = false;
            }
        }

        private async Task GetVerificationRulesAsync()
        {
            // Same entry-point shape as GetCompetitorsAsync, delegating to
            // GetVerificationRulesForCategoryAsync with no options.
            if (_selectedCategory == null || !_selectedCategory.ExternalCategoryId.HasValue)
            {
                ResponseText = "Error: Please select a category from the tree.";
                MessageBox?.ShowUserNotification("Validation Error", "Please select a category from the tree.");
                return;
            }

            ShowOperationDescriptionIfFirstTime(
                "GetVerificationRules",
                "Calls GET /api/competition/categories/{id}/verificationRules to retrieve verification rules for the selected category.");

            if (!ConfirmApiCall("Get Verification Rules"))
            {
                return;
            }

            try
            {
                IsLoading = true;
                await GetVerificationRulesForCategoryAsync(_selectedCategory.ExternalCategoryId.Value, _selectedCategory.DisplayName);
            }
            finally
            {
                IsLoading = false;
            }
        }

        /// <summary>
        /// Shared by the competitors button and Get All. With Get All's options, a failure response
        /// shows no popup and an exception becomes one "Error:" line in the log, because both
        /// follow options.SkipConfirmation. With null options, popups and DisplayError are used
        /// instead.
        /// </summary>
        private async Task<bool> GetCompetitorsForCategoryAsync(int categoryId, string? categoryLabel = null, ApiCallOptions? options = null)
        {
            try
            {
                BeginLoading(options);
                StatusText = $"Getting competitors for category {categoryId} from LANROTRO API...";
                // The title includes the category name when one is given, so Get All's log shows
                // which category each block belongs to.
                BeginOperationResponse(FormatCategoryOperationTitle("Get Competitors", categoryLabel, categoryId), options);

                var request = new GetCompetitorsRequest
                {
                    CategoryId = categoryId
                };

                var response = await _lanrotroHub.Invoke<GetCompetitorsResponse>("GetCompetitors", request);
                ReportOperationResult(response, response?.Competitors?.Count ?? 0, "competitor");

                NotifyIfOperationFailed($"GetCompetitors({categoryId})", response, skipConfirmation: options?.SkipConfirmation == true);
                return !ShouldAbortGetAllOnAuthFailure(response);
            }
            catch (Exception ex)
            {
                if (options?.SkipConfirmation == true)
                {
                    AppendHubResponseLine($"Error: Get Competitors ({categoryId}) failed: {ex.Message}");
                }
                else
                {
                    DisplayError($"GetCompetitors({categoryId})", ex);
                }
                return !ShouldAbortGetAllOnAuthFailure(ex.Message);
            }
            finally
            {
                EndLoading(options);
                // Published after every attempt, successful or not, and regardless of options.
                EventAggregator.GetEvent<ResetModificationIndicatorEvent>().Publish(true);
            }
        }

        /// <summary>
        /// Same structure as GetCompetitorsForCategoryAsync, calling the hub method
        /// GetCategoryVerificationRules, without the modification indicator event.
        /// </summary>
        private async Task<bool> GetVerificationRulesForCategoryAsync(int categoryId, string? categoryLabel = null, ApiCallOptions? options = null)
        {
            try
            {
                BeginLoading(options);
                StatusText = $"Getting verification rules for category {categoryId} from LANROTRO API...";
                BeginOperationResponse(FormatCategoryOperationTitle("Get Verification Rules", categoryLabel, categoryId), options);

                var request = new GetVerificationRulesRequest
                {
                    CategoryId = categoryId
                };

                var response = await _lanrotroHub.Invoke<GetVerificationRulesResponse>("GetCategoryVerificationRules", request);
                ReportOperationResult(response, response?.VerificationRules?.Count ?? 0, "verification rule");

                NotifyIfOperationFailed($"GetCategoryVerificationRules({categoryId})", response, skipConfirmation: options?.SkipConfirmation == true);
                return !ShouldAbortGetAllOnAuthFailure(response);
            }
            catch (Exception ex)
            {
                if (options?.SkipConfirmation == true)
                {
                    AppendHubResponseLine($"Error: Get Verification Rules ({categoryId}) failed: {ex.Message}");
                }
                else
                {
                    DisplayError($"GetCategoryVerificationRules({categoryId})", ex);
                }
                return !ShouldAbortGetAllOnAuthFailure(ex.Message);
            }
            finally
            {
                EndLoading(options);
            }
        }

        /// <summary>
        /// Format category label as "{categoryName} ({categoryId})" for API Response display.
        /// Category name is stored in CategoryForUiDto.DisplayName when loading from database.
        /// </summary>
        private static string FormatCategoryOperationTitle(string operationName, string? categoryLabel, int categoryId)
        {
            // For example, ("Get Competitors", "Senior", 12) gives "Get Competitors - Senior
            // (12)"; a null or whitespace label gives "Get Competitors (12)".
            if (!string.IsNullOrWhiteSpace(categoryLabel))
            {
                return $"{operationName} - {categoryLabel} ({categoryId})";
            }

            return $"{operationName} ({categoryId})";
        }

        /// <summary>
        /// Same pattern as GetCompetitionAsync. Its finally block also publishes UpdateCacheEvent
        /// and ResetModificationIndicatorEvent after every attempted call, before IsLoading is
        /// lowered. A declined prompt returns before the try and publishes nothing.
        /// </summary>
        private async Task<bool> GetPeopleAsync(ApiCallOptions? options = null)
        {
            options ??= new ApiCallOptions();
            if (!PrepareApiCall("GetPeople", "People", "Calls GET /api/competition/people to retrieve all people and save them to the database.", options))
            {
                return true;
            }

            try
            {
                BeginLoading(options);
                StatusText = "Getting people from LANROTRO API...";
                BeginOperationResponse("Get People", options);

                var response = await _lanrotroHub.Invoke<GetPeopleResponse>("GetPeople");
                // "person" is turned into "people" by the special case in PluralizeEntity, e.g.
                // "12 people received".
                ReportOperationResult(response, response?.People?.Count ?? 0, "person");

                NotifyIfOperationFailed("Get People", response);
                return !ShouldAbortGetAllOnAuthFailure(response);
            }
            catch (Exception ex)
            {
                DisplayError("GetPeople", ex);
                return !ShouldAbortGetAllOnAuthFailure(ex.Message);
            }
            finally
            {
                EventAggregator.GetEvent<UpdateCacheEvent>().Publish(true);
                EventAggregator.GetEvent<ResetModificationIndicatorEvent>().Publish(true);
                EndLoading(options);
            }
        }

        /// <summary>
        /// Same pattern as GetCompetitionAsync, using the GetTeams hub method with no follow-up
        /// event.
        /// </summary>
        private async Task<bool> GetTeamsAsync(ApiCallOptions? options = null)
        {
            options ??= new ApiCallOptions();
            if (!PrepareApiCall("GetTeams", "Teams", "Calls GET /api/competition/teams to retrieve all teams and save them to the database.", options))
            {
                return true;
            }

            try
            {
                BeginLoading(options);
                StatusText = "Getting teams from LANROTRO API...";
                BeginOperationResponse("Get Teams", options);

                var response = await _lanrotroHub.Invoke<GetTeamsResponse>("GetTeams");
                ReportOperationResult(response, response?.Teams?.Count ?? 0, "team");

                NotifyIfOperationFailed("Get Teams", response);
                return !ShouldAbortGetAllOnAuthFailure(response);
            }
            catch (Exception ex)
            {
                DisplayError("GetTeams", ex);
                return !ShouldAbortGetAllOnAuthFailure(ex.Message);
            }
            finally
            {
                EndLoading(options);
            }
        }

        /// <summary>
        /// Same pattern as GetCompetitionAsync, using the GetClubs hub method with no follow-up
        /// event.
        /// </summary>
        private async Task<bool> GetClubsAsync(ApiCallOptions? options = null)
        {
            options ??= new ApiCallOptions();
            if (!PrepareApiCall("GetClubs", "Clubs", "Calls GET /api/competition/clubs to retrieve all clubs and save them to the database.", options))
            {
                return true;
            }

            try
            {
                BeginLoading(options);
                StatusText = "Getting clubs from LANROTRO API...";
                BeginOperationResponse("Get Clubs", options);

                var response = await _lanrotroHub.Invoke<GetClubsResponse>("GetClubs");
                ReportOperationResult(response, response?.Clubs?.Count ?? 0, "club");

                NotifyIfOperationFailed("Get Clubs", response);
                return !ShouldAbortGetAllOnAuthFailure(response);
            }
            catch (Exception ex)
            {
                DisplayError("GetClubs", ex);
                return !ShouldAbortGetAllOnAuthFailure(ex.Message);
            }
            finally
            {
                EndLoading(options);
            }
        }

        /// <summary>
        /// Same pattern as GetCompetitionAsync, using the GetElements hub method with no follow-up
        /// event.
        /// </summary>
        private async Task<bool> GetElementsAsync(ApiCallOptions? options = null)
        {
            options ??= new ApiCallOptions();
            if (!PrepareApiCall("GetElements", "Elements", "Calls GET /api/competition/elements to retrieve all elements and save them to the database.", options))
            {
                return true;
            }

            try
            {
                BeginLoading(options);
                StatusText = "Getting elements from LANROTRO API...";
                BeginOperationResponse("Get Elements", options);

                var response = await _lanrotroHub.Invoke<GetElementsResponse>("GetElements");
                ReportOperationResult(response, response?.Elements?.Count ?? 0, "element");

                NotifyIfOperationFailed("Get Elements", response);
                return !ShouldAbortGetAllOnAuthFailure(response);
            }
            catch (Exception ex)
            {
                DisplayError("GetElements", ex);
                return !ShouldAbortGetAllOnAuthFailure(ex.Message);
            }
            finally
            {
                EndLoading(options);
            }
        }

        private async Task ImportCustomLayoutFileAsync()
        {
            // Sends the text of a user-chosen JSON file, unparsed, to the hub together with the
            // segment's local id. There is no confirmation prompt, and ResponseText is replaced by
            // the operation title.
            if (!CanImportCustomLayoutFile())
            {
                MessageBox?.ShowUserNotification("Import Layout",
                    "Select a segment in the competition tree before importing a layout file.");
                return;
            }

            var dialog = new OpenFileDialog
            {
                Title = "Select full-custom layout JSON",
                Filter = "JSON files (*.json)|*.json|All files (*.*)|*.*",
                DefaultExt = ".json"
            };

            // GetValueOrDefault turns a null dialog result into false, so closing and cancelling
            // both return without changing any state.
            if (!dialog.ShowDialog().GetValueOrDefault())
            {
                return;
            }

            try
            {
                IsLoading = true;
                StatusText = "Importing custom layout...";
                BeginOperationResponse("Import Layout File");

                // Reading inside the try sends a missing or unreadable file to DisplayError.
                var jsonContent = File.ReadAllText(dialog.FileName);
                // Parsing relies on the CanImportCustomLayoutFile check at the top of the method.
                var segmentId = int.Parse(SelectedSegment!.SegmentId);
                var request = new ImportCustomLayoutRequest
                {
                    SegmentId = segmentId,
                    JsonContent = jsonContent
                };

                var response = await _lanrotroHub.Invoke<ImportCustomLayoutResponse>("ImportCustomLayout", request);
                if (response == null)
                {
                    StatusText = "Failed to import layout";
                    AppendHubResponseLine("No response received from the server.");
                    MessageBox?.ShowUserNotification("Import Layout Error", "No response received from the server.");
                    return;
                }

                // The layout counts as one received item only when the hub reports success, so a
                // failure logs "0 layouts received".
                ReportOperationResult(response, response.Success ? 1 : 0, "layout");
                if (response.Success)
                {
                    // Uses the local display name when the hub returns no segment name.
                    StatusText = $"Layout imported for {response.SegmentName ?? SelectedSegment.DisplayName}";
                    MessageBox?.ShowUserNotification("Import Layout",
                        $"Layout saved on segment '{response.SegmentName ?? SelectedSegment.DisplayName}'. " +
                        "Select/resend the segment so FSK-Score-Webserver can pull it.");
                }
                else
                {
                    StatusText = "Failed to import layout";
                    NotifyIfOperationFailed("Import Layout File", response);
                }
            }
            catch (Exception ex)
            {
                DisplayError("ImportCustomLayout", ex);
            }
            finally
            {
                IsLoading = false;
            }
        }

        private async Task<bool> GetNationsAsync(ApiCallOptions? options = null)
        {
            options ??= new ApiCallOptions();
            // Same pattern as GetCompetitionAsync, using the GetNations hub method.
            if (!PrepareApiCall("GetNations", "Nations", "Calls GET /api/competition/nations to retrieve all nations and save them to the database.", options))
            {
                return true;
            }

            try
            {
                BeginLoading(options);
                StatusText = "Getting nations from LANROTRO API...";
                BeginOperationResponse("Get Nations", options);

                var response = await _lanrotroHub.Invoke<GetNationsResponse>("GetNations");
                ReportOperationResult(response, response?.Nations?.Count ?? 0, "nation");

                NotifyIfOperationFailed("Get Nations", response);
                return !ShouldAbortGetAllOnAuthFailure(response);
            }
            catch (Exception ex)
            {
                DisplayError("GetNations", ex);
                return !ShouldAbortGetAllOnAuthFailure(ex.Message);
            }
            finally
            {
                // The provider reloads after every attempted call, successful or not. A declined
                // prompt returns before the try and skips this.
                NationProvider.LoadNations();
                EndLoading(options);
            }
        }

        private async Task<bool> GetOfficialsAsync(ApiCallOptions? options = null)
        {
            options ??= new ApiCallOptions();
            // Same pattern as GetCompetitionAsync, using the GetOfficials hub method with no
            // follow-up event.
            if (!PrepareApiCall("GetOfficials", "Officials", "Calls GET /api/competition/officials to retrieve all officials and save them to the database.", options))
            {
                return true;
            }

            try
            {
                BeginLoading(options);
                StatusText = "Getting officials from LANROTRO API...";
                BeginOperationResponse("Get Officials", options);

                var response = await _lanrotroHub.Invoke<GetOfficialsResponse>("GetOfficials");
                ReportOperationResult(response, response?.Officials?.Count ?? 0, "official");

                NotifyIfOperationFailed("Get Officials", response);
                return !ShouldAbortGetAllOnAuthFailure(response);
            }
            catch (Exception ex)
            {
                DisplayError("GetOfficials", ex);
                return !ShouldAbortGetAllOnAuthFailure(ex.Message);
            }
            finally
            {
                EndLoading(options);
            }
        }

        // Async command
        private async Task GetSegmentsAsync()
        {
            // Fetches segments for the selected category. The received count is the length of the
            // returned list, or 0 when it is null.
            if (_selectedCategory == null || !_selectedCategory.ExternalCategoryId.HasValue)
            {
                ResponseText = "Error: Please select a category from the tree.";
                MessageBox?.ShowUserNotification("Validation Error", "Please select a category from the tree.");
                return;
            }

            ShowOperationDescriptionIfFirstTime(
                "GetSegments",
                "Calls GET /api/competition/categories/{id}/segments to retrieve segments for the selected category and save them to the database.");

            if (!ConfirmApiCall("Get Segments"))
            {
                return;
            }

            var categoryId = _selectedCategory.ExternalCategoryId.Value;

            try
            {
                IsLoading = true;
                StatusText = $"Getting segments for category {categoryId} from LANROTRO API...";

                BeginOperationResponse($"Get Segments ({categoryId})");

                var request = new GetSegmentsRequest
                {
                    CategoryId = categoryId
                };

                var response = await _lanrotroHub.Invoke<GetSegmentsResponse>("GetSegments", request);
                ReportOperationResult(response, response?.Segments?.Count ?? 0, "segment");

                NotifyIfOperationFailed($"GetSegments({categoryId})", response);
            }
            catch (Exception ex)
            {
                DisplayError($"GetSegments({categoryId})", ex);
            }
            finally
            {
                IsLoading = false;
            }
        }

        private async Task GetSegmentByIdAsync()
        {
            // Needs both a category and a segment.
            if (_selectedCategory == null || !_selectedCategory.ExternalCategoryId.HasValue ||
                SelectedSegment == null)
            {
                ResponseText = "Error: Please select a segment from the tree.";
                MessageBox?.ShowUserNotification("Validation Error", "Please select a segment from the tree.");
                return;
            }

            ShowOperationDescriptionIfFirstTime(
                "GetSegmentById",
                "Calls GET /api/competition/categories/{catId}/segments/{segId} to retrieve the selected segment and save it to the database.");

            if (!ConfirmApiCall("Get Segment Details"))
            {
                return;
            }

            var categoryId = _selectedCategory.ExternalCategoryId.Value;
            // Prefers the external segment id and falls back to the local id text. For example, a
            // null ExternalSegmentId with SegmentId "42" sends "42".
            var segmentId = SelectedSegment.ExternalSegmentId ?? SelectedSegment.SegmentId;

            try
            {
                IsLoading = true;
                StatusText = $"Getting segment {segmentId} for category {categoryId} from LANROTRO API...";

                BeginOperationResponse($"Get Segment ({categoryId}, {segmentId})");

                var request = new GetSegmentRequest
                {
                    CategoryId = categoryId,
                    SegmentId = segmentId
                };

                var response = await _lanrotroHub.Invoke<GetSegmentResponse>("GetSegment", request);
                var receivedCount = response?.Segment != null ? 1 : 0;
                ReportOperationResult(response, receivedCount, "segment");

                NotifyIfOperationFailed($"GetSegment({categoryId}, {segmentId})", response);
            }
            catch (Exception ex)
            {
                DisplayError($"GetSegment({categoryId}, {segmentId})", ex);
            }
            finally
            {
                IsLoading = false;
            }
        }

        private async Task GetSegmentRulesForSegmentAsync()
        {
            // Takes the same inputs as GetSegmentByIdAsync but calls GetSegmentRules.
            if (_selectedCategory == null || !_selectedCategory.ExternalCategoryId.HasValue ||
                SelectedSegment == null)
            {
                ResponseText = "Error: Please select a segment from the tree.";
                MessageBox?.ShowUserNotification("Validation Error", "Please select a segment from the tree.");
                return;
            }

            ShowOperationDescriptionIfFirstTime(
                "GetSegmentRules",
                "Calls GET /api/competition/categories/{catId}/segments/{segId} to retrieve segment rules for the selected segment.");

            if (!ConfirmApiCall("Get Segment Rules"))
            {
                return;
            }

            var categoryId = _selectedCategory.ExternalCategoryId.Value;
            // Same external-first choice of segment id as GetSegmentByIdAsync.
            var segmentId = SelectedSegment.ExternalSegmentId ?? SelectedSegment.SegmentId;

            try
            {
                IsLoading = true;
                StatusText =
                    $"Getting segment rules for segment {segmentId} in category {categoryId} from LANROTRO API...";

                BeginOperationResponse($"Get Segment Rules ({categoryId}, {segmentId})");

                var request = new GetSegmentRulesRequest
                {
                    CategoryId = categoryId,
                    SegmentId = segmentId
                };

                var response = await _lanrotroHub.Invoke<GetSegmentRulesResponse>("GetSegmentRules", request);
                // SegmentRules is one object, so 1 or 0 is reported as received.
                var receivedCount = response?.SegmentRules != null ? 1 : 0;
                ReportOperationResult(response, receivedCount, "segment rule");

                NotifyIfOperationFailed($"GetSegmentRules({categoryId}, {segmentId})", response);
            }
            catch (Exception ex)
            {
                DisplayError($"GetSegmentRules({categoryId}, {segmentId})", ex);
            }
            finally
            {
                IsLoading = false;
            }
        }

        // Async command
        private async Task TestConnectionAsync()
        {
            // Bypasses the hub and tests the direct API client with the key currently in the
            // field, whether or not it has been saved. The result string is shown verbatim, and
            // only an ordinal "Connection successful" prefix counts as success; any other text
            // counts as failure.
            try
            {
                IsLoading = true;
                StatusText = "Testing LANROTRO API connection...";

                // Set API key from view model
                _apiClient.SetApiKey(ApiKey);

                var result = await _apiClient.TestConnectionAsync();
                ResponseText = result;
                StatusText = result.StartsWith("Connection successful", StringComparison.Ordinal)
                    ? "LANROTRO API connection successful"
                    : "LANROTRO API connection failed";
            }
            catch (Exception ex)
            {
                DisplayError("TestConnection", ex);
            }
            finally
            {
                IsLoading = false;
            }
        }

        /// <summary>
        /// A missing MessageBox service yields false, so every confirmable call is cancelled rather
        /// than run without asking.
        /// </summary>
        private bool ConfirmApiCall(string buttonName)
        {
            return MessageBox?.AskUserConfirmation("Confirm API Call", $"Make {buttonName} call to API?") ?? false;
        }

        /// <summary>
        /// Returns false only when the user declines. The description is appended on first use even
        /// when confirmation is skipped, so Get All logs each step's description once.
        /// </summary>
        private bool PrepareApiCall(string operationKey, string buttonName, string description, ApiCallOptions? options)
        {
            ShowOperationDescriptionIfFirstTime(operationKey, description);

            if (options?.SkipConfirmation == true)
            {
                return true;
            }

            return ConfirmApiCall(buttonName);
        }

        private void ShowOperationDescriptionIfFirstTime(string operationKey, string description)
        {
            // HashSet.Add returns false for a key already present, which is how repeated
            // descriptions are skipped.
            if (!_shownOperationDescriptions.Add(operationKey))
            {
                return;
            }

            AppendHubResponseLine(description);
        }

        /// <summary>
        /// Replaces instead of appends when ResponseText is empty or still the placeholder. When
        /// BeginOperationResponse appends onto the placeholder, the empty line first replaces it
        /// with "", then the title finds "" and replaces it, leaving only the title with no blank
        /// first line.
        /// </summary>
        private void AppendHubResponseLine(string line)
        {
            if (string.IsNullOrEmpty(ResponseText) || ResponseText.StartsWith("Click any button above", StringComparison.Ordinal))
            {
                ResponseText = line;
                return;
            }

            ResponseText = $"{ResponseText}\n{line}";
        }

        /// <summary>
        /// Appending keeps earlier steps' output for Get All. Otherwise the title replaces whatever
        /// was shown, starting a fresh log for a single button.
        /// </summary>
        private void BeginOperationResponse(string operationTitle, ApiCallOptions? options = null)
        {
            if (options?.AppendToResponse == true)
            {
                AppendHubResponseLine(string.Empty);
                AppendHubResponseLine(operationTitle);
            }
            else
            {
                ResponseText = operationTitle;
            }
        }

        private void BeginLoading(ApiCallOptions? options)
        {
            // Null options count as ManageLoadingState true, the same as a standalone call.
            if (options?.ManageLoadingState ?? true)
            {
                IsLoading = true;
            }
        }

        private void EndLoading(ApiCallOptions? options)
        {
            if (options?.ManageLoadingState ?? true)
            {
                IsLoading = false;
            }
        }

        /// <summary>
        /// Writes a summary of a hub response under the current title and sets StatusText. For
        /// example, 5 clubs received with SavedCount 0, Success and FailedSaveCount 0 logs "5 clubs
        /// received" and "5 clubs updated/inserted in the Database". SavedCount 3 with
        /// FailedSaveCount 2 logs the 3 as updated/inserted and "2 clubs failed to save". A null
        /// response logs only the received line.
        /// </summary>
        private void ReportOperationResult(Response? response, int receivedCount, string entitySingular)
        {
            AppendHubResponseLine($"{receivedCount} {PluralizeEntity(entitySingular, receivedCount)} received");

            if (response == null)
            {
                return;
            }

            // A positive SavedCount from the hub takes precedence. The received count stands in as
            // the saved figure only on a success with nothing failed.
            if (response.SavedCount > 0)
            {
                AppendHubResponseLine($"{response.SavedCount} {PluralizeEntity(entitySingular, response.SavedCount)} updated/inserted in the Database");
            }
            else if (response.Success && receivedCount > 0 && response.FailedSaveCount == 0)
            {
                AppendHubResponseLine($"{receivedCount} {PluralizeEntity(entitySingular, receivedCount)} updated/inserted in the Database");
            }

            if (response.FailedSaveCount > 0)
            {
                AppendHubResponseLine($"{response.FailedSaveCount} {PluralizeEntity(entitySingular, response.FailedSaveCount)} failed to save");
            }

            if (response.Warnings != null)
            {
                foreach (var warning in response.Warnings.Where(w => !string.IsNullOrWhiteSpace(w)))
                {
                    AppendHubResponseLine($"Warning: {warning}");
                }
            }

            if (!string.IsNullOrEmpty(response.ErrorMessage))
            {
                AppendHubResponseLine($"Error: {response.ErrorMessage}");
            }

            AppendMissingDependenciesToResponse(response);
            ShowApiCompatibilityWarningIfNeeded(response);
            // Success with no error message and no warnings, null or empty, is the only case that
            // reads "completed successfully". A failed response with no message still reads "with
            // warnings".
            StatusText = response.Success && string.IsNullOrEmpty(response.ErrorMessage) && (response.Warnings == null || !response.Warnings.Any())
                ? "Operation completed successfully"
                : "Operation completed with warnings";
        }

        private static bool ShouldAbortGetAllOnAuthFailure(Response? response)
        {
            // Decides whether Get All stops. A null response or empty message never stops it.
            return ShouldAbortGetAllOnAuthFailure(response?.ErrorMessage);
        }

        private static bool ShouldAbortGetAllOnAuthFailure(string? errorMessage)
        {
            if (string.IsNullOrEmpty(errorMessage))
            {
                return false;
            }

            // Case-insensitive substring tests: any message containing "Unauthorized", the
            // key-not-configured text, or the digits 401 anywhere, such as "HTTP 401", returns
            // true.
            return errorMessage.IndexOf("LANROTRO API key not configured", StringComparison.OrdinalIgnoreCase) >= 0 ||
                   errorMessage.IndexOf("401", StringComparison.OrdinalIgnoreCase) >= 0 ||
                   errorMessage.IndexOf("Unauthorized", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        private void AppendMissingDependenciesToResponse(Response response)
        {
            // Lists each dependency type with its missing ids, capped at ten per type. For
            // example, 13 ids print the first ten followed by "... and 3 more".
            if (response?.MissingDependencies == null || !response.MissingDependencies.Any())
            {
                return;
            }

            AppendHubResponseLine("Missing dependencies:");
            foreach (var dependency in response.MissingDependencies)
            {
                var dependencyType = dependency.Key;
                var missingIds = dependency.Value;
                var count = missingIds.Count;

                if (count <= 10)
                {
                    AppendHubResponseLine($"• Missing {dependencyType}(s): {string.Join(", ", missingIds)}");
                }
                else
                {
                    AppendHubResponseLine($"• Missing {dependencyType}(s): {string.Join(", ", missingIds.Take(10))} ... and {count - 10} more");
                }
            }
        }

        private void NotifyIfOperationFailed(string operationName, Response? response, bool skipConfirmation = false)
        {
            // Shows a popup for a failed or error-carrying response. It stays silent when
            // skipConfirmation is set, when the response is null, and on Success with no error
            // message even if warnings exist. Missing dependencies are added with the same ten-id
            // cap as in the log.
            if (skipConfirmation || response == null || (response.Success && string.IsNullOrEmpty(response.ErrorMessage)))
            {
                return;
            }

            // Combine error message and dependency information
            var errorMessage = $"Error calling {operationName}:\n\n{response.ErrorMessage ?? "Operation failed"}";
            if (response.MissingDependencies != null && response.MissingDependencies.Any())
            {
                errorMessage += "\n\n" + string.Join("\n", response.MissingDependencies.Select(dep =>
                {
                    var depType = dep.Key;
                    var missingIds = dep.Value;
                    var count = missingIds.Count;
                    
                    if (count <= 10)
                    {
                        return $"Missing {depType}(s): {string.Join(", ", missingIds)}";
                    }
                    else
                    {
                        return $"Missing {depType}(s): {string.Join(", ", missingIds.Take(10))} ... and {count - 10} more";
                    }
                }));
            }

            MessageBox?.ShowUserNotification("Warning", errorMessage);
        }
        
        private static string PluralizeEntity(string entityName, int count)
        {
            // Rules apply in order. Count 1 keeps the word. "person" becomes "people". A trailing
            // y becomes "ies" ("category" gives "categories"). s, x, z, ch or sh add "es".
            // Anything else adds "s" ("verification rule" gives "verification rules"). Count 0
            // uses the plural, e.g. "0 competitors".
            if (count == 1)
            {
                return entityName;
            }

            if (string.Equals(entityName, "person", StringComparison.OrdinalIgnoreCase))
            {
                return "people";
            }

            if (entityName.EndsWith("y", StringComparison.OrdinalIgnoreCase))
            {
                return entityName.Substring(0, entityName.Length - 1) + "ies";
            }

            if (entityName.EndsWith("s", StringComparison.OrdinalIgnoreCase) ||
                entityName.EndsWith("x", StringComparison.OrdinalIgnoreCase) ||
                entityName.EndsWith("z", StringComparison.OrdinalIgnoreCase) ||
                entityName.EndsWith("ch", StringComparison.OrdinalIgnoreCase) ||
                entityName.EndsWith("sh", StringComparison.OrdinalIgnoreCase))
            {
                return entityName + "es";
            }

            return entityName + "s";
        }
        
        private void DisplayResponse(string methodName, object response)
        {
            // Serialize the response to JSON
            var jsonResponse = JsonConvert.SerializeObject(response, Formatting.Indented);

            // Update Response text
            ResponseText = $"Method: LanrotroHub.{methodName}\n\n{jsonResponse}";

            if (response is Response standardResponse)
            {
                if (!standardResponse.Success || !string.IsNullOrEmpty(standardResponse.ErrorMessage))
                {
                    var errorMessage = standardResponse.ErrorMessage ?? "Operation failed";
                    StatusText = $"Failed to call {methodName}";
                    
                    // Combine error message and dependency information in a single popup
                    var errorMessageWithDeps = $"Error calling {methodName}:\n\n{errorMessage}";
                    if (standardResponse.MissingDependencies != null && standardResponse.MissingDependencies.Any())
                    {
                        errorMessageWithDeps += "\n\nMissing Dependencies:\n";
                        foreach (var dep in standardResponse.MissingDependencies)
                        {
                            var depType = dep.Key;
                            var missingIds = dep.Value;
                            var count = missingIds.Count;
                            
                            if (count <= 10)
                            {
                                errorMessageWithDeps += $"• Missing {depType}(s): {string.Join(", ", missingIds)}\n";
                            }
                            else
                            {
                                errorMessageWithDeps += $"• Missing {depType}(s): {string.Join(", ", missingIds.Take(10))} ... and {count - 10} more\n";
                            }
                        }
                        errorMessageWithDeps += "\nPlease import the missing dependencies first to ensure complete data.";
                    }
                    
                    MessageBox?.ShowUserNotification("Warning", errorMessageWithDeps);
                }
                else
                {
                    StatusText = $"Successfully called {methodName}";
                }
                ShowApiCompatibilityWarningIfNeeded(standardResponse);
            }
            else
            {
                StatusText = $"Successfully called {methodName}";
            }
        }

        private void ShowApiCompatibilityWarningIfNeeded(Response? response)
        {
            // Shown whenever the response carries a non-blank compatibility warning, whatever its
            // success flag.
            if (response == null || string.IsNullOrWhiteSpace(response.ApiCompatibilityWarning))
            {
                return;
            }

            MessageBox?.ShowUserNotification("LANROTRO API compatibility", response.ApiCompatibilityWarning);
        }
        
        private void ShowSuccessMessage(string entityName, int count, Response? response = null)
        {
            // Builds an import summary popup; a count of 0 shows nothing. Its pluralization has no
            // "person" rule and calls EndsWith without a comparison argument, so "person" becomes
            // "persons" here.
            if (count == 0)
            {
                return;
            }

            string message;
            if (count == 1)
            {
                message = $"Successfully imported {count} {entityName}";
            }
            else
            {
                string pluralName;
                if (entityName.EndsWith("y"))
                {
                    pluralName = entityName.Substring(0, entityName.Length - 1) + "ies";
                }
                else if (entityName.EndsWith("s") || entityName.EndsWith("x") || entityName.EndsWith("z") ||
                         entityName.EndsWith("ch") || entityName.EndsWith("sh"))
                {
                    pluralName = entityName + "es";
                }
                else
                {
                    pluralName = entityName + "s";
                }
                message = $"Successfully imported {count} {pluralName}";
            }
            
            // Add missing dependencies information if present
            if (response?.MissingDependencies != null && response.MissingDependencies.Any())
            {
                message += "\n\nMissing Dependencies:\n";
                foreach (var dep in response.MissingDependencies)
                {
                    var dependencyType = dep.Key;
                    var missingIds = dep.Value;
                    var missingCount = missingIds.Count;
                    
                    if (missingCount <= 10)
                    {
                        // Show all IDs if 10 or fewer
                        message += $"• Missing {dependencyType}(s): {string.Join(", ", missingIds)}\n";
                    }
                    else
                    {
                        // Show first 10 IDs and indicate there are more
                        message += $"• Missing {dependencyType}(s): {string.Join(", ", missingIds.Take(10))} ... and {missingCount - 10} more\n";
                    }
                }
                message += "\nPlease import the missing dependencies first to ensure complete data.";
            }

            MessageBox?.ShowUserNotification("Import Successful", message);
        }

        private void ShowCompetitionImportMessage(GetCompetitionResponse response)
        {
            // Builds the competition import popup from the name and the category and segment
            // counts. For example, two categories with 3 and 2 segments give "2 categories" and "5
            // segments"; categories whose Segments is null add nothing. The title becomes "Import
            // Completed with Warnings" when ErrorMessage is non-empty.
            if (response?.Competition == null)
            {
                return;
            }

            // The Competition property is a CompetitionDto, but we need LanrotroCompetitionDto
            // We'll deserialize from JSON to get the competition name and counts
            var competitionName = "Competition";
            var categoryCount = 0;
            var segmentCount = 0;
            try
            {
                // Round-trips through JSON to read the response as LanrotroCompetitionDto. Any
                // failure keeps the default name and zero counts.
                var competitionJson = JsonConvert.SerializeObject(response.Competition);
                var competition = JsonConvert.DeserializeObject<LanrotroCompetitionDto>(competitionJson);
                if (competition != null)
                {
                    if (!string.IsNullOrEmpty(competition.Name))
                    {
                        competitionName = competition.Name;
                    }
                    if (competition.Categories != null)
                    {
                        categoryCount = competition.Categories.Count;
                        segmentCount = competition.Categories.Where(c => c.Segments != null).Sum(c => c.Segments.Count);
                    }
                }
            }
            catch
            {
                // If deserialization fails, use default name
            }

            var message = $"Successfully imported competition: {competitionName}";
            
            // Add detailed information about what was imported
            if (categoryCount > 0 || segmentCount > 0)
            {
                message += "\n\nImported:";
                if (categoryCount > 0)
                {
                    message += $"\n• {categoryCount} categor{(categoryCount == 1 ? "y" : "ies")}";
                }
                if (segmentCount > 0)
                {
                    message += $"\n• {segmentCount} segment{(segmentCount == 1 ? "" : "s")}";
                }
            }
            
            // Add error message if present
            if (!string.IsNullOrEmpty(response.ErrorMessage))
            {
                message += $"\n\nErrors occurred during import:\n";
                message += response.ErrorMessage;
            }
            
            // Add missing dependencies information if present
            if (response.MissingDependencies != null && response.MissingDependencies.Any())
            {
                message += "\n\nMissing Dependencies:\n";
                foreach (var dep in response.MissingDependencies)
                {
                    var dependencyType = dep.Key;
                    var missingIds = dep.Value;
                    var missingCount = missingIds.Count;
                    
                    if (missingCount <= 10)
                    {
                        message += $"• Missing {dependencyType}(s): {string.Join(", ", missingIds)}\n";
                    }
                    else
                    {
                        message += $"• Missing {dependencyType}(s): {string.Join(", ", missingIds.Take(10))} ... and {missingCount - 10} more\n";
                    }
                }
                message += "\nPlease import the missing dependencies first to ensure complete data.";
            }

            var title = string.IsNullOrEmpty(response.ErrorMessage) ? "Import Successful" : "Import Completed with Warnings";
            MessageBox?.ShowUserNotification(title, message);
        }

        private void DisplayError(string methodName, Exception ex)
        {
            // Puts the message and stack trace into ResponseText, replacing any log built so far,
            // while the popup shows only the message.
            var errorMessage = ex.Message;
            var stackTrace = ex.StackTrace;

            var errorText = $"Error calling LanrotroHub.{methodName}:\n{errorMessage}\n\nStack Trace:\n{stackTrace}";
            ResponseText = errorText;
            StatusText = $"Failed to call {methodName}";

            // Show user-visible notification
            var userMessage = $"An error occurred while calling {methodName}.\n\n{errorMessage}";
            MessageBox?.ShowUserNotification("Warning", userMessage);
        }

        /// <summary>
        /// The defaults describe a single button click: confirm, replace ResponseText and manage
        /// IsLoading. GetAllAsync flips all three.
        /// </summary>
        private sealed class ApiCallOptions
        {
            public bool AppendToResponse { get; set; }
            public bool SkipConfirmation { get; set; }
            public bool ManageLoadingState { get; set; } = true;
        }
    }
}
