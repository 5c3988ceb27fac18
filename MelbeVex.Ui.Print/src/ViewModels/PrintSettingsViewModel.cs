/*
 * Backs a settings page for the list tool and the PDF client output. On navigation to it, the view
 * model subscribes to GlobalActionsSettings, loads list tool settings from the print hub and PDF
 * client output from local settings, and leaves edit mode. Actions from that event count only in
 * edit mode: Save writes both sets back, and any other action reloads and discards edits. Both end
 * by leaving edit mode and publishing EnableEditMode. The folder command updates one of two output
 * paths through a folder browser dialog.
 */
namespace MelbeVex.Ui.Print.ViewModels {
    using System;
    using System.IO;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Input;
    using DevExpress.Mvvm;
    using Helper;
    using Infrastructure.BasicComponents;
    using Infrastructure.Config;
    using Infrastructure.Events;
    using Infrastructure.Permissions;
    using Prism.Commands;
    using Prism.Events;
    using Prism.Regions;
    using ServiceContracts;
    using ServiceContracts.Print;
    using ServiceContracts.SignalR;

    public class PrintSettingsViewModel : ViewModelBase, INavigationAware {
        #region Fields

        private readonly IHubProxy _printHub;
        private bool _isEditMode;
        private ListToolSettingsResponse _listToolSettings;
        private PdfClientOutput _pdfClientOutput;
        private bool _showListToolPathSelector;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Leaves _printHub and the commands null; the other constructor chains to it.
        /// EventAggregator and PdfClientSettings are settable properties that must be assigned
        /// before navigation.
        /// </summary>
        public PrintSettingsViewModel() { }

        public PrintSettingsViewModel(IServiceFactory factory, IConfigurationWrapper configurationWrapper) : this() {
            EnableEditMode = new Prism.Commands.DelegateCommand(HandleEnableEditMode);
            _printHub          = factory.GetPrintHub();
            CommandFolderSelection = new AutoCanExecuteCommand<PathType?>(ShowFolderSelectionDialog);
            // Evaluated once at construction, so a later change in remote connection does not show
            // or hide the selector.
            ShowListToolPathSelector = configurationWrapper.IsRemoteConnected();
        }

        #endregion Constructors

        #region Properties

        public ICommand CommandFolderSelection { get; }
        public Prism.Commands.DelegateCommand EnableEditMode { get; }
        public IEventAggregator EventAggregator { get; set; }
        protected virtual IFolderBrowserDialogService FolderBrowserDialogService => GetService<IFolderBrowserDialogService>();

        public bool IsEditMode {
            get => _isEditMode;

            set {
                _isEditMode = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Read fresh on each access, with no change notification. If the StListtool variable is
        /// unset, the path is null and File.Exists returns false.
        /// </summary>
        public bool IsListToolAvailable => File.Exists(Environment.GetEnvironmentVariable("StListtool"));

        public ListToolSettingsResponse ListToolSettings {
            get => _listToolSettings;

            set {
                _listToolSettings = value;
                RaisePropertyChanged();
            }
        }

        public PdfClientOutput PdfClientOutputValues {
            get => _pdfClientOutput;

            set {
                _pdfClientOutput = value;
                RaisePropertyChanged();
            }
        }

        public IPdfClientSettings PdfClientSettings { get; set; }
        public IPermissionProvider PermissionProvider { get; set; }

        public bool ShowListToolPathSelector {
            get => _showListToolPathSelector;

            set {
                _showListToolPathSelector = value;
                RaisePropertyChanged();
            }
        }

        #endregion Properties

        #region Methods

        public bool IsNavigationTarget(NavigationContext navigationContext) { return true; }

        /// <summary>
        /// Leaving the page stops it from reacting to global save or reload actions.
        /// </summary>
        public void OnNavigatedFrom(NavigationContext navigationContext) {
            EventAggregator.GetEvent<GlobalActionsSettings>()
                           .Unsubscribe(ActionCalled);
        }

        /// <summary>
        /// Subscribes before loading, and the load ends with HandleDisableEditMode, so each arrival
        /// starts with fresh values outside edit mode.
        /// </summary>
        public async void OnNavigatedTo(NavigationContext navigationContext) {
            EventAggregator.GetEvent<GlobalActionsSettings>()
                           .Subscribe(ActionCalled);
            await LoadSettings();
        }

        /// <summary>
        /// Cancelling the dialog returns the start path, so the setting keeps its value.
        /// </summary>
        public string ProcessFolderSelection(string startPath) {
            FolderBrowserDialogService.StartPath = startPath;
            return FolderBrowserDialogService.ShowDialog() ? FolderBrowserDialogService.ResultPath : startPath;
        }

        /// <summary>
        /// The nested path setter raises no notification on this class, so the whole settings
        /// object is announced as changed. A null type and any other PathType value change nothing.
        /// </summary>
        public void ShowFolderSelectionDialog(PathType? type) {
            if (!type.HasValue) {
                return;
            }

            switch (type.Value) {
                case PathType.ListToolOutputPath:
                    ListToolSettings.ListToolOutputPath = ProcessFolderSelection(ListToolSettings.ListToolOutputPath);
                    RaisePropertyChanged("ListToolSettings");
                    break;

                case PathType.PdfOutputPath:
                    PdfClientOutputValues.PdfClientOutputPath =
                        ProcessFolderSelection(PdfClientOutputValues.PdfClientOutputPath);
                    RaisePropertyChanged("PdfClientOutputValues");
                    break;
            }
        }

        /// <summary>
        /// CommandManager is asked to re-query can-execute on the dispatcher so bound buttons
        /// update after edit mode ends. When Application.Current is null, this step is skipped.
        /// </summary>
        protected virtual void HandleDisableEditMode() {
            IsEditMode = false;
            EventAggregator.GetEvent<EnableEditMode>()
                           .Publish(IsEditMode);
            Application.Current?.Dispatcher?.Invoke(CommandManager.InvalidateRequerySuggested);
        }

        /// <summary>
        /// A repeated enable returns early, so EnableEditMode is published only on the transition
        /// into edit mode.
        /// </summary>
        protected virtual void HandleEnableEditMode() {
            if (IsEditMode) {
                return;
            }

            IsEditMode = true;
            EventAggregator.GetEvent<EnableEditMode>()
                           .Publish(IsEditMode);
        }

        /// <summary>
        /// Outside edit mode every action is ignored. Save persists, and every other action type
        /// reloads and discards unsaved edits.
        /// </summary>
        private async void ActionCalled(ActionType obj) {
            if (!IsEditMode) {
                return;
            }

            if (obj == ActionType.Save) {
                await SaveListToolSettings();
            } else {
                await LoadSettings();
            }
        }

        private async Task LoadSettings() {
            ListToolSettings = await _printHub.Invoke<ListToolSettingsResponse>("GetListToolSettings", new Request());
            PdfClientOutputValues = PdfClientSettings.ReadPdfClientSettings();
            HandleDisableEditMode();
        }

        /// <summary>
        /// The hub's answer replaces ListToolSettings, so the page shows what was stored. The PDF
        /// client output is then written locally.
        /// </summary>
        private async Task SaveListToolSettings() {
            ListToolSettings = await _printHub.Invoke<ListToolSettingsResponse>("SaveListToolSettings", ListToolSettings);
            PdfClientSettings.WritePdfClientSettings(_pdfClientOutput);
            HandleDisableEditMode();
        }

        #endregion Methods
    }
}
