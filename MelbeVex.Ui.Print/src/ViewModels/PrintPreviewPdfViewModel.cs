/*
 * Backs a PDF preview screen. It receives generated PDF responses through ProcessPdfEvent, copies
 * their version, correction, flags, texts and resize mode into bindable properties, and turns the
 * PDF bytes into an in-memory stream for the document viewer. Generate sends the edited values to
 * the print hub's ReCreatePdf and republishes the answer through the same event, so the preview
 * refreshes by the same path it was first filled. Distribute sends the current PDF to the hub's
 * SendPdf, and Print passes it to the print distribution service. These three commands read _pdf,
 * so a ProcessPdfEvent must have arrived before they run.
 */
namespace MelbeVex.Ui.Print.ViewModels {
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows.Input;
    using DevExpress.Mvvm;
    using DevExpress.Xpf.Core.Native;
    using DevExpress.Xpf.DocumentViewer;
    using MelbeVex.Ui.Infrastructure.Interfaces;
    using MelbeVex.Ui.Print.Events;
    using MelbeVex.Ui.Print.Helper;
    using Prism.Events;
    using ServiceContracts;
    using ServiceContracts.Print;
    using ServiceContracts.SignalR;

    public class PrintPreviewPdfViewModel: ViewModelBase {
        #region Fields

        private readonly IEventAggregator _eventAggregator;
        private readonly IHubProxy _printHub;
        /// <summary>
        /// The viewer starts in FitToWidth; the zoom in and zoom out commands switch it to Custom
        /// so that ZoomFactor takes effect.
        /// </summary>
        private ZoomMode? _zoomMode = DevExpress.Xpf.DocumentViewer.ZoomMode.FitToWidth;
        private string _comment;
        private string _correction;
        private bool _isRevised;
        private bool _isTest;
        private ListToolSettingsResponse _listToolSettings;
        private string _message;
        private CreatePdfResponse _pdf;
        private PdfClientOutput _pdfClientSettings;
        private Stream _pdfDocument;
        private PrintApproach _printApproach;
        private ReportResizeBy _resizeBy;
        private string _version;
        /// <summary>
        /// Starts at 0 and is only changed through the ZoomFactor setter; the getter substitutes 1
        /// when IsNotNumber reports it as not a number.
        /// </summary>
        private double _zoomFactor;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// PdfChanged is subscribed here, so any ProcessPdfEvent published after construction lands
        /// in this instance. StreamWrapper, PdfClientSettings and PdfPrintDistribution are public
        /// settable properties that PdfChanged, LoadSettings and OnPrint use, so they must be
        /// assigned before those run. NumberOfCopies starts at 1 so a print without editing it
        /// prints one copy.
        /// </summary>
        public PrintPreviewPdfViewModel(IServiceFactory factory, IEventAggregator eventAggregator) {
            _eventAggregator = eventAggregator;
            _eventAggregator.GetEvent<ProcessPdfEvent>()
                            .Subscribe(PdfChanged);
            _printHub = factory.GetPrintHub();
            NumberOfCopies = 1;
            CreateCommands();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// CommandDistribute and CommandGenerate are expression-bodied, so every read builds a new
        /// DelegateCommand. The remaining commands are created once in CreateCommands.
        /// </summary>
        public ICommand CommandDistribute => new DevExpress.Mvvm.DelegateCommand(HandleDistributeEvent);
        public ICommand CommandGenerate => new DevExpress.Mvvm.DelegateCommand(HandleGenerateEvent);
        public ICommand CommandLoaded { get; private set; }
        public ICommand CommandPrint { get; private set; }
        public ICommand CommandZoomFitToView { get; private set; }
        public ICommand CommandZoomIn { get; private set; }
        public ICommand CommandZoomOut { get; private set; }

        public string Comment {
            get => _comment;

            set {
                _comment = value;
                RaisePropertyChanged();
            }
        }

        public string Correction {
            get => _correction;

            set {
                _correction = value;
                RaisePropertyChanged();
            }
        }

        public IDialogService DialogService => GetService<IDialogService>();
        public IFileWrapper FileWrapper { get; set; }
        public bool IsFontResizeable { get; set; }

        public bool IsRevised {
            get => _isRevised;

            set {
                _isRevised = value;
                RaisePropertyChanged();
            }
        }

        public bool IsTest {
            get => _isTest;

            set {
                _isTest = value;
                RaisePropertyChanged();
            }
        }

        public ListToolSettingsResponse ListToolSettings {
            get => _listToolSettings;

            set {
                _listToolSettings = value;
                RaisePropertyChanged();
            }
        }

        public string Message {
            get => _message;

            set {
                _message = value;
                RaisePropertyChanged();
            }
        }

        public int NumberOfCopies { get; set; }
        public IPdfClientSettings PdfClientSettings { get; set; }

        /// <summary>
        /// Setting this to null drops the viewer's current stream; HandleGenerateEvent does this
        /// before asking the hub for a new PDF.
        /// </summary>
        public Stream PdfDocument {
            get => _pdfDocument;

            set {
                _pdfDocument = value;
                RaisePropertyChanged();
            }
        }

        public IPdfPrintDistribution PdfPrintDistribution { get; set; }

        public PrintApproach PrintApproach {
            get => _printApproach;

            set {
                _printApproach = value;
                RaisePropertyChanged();
            }
        }

        public ReportResizeBy ResizeBy {
            get => _resizeBy;

            set {
                _resizeBy = value;
                RaisePropertyChanged();
            }
        }

        public IStreamWrapper StreamWrapper { get; set; }

        public string Version {
            get => _version;

            set {
                _version = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Returns the stored factor unless IsNotNumber flags it, then 1. The zoom commands read
        /// and write through this property, so they work from 1 in that case.
        /// </summary>
        public double ZoomFactor {
            get {
                if (!_zoomFactor.IsNotNumber()) {
                    return _zoomFactor;
                }

                return 1;
            }

            set {
                _zoomFactor = value;
                RaisePropertyChanged();
            }
        }

        public ZoomMode? ZoomMode {
            get => _zoomMode;

            set {
                _zoomMode = value;
                RaisePropertyChanged();
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Zoom in and zoom out snap the factor to multiples of 0.25. Zoom in on 1.125 takes off
        /// the rest 0.125 to get 1.0, then adds 0.25 to reach 1.25. Zoom in is enabled while the
        /// factor is below 3, so the largest result is 3.0.
        /// </summary>
        private void CreateCommands() {
            CommandZoomIn = new DevExpress.Mvvm.DelegateCommand(() => {
                                                                    ZoomMode = DevExpress.Xpf.DocumentViewer.ZoomMode.Custom;

                                                                    double rest = ZoomFactor % 0.25;
                                                                    if (rest > 0) {
                                                                        ZoomFactor -= rest;
                                                                    }
                                                                    ZoomFactor += 0.25;
                                                                }, () => ZoomFactor < 3);

            // Zoom out rounds up to the next multiple before stepping down, so it lands on the
            // lower multiple. For 1.125, it goes to 1.0, then 1.25, then 1.0. An exact 1.5 gives
            // 1.25. It is enabled while the factor is above 0.25, so the smallest result is 0.25.
            CommandZoomOut = new DevExpress.Mvvm.DelegateCommand(() => {
                                                                     ZoomMode = DevExpress.Xpf.DocumentViewer.ZoomMode.Custom;

                                                                     double rest = ZoomFactor % 0.25;
                                                                     if (rest > 0) {
                                                                         ZoomFactor -= rest;
                                                                         ZoomFactor += 0.25;
                                                                     }
                                                                     ZoomFactor -= 0.25;
                                                                 }, () => ZoomFactor > 0.25);

            // A null parameter selects PageLevel; otherwise the mode passed by the view is applied
            // after Custom.
            CommandZoomFitToView = new DelegateCommand<ZoomMode?>(mode => {
                                                                      ZoomMode = DevExpress.Xpf.DocumentViewer.ZoomMode.Custom;
                                                                      ZoomMode = mode ?? DevExpress.Xpf.DocumentViewer.ZoomMode.PageLevel;
                                                                  });
            CommandPrint = new DevExpress.Mvvm.DelegateCommand(OnPrint);
            CommandLoaded = new DevExpress.Mvvm.DelegateCommand(LoadSettings);
        }

        /// <summary>
        /// Sends the current PDF's id and bytes to the hub. If the response's Result is false,
        /// nothing else happens.
        /// </summary>
        private async void HandleDistributeEvent() {
            var sendRequest = new SendPdfRequest {
                                                      PdfId   = _pdf.CurrentPdfId,
                                                      PdfData = _pdf.PdfData
                                                 };
            var response = await _printHub.Invoke<SendPdfResponse>("SendPdf", sendRequest);
            if (!response.Result) {
                return;
            }

            // Report history is asked to refresh for the table this PDF was printed from.
            _eventAggregator.GetEvent<RefreshReportHistoryEvent>()
                            .Publish(new RefreshReportHistoryEventArgs {
                                                                           PrintTable = _pdf.PrintThat
                                                                       });
        }

        private async void HandleGenerateEvent() {
            // Version and Correction must be whole numbers; an empty or non-numeric entry leaves
            // the preview as it is and the hub is not called.
            if (!int.TryParse(_version, out var version) || !int.TryParse(_correction, out var correction)) {
                return;
            }

            // release document
            PdfDocument = null;

            // Combines the parsed numbers and the edited flags, texts and resize mode with the
            // current PDF's id and PrintThat, so the hub rebuilds the same report.
            var request = new ReCreatePdfRequest {
                                                     CurrentPdfId = _pdf.CurrentPdfId,
                                                     Version      = version,
                                                     Correction   = correction,
                                                     RevisedFlag  = IsRevised,
                                                     TestFlag     = IsTest,
                                                     Message      = Message,
                                                     Comment      = Comment,
                                                     PrintThat    = _pdf.PrintThat,
                                                     ResizeBy     = ResizeBy
                                                 };

            var pdf = await _printHub.Invoke<CreatePdfResponse>("ReCreatePdf", request);
            // The regenerated response is marked as a preview for every other ProcessPdfEvent
            // subscriber.
            pdf.ActionType = PrintActionType.Preview;
            // ProcessPdfEvent carries a list, so the single response is wrapped. This instance's
            // own PdfChanged receives it too and loads the new stream into the viewer.
            var list = new List<CreatePdfResponse> {
                                                       pdf
                                                   };
            _eventAggregator.GetEvent<ProcessPdfEvent>()
                            .Publish(list);
        }

        /// <summary>
        /// Run by CommandLoaded. It fetches the list tool settings from the hub, whose UsedPrinter
        /// is what OnPrint prints to, and reads the local PDF client settings to fill
        /// PrintApproach.
        /// </summary>
        private async void LoadSettings() {
            ListToolSettings  = await _printHub.Invoke<ListToolSettingsResponse>("GetListToolSettings", new Request());
            _pdfClientSettings = PdfClientSettings.ReadPdfClientSettings();
            PrintApproach      = _pdfClientSettings.PrintApproach;
        }

        /// <summary>
        /// The dialog gets this view model as its content, so edits made there, such as
        /// NumberOfCopies, land on these properties. Only OK continues. The copy count is written
        /// into _pdf before the single-item list is handed to the distribution service.
        /// </summary>
        private void OnPrint() {
            var result = DialogService.ShowDialog(MessageButton.OKCancel, "Print Settings", this);
            if (result != MessageResult.OK) {
                return;
            }

            _pdf.NumberOfCopies = NumberOfCopies;
            var pdfs = new List<CreatePdfResponse> {
                                                       _pdf
                                                   };
            PdfPrintDistribution.Print(pdfs, ListToolSettings.UsedPrinter);
        }

        /// <summary>
        /// Each response overwrites _pdf and every bound field in turn, so with several responses
        /// the last one wins, and an empty list changes nothing. Version and Correction are kept as
        /// text for editing and are parsed back to numbers in HandleGenerateEvent.
        /// </summary>
        private void PdfChanged(IList<CreatePdfResponse> pdfList) {
            foreach (var pdfResponse in pdfList) {
                _pdf = pdfResponse;
                Version = _pdf.Version.ToString();
                Correction = _pdf.Correction.ToString();
                Message = _pdf.Message;
                Comment = _pdf.Comment;
                IsTest = _pdf.TestFlag;
                IsRevised = _pdf.RevisedFlag;
                IsFontResizeable = _pdf.IsFontResizeable;
                ResizeBy = _pdf.ResizeBy;
                PdfDocument = StreamWrapper.WriteToMemory(pdfResponse.PdfData);
            }
        }

        #endregion Methods
    }
}
