/*
 * Turns print requests published on the Prism event aggregator into PDF creation calls on the
 * SignalR print hub and passes the results on. Single print actions and grouped outputs fetched
 * from the hub by group id create their PDFs one after another; reprints reuse an existing
 * response. All three paths then preview or count each PDF on the status bar, publish the whole
 * list in one ProcessPdfEvent and publish a RefreshReportHistoryEvent per table. One preview
 * window is kept in _printView and reused while it stays loaded. The injected properties must be
 * set before events arrive, since every handler reaches StatusBarHelper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelbeVex.Ui.Infrastructure;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Print.Events;
using Prism.Events;
using ServiceContracts;
using ServiceContracts.Print;
using ServiceContracts.Settings;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.Print.PreviewWindow
{
    public class PrintListener
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IHubProxy _printHub;
        /// <summary>
        /// Holds the single preview window shared by all preview requests. It is replaced only
        /// after it has been closed, which PreviewPdf detects through IsLoaded.
        /// </summary>
        private IPrintView _printView;

        /// <summary>
        /// These are property-injected rather than constructor arguments, so they are still null
        /// inside the constructor and are used only from the event handlers.
        /// </summary>
        public IPrintViewFactory PrintViewFactory { get; set; }
        public IPrismMessageBox PrismMessageBox { get; set; }
        public IStatusBarHelper StatusBarHelper { get; set; }

        public PrintListener(IEventAggregator eventAggregator, IServiceFactory factory)
        {
            _eventAggregator = eventAggregator;
            _printHub = factory.GetPrintHub();
            // UIThread delivery makes window creation and status bar updates run on the UI thread,
            // and each await afterwards resumes there.
            eventAggregator.GetEvent<PrintActionEvent>().Subscribe(HandlePrintActionEventSwitch, ThreadOption.UIThread);
            eventAggregator.GetEvent<ReprintEvent>().Subscribe(HandleReprintEvent, ThreadOption.UIThread);
            eventAggregator.GetEvent<PrintGroupedActionEvent>().Subscribe(HandlePrintGroupedActionEvent, ThreadOption.UIThread);
        }

        /// <summary>
        /// Calls the hub method named by createPdfFunction and copies the caller's settings onto
        /// the response. When Distribute is set, it also uploads the PDF through SendPdf, then
        /// previews it. Any exception, including one from SendPdf, is shown to the user and turns
        /// the result into null. The caller skips a null result.
        /// </summary>
        private async Task<CreatePdfResponse> CreatePdf(Request createPdfRequest, string createPdfFunction, PrintActionEventArgs printSettings, int index, int numberOfDocuments)
        {
            CreatePdfResponse result = null;

            try
            {
                result = await _printHub.Invoke<CreatePdfResponse>(createPdfFunction, createPdfRequest);
                if (result != null)
                {
                    result.ActionType = printSettings.ActionType;
                    result.NumberOfCopies = printSettings.NumberOfCopies;
                    result.GroupId = printSettings.GroupId;
                    // The response's GroupOrder is the print position within a group, which is 0
                    // for outputs that are not printed (see HandlePrintGroupedActionEvent).
                    result.GroupOrder = printSettings.PrintIndex;

                    if (printSettings.Distribute)
                    {
                        SendPdfRequest request = new SendPdfRequest
                        {
                            PdfId = result.CurrentPdfId,
                            PdfData = result.PdfData
                        };
                        await _printHub.Invoke("SendPdf", request);
                    }

                    PreviewPdf(result, printSettings, index, numberOfDocuments);
                }
            }
            catch (Exception exception)
            {
                PrismMessageBox.ShowUserNotification("Error", exception.Message);
            }
            finally
            {
                // Published in every case, on success and on failure, so listeners learn that this
                // document is finished; a failed call publishes null.
                _eventAggregator.GetEvent<PdfGenerationDoneEvent>().Publish(result?.PrintThat);
            }

            return result;
        }

        /// <summary>
        /// Documents are created strictly one at a time, because each CreatePdf is awaited before
        /// the next starts, and index runs 1..n for the status bar. A failed document is left out
        /// of pdfList but still counts in numberOfDocuments, so if the last one fails, no response
        /// in the list has IsLast set.
        /// </summary>
        private async void CreatePdfAll(ICollection<PrintActionEventArgs> printSettingsList)
        {
            List<CreatePdfResponse> pdfList = new List<CreatePdfResponse>();
            int index = 1;
            int numberOfDocuments = printSettingsList.Count;

            foreach (PrintActionEventArgs printSettings in printSettingsList)
            {
                Request createPdfRequest = GetPdfRequest(printSettings);
                string createPdfFunction = GetPdfFunction(printSettings);
                CreatePdfResponse pdf = await CreatePdf(createPdfRequest, createPdfFunction, printSettings, index++, numberOfDocuments);
                if (pdf != null)
                {
                    pdfList.Add(pdf);
                }
            }

            ProcessPdfAll(pdfList);
            // History is refreshed for every requested table, including ones whose creation
            // failed.
            RefreshReportHistory(printSettingsList.Select(args => args.PrintTable));
        }

        /// <summary>
        /// The checks are in priority order ReOpen, then segment, then category, then competition,
        /// and they must stay in step with GetPdfRequest so that the hub method matches the request
        /// type. For example, a segment with CompetitorId 5 gives "CreatePdfSegmentCompetitor"
        /// together with a CreatePdfSegmentRequest carrying CompetitorId 5.
        /// </summary>
        private static string GetPdfFunction(PrintActionEventArgs printActionEventArgs)
        {
            if (printActionEventArgs.ReOpen)
            {
                return "GetLastReport";
            }

            if (printActionEventArgs.SelectedSegment != null)
            {
                return printActionEventArgs.CompetitorId == 0 ? "CreatePdfSegment" : "CreatePdfSegmentCompetitor";
            }

            if (printActionEventArgs.SelectedCategory != null)
            {
                return "CreatePdfCategory";
            }

            return "CreatePdfCompetition";
        }

        private static Request GetPdfRequest(PrintActionEventArgs printActionEventArgs)
        {
            if (printActionEventArgs.ReOpen)
            {
                // Missing selections become id 0 here, so a reopen request can be built at any
                // level.
                return new GetLastReportRequest
                {
                    PrintTable = printActionEventArgs.PrintTable,
                    CompetitionId = printActionEventArgs.SelectedCompetition?.Id ?? 0,
                    CategoryId = printActionEventArgs.SelectedCategory?.Id ?? 0,
                    SegmentId = printActionEventArgs.SelectedSegment?.Id ?? 0
                };
            }
            if (printActionEventArgs.SelectedSegment != null)
            {
                if (printActionEventArgs.CompetitorId != 0)
                {
                    return new CreatePdfSegmentRequest
                    {
                        CompetitionId = new Identifier { Id = printActionEventArgs.SelectedCompetition?.Id ?? 0 },
                        CategoryId = new Identifier { Id = printActionEventArgs.SelectedCategory?.Id ?? 0 },
                        SegmentId = new Identifier { Id = printActionEventArgs.SelectedSegment.Id },
                        CompetitorId = printActionEventArgs.CompetitorId,
                        PrintThat = printActionEventArgs.PrintTable
                    };
                }
                return new CreatePdfSegmentRequest
                {
                    CompetitionId = new Identifier { Id = printActionEventArgs.SelectedCompetition?.Id ?? 0 },
                    CategoryId = new Identifier { Id = printActionEventArgs.SelectedCategory?.Id ?? 0 },
                    SegmentId = new Identifier { Id = printActionEventArgs.SelectedSegment.Id },
                    PrintThat = printActionEventArgs.PrintTable
                };
            }
            if (printActionEventArgs.SelectedCategory != null)
            {
                return new CreatePdfCategoryRequest
                {
                    CompetitionId = new Identifier { Id = printActionEventArgs.SelectedCompetition?.Id ?? 0 },
                    CategoryId = new Identifier { Id = printActionEventArgs.SelectedCategory.Id },
                    PrintThat = printActionEventArgs.PrintTable
                };
            }
            // The competition-level request needs SelectedCompetition: unlike the branches above,
            // it has no fallback to 0, and a null selection throws.
            return new CreatePdfCompetitionRequest
            {
                CompetitionId = new Identifier { Id = printActionEventArgs.SelectedCompetition.Id },
                PrintThat = printActionEventArgs.PrintTable
            };
        }

        private void HandlePrintActionEventSwitch(PrintActionEventArgs printSettings)
        {
            PreparePrinting();
            // A single action is wrapped in a one-item list so that it takes the same path as a
            // group, with a progress of 1/1.
            CreatePdfAll(new List<PrintActionEventArgs> { printSettings });
        }

        private async void HandlePrintGroupedActionEvent(PrintGroupedEventArgs args)
        {
            PreparePrinting();
            GetOutputGroupByIdResponse response;
            try
            {
                // The group's outputs and their modes come from the hub; if that call fails, the
                // status set by PreparePrinting is cleared and nothing is created.
                response = await _printHub.Invoke<GetOutputGroupByIdResponse>("GetOutputGroupById", new GetOutputGroupByIdRequest { GroupId = args.OutputGroupId });
            }
            catch (Exception exception)
            {
                StatusBarHelper.HideStatus();
                PrismMessageBox.ShowUserNotification("Error", exception.Message);
                return;
            }

            // An empty group hides the preparing message, as nothing will be printed.
            if (response?.OutputGroup == null)
            {
                StatusBarHelper.HideStatus();
                return;
            }

            // sortOrder advances only for Print-mode outputs. For outputs sorted Print, Pdf,
            // Print, PrintIndex becomes 1, 0, 2.
            int sortOrder = 1;
            List<PrintActionEventArgs> printActionEventArgsList = new List<PrintActionEventArgs>();
            foreach (var dto in response.OutputGroup.Outputs.OrderBy(dto => dto.SortOrder))
            {
                PrintActionEventArgs outputEventArgs = new PrintActionEventArgs
                {
                    PrintTable = dto.OutputId,
                    GroupId = response.OutputGroup.Id,
                    PrintIndex = dto.Mode != OutputMode.Print ? 0 : sortOrder++,
                    Distribute = dto.Distribute,
                    ReOpen = dto.ReOpen
                };

                // The output's level decides how much of the current selection is carried over. An
                // unknown level or mode throws and abandons the whole group before any PDF is
                // created.
                switch (dto.OutputId.OutputLevel())
                {
                    case OutputLevel.Segment:
                    case OutputLevel.Skater:
                        outputEventArgs.SelectedCompetition = args.SelectedCompetition;
                        outputEventArgs.SelectedCategory = args.SelectedCategory;
                        outputEventArgs.SelectedSegment = args.SelectedSegment;
                        break;
                    case OutputLevel.Category:
                        outputEventArgs.SelectedCompetition = args.SelectedCompetition;
                        outputEventArgs.SelectedCategory = args.SelectedCategory;
                        break;
                    case OutputLevel.Competition:
                        outputEventArgs.SelectedCompetition = args.SelectedCompetition;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }

                switch (dto.Mode)
                {
                    // Print outputs are printed directly as part of the group with their
                    // configured copies, while Pdf outputs are saved as files and keep the default
                    // number of copies.
                    case OutputMode.Print:
                        outputEventArgs.ActionType = PrintActionType.DirectInGroup;
                        outputEventArgs.NumberOfCopies = dto.NumberOfCopies;
                        printActionEventArgsList.Add(outputEventArgs);
                        break;
                    case OutputMode.Pdf:
                        outputEventArgs.ActionType = PrintActionType.SaveAsFile;
                        printActionEventArgsList.Add(outputEventArgs);
                        break;
                    default: throw new ArgumentOutOfRangeException();
                }
            }

            CreatePdfAll(printActionEventArgsList);
        }

        private void HandleReprintEvent(CreatePdfResponse pdf)
        {
            // A reprint makes no hub call: the existing response is previewed as document 1 of 1,
            // which also marks it IsLast before it is processed.
            PreviewPdf(pdf, new PrintActionEventArgs { ActionType = PrintActionType.Preview, PrintTable = pdf.PrintThat }, 1, 1);
            List<CreatePdfResponse> list = new List<CreatePdfResponse> { pdf };
            ProcessPdfAll(list);
            RefreshReportHistory(new List<PrintTable>{pdf.PrintThat});
        }

        private void PreparePrinting()
        {
            // StatusBarDuration.Keep leaves this message in place until PreviewPdf replaces it or
            // an error path hides it.
            StatusBarHelper.ShowStatus(@"Preparing...", StatusBarDuration.Keep, ProgressBarAppearance.Indeterminate);
        }

        /// <summary>
        /// Only the Preview action opens the window; every action updates the status bar. A window
        /// that has been closed is disposed through the factory and a new one is created, so a
        /// closed window is never shown again.
        /// </summary>
        private void PreviewPdf(CreatePdfResponse pdf, PrintActionEventArgs printSettings, int index, int numberOfDocuments)
        {
            if (pdf == null)
            {
                throw new ArgumentNullException(nameof(pdf));
            }

            if (printSettings.ActionType == PrintActionType.Preview)
            {
                if (_printView != null && !_printView.IsLoaded)
                {
                    PrintViewFactory.Dispose(_printView);
                    _printView = null;
                }
                if (_printView == null)
                {
                    _printView = PrintViewFactory.Create();
                }

                _printView.PdfName = $"{pdf.Name} - Version {pdf.Version}.{pdf.Correction}";
                _printView.ShowPdfView();
            }

            StatusBarHelper.ShowStatus($"Create {printSettings.PrintTable} ({index}/{numberOfDocuments})", StatusBarDuration.Keep, ProgressBarAppearance.Visible);
            // The progress is a percentage of the documents handled so far: document 2 of 4 gives
            // 100 / 4 * 2 = 50.
            StatusBarHelper.UpdateProgress(100d / numberOfDocuments * index);
            pdf.IsLast = index == numberOfDocuments;
        }

        private void ProcessPdfAll(IList<CreatePdfResponse> pdfList)
        {
            // The whole list goes out in one event, even when it is empty because every creation
            // failed.
            _eventAggregator.GetEvent<ProcessPdfEvent>().Publish(pdfList);
        }

        private void RefreshReportHistory(IEnumerable<PrintTable> printTableList)
        {
            // One event is published per table, so a table listed twice is refreshed twice.
            foreach (PrintTable printTable in printTableList)
            {
                _eventAggregator.GetEvent<RefreshReportHistoryEvent>().Publish(new RefreshReportHistoryEventArgs { PrintTable = printTable });
            }
        }
    }
}
