/*
 * Runs three actions on the selected segment through the federation hub: sending its results,
 * generating a results file to save locally, and importing results from a local JSON file. A tree
 * selection event stores the segment and re-evaluates the commands. The permission provider's
 * loaded event recomputes the feature flag. Each command sets its busy flag before awaiting the
 * hub and clears it in finally. The commands observe those flags, so they switch on and off
 * without manual refreshes. Every outcome is reported through the settable message box.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using Microsoft.Win32;
using Prism.Commands;
using Prism.Events;
using ServiceContracts.Events.Segments;
using ServiceContracts.Permissions;
using ServiceContracts.SignalR;
using ServiceContracts.Lanrotro;
using DevExpress.Mvvm;
using DelegateCommand = Prism.Commands.DelegateCommand;
using MelbeVex.Ui.Infrastructure;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.Permissions;
using MelbeVex.Ui.RunSegment.Properties;
using Newtonsoft.Json;

namespace MelbeVex.Ui.RunSegment.ViewModels.PostSegment
{
    /// <summary>
    /// Sends, imports and exports a segment's results through the federation hub; every command
    /// needs the permission flag and a selected segment.
    /// </summary>
    public class PostSegmentSendResultsViewModel: ViewModelBase
    {
        /// <summary>
        /// Used both to subscribe to tree selection changes and to publish the parsed preview of an
        /// imported file.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Obtained once in the constructor; every command calls a hub method on it by name, with
        /// the segment id in the request.
        /// </summary>
        private readonly IHubProxy _lanrotroHub;
        /// <summary>
        /// Busy flags: each is set before a hub call and cleared in finally, and the commands
        /// re-evaluate when any of them changes.
        /// </summary>
        private Boolean _isGeneratingResultsFile;
        private Boolean _isImportingResults;
        private Boolean _isSendingResults;
        /// <summary>
        /// Starts false, so every command stays disabled until a provider reports the permission.
        /// </summary>
        private Boolean _isUsFederationSegmentResultsEnabled;
        private IPermissionProvider _permissionProvider;
        /// <summary>
        /// Null until a tree selection arrives. Each handler checks it again before reading its Id.
        /// </summary>
        private SegmentDto _selectedSegment;

        public DelegateCommand CommandGenerateResultsFile { get; }

        public DelegateCommand CommandImportResults { get; }

        public DelegateCommand CommandSendResults { get; }

        public Boolean IsGeneratingResultsFile
        {
            get => _isGeneratingResultsFile;
            private set
            {
                _isGeneratingResultsFile = value;
                RaisePropertyChanged();
                // The overlay's visibility and text depend on this flag, so they are raised along
                // with it.
                NotifyLanrotroResultsOverlay();
            }
        }

        public Boolean IsImportingResults
        {
            get => _isImportingResults;
            // Unlike the other two busy flags, this setter does not raise the overlay properties.
            private set
            {
                _isImportingResults = value;
                RaisePropertyChanged();
            }
        }

        public Boolean IsSendingResults
        {
            get => _isSendingResults;
            private set
            {
                _isSendingResults = value;
                RaisePropertyChanged();
                NotifyLanrotroResultsOverlay();
            }
        }

        public Boolean IsUsFederationSegmentResultsEnabled
        {
            get => _isUsFederationSegmentResultsEnabled;
            // Only RefreshUsFederationSegmentResultsPermission assigns this, and all three
            // commands observe it.
            private set
            {
                _isUsFederationSegmentResultsEnabled = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Importing does not show the overlay; only sending or generating a file does.
        /// </summary>
        public Boolean IsLanrotroResultsOverlayVisible => IsSendingResults || IsGeneratingResultsFile;

        /// <summary>
        /// Assigning null also sets the flag to false, because the refresh finds no permissions.
        /// </summary>
        public IPermissionProvider PermissionProvider
        {
            get => _permissionProvider;
            set
            {
                // Unsubscribes from the previous provider so a replaced provider no longer updates
                // this view model.
                if (_permissionProvider != null)
                    _permissionProvider.PermissionsLoaded -= OnPermissionsLoaded;

                _permissionProvider = value;

                if (_permissionProvider != null)
                    _permissionProvider.PermissionsLoaded += OnPermissionsLoaded;

                // The flag is recomputed right away because permissions may already be loaded when
                // the provider is set.
                RefreshUsFederationSegmentResultsPermission();
            }
        }

        /// <summary>
        /// Every handler uses this for errors and results, including the error shown inside catch.
        /// </summary>
        public IPrismMessageBox PrismMessageBox { get; set; }

        public String LanrotroResultsOverlayStatusText
        {
            get
            {
                // Sending takes precedence over generating when both flags are set.
                if (IsSendingResults)
                    return Resources.SendingResults;

                if (IsGeneratingResultsFile)
                    return Resources.GeneratingResultsFileProgress;

                // Neither flag is set, which is also when IsLanrotroResultsOverlayVisible is
                // false.
                return String.Empty;
            }
        }

        public PostSegmentSendResultsViewModel(IEventAggregator eventAggregator, IServiceFactory serviceFactory)
        {
            _eventAggregator = eventAggregator;
            _lanrotroHub = serviceFactory.GetLanrotroHub();

            // ObservesProperty re-runs the CanExecute predicate whenever the named property raises
            // PropertyChanged. This is why each flag setter calls RaisePropertyChanged.
            CommandSendResults = new DelegateCommand(OnSendResults, CanSendResults)
                .ObservesProperty(() => IsSendingResults)
                .ObservesProperty(() => IsGeneratingResultsFile)
                .ObservesProperty(() => IsUsFederationSegmentResultsEnabled);

            CommandImportResults = new DelegateCommand(OnImportResults, CanImportResults)
                .ObservesProperty(() => IsImportingResults)
                .ObservesProperty(() => IsUsFederationSegmentResultsEnabled);

            CommandGenerateResultsFile = new DelegateCommand(OnGenerateResultsFile, CanGenerateResultsFile)
                .ObservesProperty(() => IsGeneratingResultsFile)
                .ObservesProperty(() => IsSendingResults)
                .ObservesProperty(() => IsUsFederationSegmentResultsEnabled);

            // The handler receives a null segment when nothing is selected, and that disables
            // every command.
            _eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(OnSelectionChanged);
        }

        /// <summary>
        /// Generating and sending are blocked while either one runs, so they never overlap each
        /// other; importing is guarded only against itself.
        /// </summary>
        private Boolean CanGenerateResultsFile() =>
            IsUsFederationSegmentResultsEnabled && _selectedSegment != null && !IsGeneratingResultsFile && !IsSendingResults;

        /// <summary>
        /// Importing does not check the sending or generating flags, so it can run while either of
        /// them is in progress.
        /// </summary>
        private Boolean CanImportResults() =>
            IsUsFederationSegmentResultsEnabled && _selectedSegment != null && !IsImportingResults;

        private Boolean CanSendResults() =>
            IsUsFederationSegmentResultsEnabled && _selectedSegment != null && !IsSendingResults && !IsGeneratingResultsFile;

        /// <summary>
        /// Both overlay properties are computed and have no setters, so the flag setters must raise
        /// their change notifications here.
        /// </summary>
        private void NotifyLanrotroResultsOverlay()
        {
            RaisePropertyChanged(nameof(IsLanrotroResultsOverlayVisible));
            RaisePropertyChanged(nameof(LanrotroResultsOverlayStatusText));
        }

        /// <summary>
        /// The async void handler catches every exception itself, so a failure cannot escape to the
        /// dispatcher, and finally always clears the busy flag.
        /// </summary>
        private async void OnGenerateResultsFile()
        {
            if (_selectedSegment == null)
                return;

            // Setting this before the await disables the command at once, so a second click cannot
            // start a parallel request.
            IsGeneratingResultsFile = true;

            try
            {
                var request = new GenerateSegmentResultsFileRequest
                {
                    SegmentId = _selectedSegment.Id
                };

                // The method name string must match the hub method on the server; a mismatch
                // surfaces as an exception and is caught below.
                var response = await _lanrotroHub.Invoke<GenerateSegmentResultsFileResponse>(
                    "GenerateSegmentResultsFile", request);

                if (response == null)
                {
                    PrismMessageBox.ShowUserNotification(Infrastructure.Properties.Properties.Error,
                        "No response received from the server.");
                    return;
                }

                if (!response.Success)
                {
                    PrismMessageBox.ShowUserNotification(Infrastructure.Properties.Properties.Error,
                        response.ErrorMessage ?? "Failed to generate results file.");
                    return;
                }

                // The dialog proposes the file name the server returned.
                var saveDialog = new SaveFileDialog
                {
                    Title = "Save Category Results File",
                    Filter = "JSON files (*.json)|*.json|All files (*.*)|*.*",
                    DefaultExt = ".json",
                    FileName = response.FileName
                };

                // A cancelled save dialog ends quietly with no message, and the generated content
                // is discarded.
                if (saveDialog.ShowDialog() != true)
                    return;

                // An existing file at the chosen path is overwritten. Encoding.UTF8 writes a byte
                // order mark before the content.
                File.WriteAllText(saveDialog.FileName, response.JsonContent, Encoding.UTF8);

                PrismMessageBox.ShowUserNotification(Infrastructure.Properties.Properties.Information,
                    $"Category results file saved successfully ({response.SegmentCount} segment(s), {response.AthleteCount} athlete result(s)).");
            }
            catch (Exception ex)
            {
                PrismMessageBox.ShowUserNotification(Infrastructure.Properties.Properties.Error,
                    $"An error occurred while generating the results file: {ex.Message}");
            }
            finally
            {
                // Finally also runs after the early returns, for example a null response or a
                // cancelled save dialog, so the flag is always cleared.
                IsGeneratingResultsFile = false;
            }
        }

        private async void OnImportResults()
        {
            if (_selectedSegment == null)
                return;

            // The file is chosen before the busy flag is set, so a cancelled dialog leaves the
            // flag and the command untouched.
            var openDialog = new OpenFileDialog
            {
                Title = "Select Segment Results JSON File",
                Filter = "JSON files (*.json)|*.json|All files (*.*)|*.*",
                DefaultExt = ".json"
            };

            if (openDialog.ShowDialog() != true)
                return;

            IsImportingResults = true;

            try
            {
                // A read failure, such as a missing or locked file, is caught below before any
                // preview is published.
                var jsonContent = File.ReadAllText(openDialog.FileName);

                // The parsed file is published for display before the server import runs, so the
                // grid shows the file's contents even if the server call fails afterwards.
                var preview = JsonConvert.DeserializeObject<LanrotroSegmentResultPackageDto>(jsonContent);
                // Malformed JSON throws during deserialization and is caught below, so the server
                // import never runs. JSON that deserializes to null publishes nothing, but the
                // import still proceeds.
                if (preview != null)
                    _eventAggregator.GetEvent<ImportedSegmentResultsEvent>().Publish(preview);

                var request = new ImportSegmentResultsRequest
                {
                    SegmentId = _selectedSegment.Id,
                    JsonContent = jsonContent
                };

                // The raw file text is sent unchanged, not the parsed object.
                var response = await _lanrotroHub.Invoke<ImportSegmentResultsResponse>("ImportSegmentResults", request);

                if (response == null)
                {
                    PrismMessageBox.ShowUserNotification(Infrastructure.Properties.Properties.Error,
                        "No response received from the server.");
                    return;
                }

                // A successful import shows no notification; only failures are reported.
                if (!response.Success)
                {
                    PrismMessageBox.ShowUserNotification(Infrastructure.Properties.Properties.Error,
                        response.ErrorMessage ?? "Failed to import results.");
                }
            }
            catch (Exception ex)
            {
                PrismMessageBox.ShowUserNotification(Infrastructure.Properties.Properties.Error,
                    $"An error occurred while importing the results: {ex.Message}");
            }
            finally
            {
                IsImportingResults = false;
            }
        }

        /// <summary>
        /// Permissions may load after the provider is assigned, so each load recomputes the flag.
        /// </summary>
        private void OnPermissionsLoaded(object sender, EventArgs e) =>
            RefreshUsFederationSegmentResultsPermission();

        private void OnSelectionChanged(SelectedCompetitionTreeItemChangedArgs args)
        {
            // Assigning null here makes every CanExecute predicate return false.
            _selectedSegment = args.SelectedSegment;
            // The commands depend on _selectedSegment, which is not an observed property, so they
            // must be refreshed by hand.
            CommandSendResults.RaiseCanExecuteChanged();
            CommandImportResults.RaiseCanExecuteChanged();
            CommandGenerateResultsFile.RaiseCanExecuteChanged();
        }

        private async void OnSendResults()
        {
            if (_selectedSegment == null)
                return;

            // Because this flag disables both sending and generating, neither command can start
            // while a send is awaited.
            IsSendingResults = true;

            try
            {
                var request = new SendSegmentResultsRequest
                {
                    SegmentId = _selectedSegment.Id
                };

                var response = await _lanrotroHub.Invoke<SendSegmentResultsResponse>("SendSegmentResults", request);

                if (response == null)
                {
                    PrismMessageBox.ShowUserNotification(Infrastructure.Properties.Properties.Error,
                        "No response received from the server.");
                    return;
                }

                // The server's own message is preferred; the fixed texts are used only when the
                // response carries none.
                if (response.Success)
                {
                    PrismMessageBox.ShowUserNotification(Infrastructure.Properties.Properties.Information,
                        response.Message ?? "Results sent successfully.");
                }
                else
                {
                    PrismMessageBox.ShowUserNotification(Infrastructure.Properties.Properties.Error,
                        response.ErrorMessage ?? "Failed to send results.");
                }
            }
            catch (Exception ex)
            {
                PrismMessageBox.ShowUserNotification(Infrastructure.Properties.Properties.Error,
                    $"An error occurred while sending the results: {ex.Message}");
            }
            finally
            {
                // Clearing the flag also hides the overlay, unless a file is still being
                // generated.
                IsSendingResults = false;
            }
        }

        private void RefreshUsFederationSegmentResultsPermission()
        {
            // For example, a permissions dictionary that maps UsFederationSegmentResults to true
            // enables the commands. One without that key, or a null dictionary, leaves the value
            // false.
            var hasPermission = false;
            // Missing permissions, or a missing entry for this feature, both count as not
            // permitted.
            if (_permissionProvider?.Permissions != null &&
                _permissionProvider.Permissions.TryGetValue(PermissionForFeatureDto.UsFederationSegmentResults, out var p))
                hasPermission = p;

            IsUsFederationSegmentResultsEnabled = hasPermission;
            // The commands also re-evaluate here, so their state follows the recomputed flag even
            // when its value is unchanged.
            CommandSendResults.RaiseCanExecuteChanged();
            CommandImportResults.RaiseCanExecuteChanged();
            CommandGenerateResultsFile.RaiseCanExecuteChanged();
        }
    }
}
