/*
 * Serves print requests: it loads competition data through NHibernate and has a report creator
 * build a CP document. It points that document at the local ListTool output and format files and
 * versions it against the last published PDF with the same ORIS code. It then stores the document
 * and writes the PDF or OAC file into the export folder of the segment, category or competition.
 * Stored reports can be reopened or reissued with a new version, correction, message, notes and
 * flags. Font and paper size are read from and written into the shared ListTool layout definition
 * file, in its rows marked "x" in the CurrRec column, so a change made there stays in the file for
 * later calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using AutoMapper;
using CPDocument.Next.Operations;
using MelbeVex.Infrastructure;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.Common.Permissions;
using MelbeVex.Infrastructure.DomainModel;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Print;
using MelbeVex.Infrastructure.Exception;
using MelbeVex.Print.Extensions;
using MelbeVex.Print.PdfHelper;
using MelbeVex.Print.ReportDocument;
using MelbeVex.Print.Reports;
using MelbeVex.Print.ResultBook;
using MelbeVex.Print.Settings;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Win32;
using NHibernate;
using NHibernate.Criterion;
using ServiceContracts;
using ServiceContracts.Print;

namespace MelbeVex.Print
{
    [AuthorizeClients(Clients = "FullAccess")]
    public partial class PrintHub : Hub, IPrintHub
    {
        /// <summary>
        /// Inclusive range of PrintTable numeric values that are exported as OAC instead of PDF;
        /// GetExportType applies it.
        /// </summary>
        private const int FirstStatisticsPrintTable = 32;
        private const int LastStatisticsPrintTable = 42;

        /// <summary>
        /// Collaborators are public settable properties assigned from outside; no method here
        /// checks any of them for null before use.
        /// </summary>
        public ICpDocumentLoader CpDocumentLoader { get; set; }
        public ICpDocumentSaver CpDocumentSaver { get; set; }
        public IExportFolderNameCreator ExportFolderNameCreator { get; set; }
        public IListToolSettings ListToolSettings { get; set; }
        public ILoggingWrapper LoggingWrapper { get; set; }
        public IMapper Mapper { get; set; }
        public IPdfSender PdfSender { get; set; }
        public IPermissionManagement PermissionManagement { get; set; }
        public IReportFactory ReportFactory { get; set; }
        public IResponseDataCreator ResponseDataCreator { get; set; }
        public IResultBookCreator ResultBookCreator { get; set; }
        public ISessionManager SessionManager { get; set; }

        /// <summary>
        /// Builds a category-level report. GetForTeamEvent may swap the requested print table for
        /// its team-event form, and the resolved table picks the report, the versioning level in
        /// CreatePdf and the export folder. The export type still comes from the table the client
        /// asked for.
        /// </summary>
        public CreatePdfResponse CreatePdfCategory(CreatePdfCategoryRequest createPdfRequest)
        {
            CreatePdfResponse response;
            using (ISession session = SessionManager.GetSession())
            using (ITransaction transaction = session.BeginTransaction())
            {
                Category category = session.Get<Category>(createPdfRequest.CategoryId.Id);
                PrintTable printTable = createPdfRequest.PrintThat.GetForTeamEvent(category);
                IReportCreator reportCreator = ReportFactory.ReportFor(printTable, category);
                // Runs before CreatePdf, so the layout file already carries the font for the
                // event's additional language when the report is built and saved.
                UpdateAdditionalLanguage(session, category.ParentEvent.CompetitionSetting.AdditionalLanguage);
                response = CreatePdf(reportCreator, createPdfRequest, printTable);
                // Team competition results belong to the whole event, so the file goes to the
                // event's export folder; CreatePdf likewise versions and stores it as a
                // competition report.
                if (printTable == PrintTable.TeamCompetitionResults)
                {
                    WritePdfFile(category.ParentEvent, GetExportType(createPdfRequest.PrintThat), response);
                }
                else
                {
                    WritePdfFile(category, GetExportType(createPdfRequest.PrintThat), response);
                }
                // Nothing is saved through this session, so the transaction is rolled back rather
                // than committed.
                transaction.Rollback();
            }
            return response;
        }

        /// <summary>
        /// Builds a competition-level report from the print table exactly as requested; no
        /// team-event mapping is applied at this level.
        /// </summary>
        public CreatePdfResponse CreatePdfCompetition(CreatePdfCompetitionRequest createPdfRequest)
        {
            CreatePdfResponse response;
            using (ISession session = SessionManager.GetSession())
            using (ITransaction transaction = session.BeginTransaction())
            {
                CompetitionEvent competitionEvent = session.Get<CompetitionEvent>(createPdfRequest.CompetitionId.Id);
                var printTable = createPdfRequest.PrintThat;
                UpdateAdditionalLanguage(session, competitionEvent.CompetitionSetting.AdditionalLanguage);
                // For the team competition summary the FSK image index file is regenerated before
                // the report creator is obtained and run.
                if (printTable == PrintTable.TeamCompetitionSummary)
                {
                    CreateImageFilesCp(competitionEvent);
                }
                IReportCreator reportCreator = ReportFactory.ReportFor(printTable, competitionEvent);
                response = CreatePdf(reportCreator, createPdfRequest, printTable);
                WritePdfFile(competitionEvent, GetExportType(createPdfRequest.PrintThat), response);
                transaction.Rollback();
            }
            return response;
        }

        /// <summary>
        /// Segment-level counterpart of CreatePdfCategory. A team starting order is filed under the
        /// parent category, which matches the category-level versioning CreatePdf uses for that
        /// table.
        /// </summary>
        public CreatePdfResponse CreatePdfSegment(CreatePdfSegmentRequest createPdfRequest)
        {
            CreatePdfResponse response;
            using (ISession session = SessionManager.GetSession())
            using (ITransaction transaction = session.BeginTransaction())
            {
                Segment segment = session.Get<Segment>(createPdfRequest.SegmentId.Id);
                UpdateAdditionalLanguage(session, segment.ParentCategory.ParentEvent.CompetitionSetting.AdditionalLanguage);
                PrintTable printTable = createPdfRequest.PrintThat.GetForTeamEvent(segment);
                IReportCreator reportCreator = ReportFactory.ReportFor(printTable, segment);
                response = CreatePdf(reportCreator, createPdfRequest, printTable);
                if (printTable == PrintTable.TeamStartingOrder)
                {
                    WritePdfFile(segment.ParentCategory, GetExportType(createPdfRequest.PrintThat), response);
                }
                else
                {
                    WritePdfFile(segment, GetExportType(createPdfRequest.PrintThat), response);
                }
                transaction.Rollback();
            }
            return response;
        }

        /// <summary>
        /// Like CreatePdfSegment but for one competitor of the segment. Get returns null for an
        /// unknown competitor id, and that null is passed on to ReportFactory. The file always goes
        /// to the segment folder, even for team tables.
        /// </summary>
        public CreatePdfResponse CreatePdfSegmentCompetitor(CreatePdfSegmentRequest createPdfRequest)
        {
            CreatePdfResponse response;
            using (ISession session = SessionManager.GetSession())
            using (ITransaction transaction = session.BeginTransaction())
            {
                Segment segment = session.Get<Segment>(createPdfRequest.SegmentId.Id);
                UpdateAdditionalLanguage(session, segment.ParentCategory.ParentEvent.CompetitionSetting.AdditionalLanguage);
                Competitor competitor = session.Get<Competitor>(createPdfRequest.CompetitorId);
                PrintTable printTable = createPdfRequest.PrintThat.GetForTeamEvent(segment);
                IReportCreator reportCreator = ReportFactory.ReportFor(printTable, segment, competitor);
                response = CreatePdf(reportCreator, createPdfRequest, printTable);
                WritePdfFile(segment, GetExportType(createPdfRequest.PrintThat), response);
                transaction.Rollback();
            }
            return response;
        }

        public Response CreateResultBook(CreateResultBookRequest request)
        {
            using (ISession session = SessionManager.GetSession())
            using (ITransaction transaction = session.BeginTransaction())
            {
                // Load returns a proxy without reading the row, so an unknown id only surfaces
                // when CompetitionSetting is first accessed on the next line.
                var competitionEvent = session.Load<CompetitionEvent>(request.CompetitionEventId.Id);
                UpdateAdditionalLanguage(session, competitionEvent.CompetitionSetting.AdditionalLanguage);
                // The client gets an empty Response; the result book itself is produced entirely
                // by ResultBookCreator.
                ResultBookCreator.CreateResultBook(competitionEvent);
                transaction.Rollback();
            }
            return new Response();
        }

        /// <summary>
        /// Reopens the latest stored report. Its CP content is deserialized and pointed at the
        /// local output file, and its format file path is rebased onto this machine's FormatFiles
        /// folder. It is then saved to disk and returned with the stored report id. Returns null
        /// when there is no latest report.
        /// </summary>
        public CreatePdfResponse GetLastReport(GetLastReportRequest request)
        {
            PdfMessageDto reportResponse = GetReportHistory(request).LatestReport;
            if (reportResponse == null) return null;
            CpDocument cpDocument = CpDocumentLoader.CpDocumentFromByteArray(reportResponse.CpContent);
            SetCpDocumentPath(cpDocument);
            UpdateCpDocumentPrintSection(cpDocument);
            CpDocumentSaver.SaveCpDocument(cpDocument);
            return ResponseDataCreator.SetPdfResponseData(request.PrintTable, cpDocument, reportResponse.Id);
        }

        public ListToolSettingsResponse GetListToolSettings(Request request)
        {
            var listToolSettings = ListToolSettings.GetListToolSettings();
            // The paper size in the response is read from the layout definition file, overriding
            // whatever the stored ListTool settings hold.
            listToolSettings.PaperSizeType = GetPaperSizeType();
            return listToolSettings;
        }

        public GetOutputGroupByIdResponse GetOutputGroupById(GetOutputGroupByIdRequest request)
        {
            var response = new GetOutputGroupByIdResponse();

            using (ISession session = SessionManager.GetSession())
            using (ITransaction transaction = session.BeginTransaction())
            {
                // All output groups are loaded and filtered in memory; an unknown id leaves
                // OutputGroup null in the response.
                var group = session.QueryOver<OutputGroup>()
                    .List().FirstOrDefault(g => g.Id.Equals(request.GroupId));
                if (group != null)
                {
                    response.OutputGroup = Mapper.Map<OutputGroupDto>(group);
                }
                transaction.Rollback();
            }
            return response;
        }

        public GetOutputGroupsResponse GetOutputGroups(GetOutputGroupsRequest request)
        {
            // Starts with an empty list, so the client gets an empty collection rather than null
            // when no groups exist.
            GetOutputGroupsResponse response =  new GetOutputGroupsResponse
                {
                    OutputGroups = new List<OutputGroupDto>()
                };

            using (ISession session = SessionManager.GetSession())
            using (ITransaction transaction = session.BeginTransaction())
            {
                foreach (OutputGroup outputGroup in session.QueryOver<OutputGroup>().List())
                {
                    OutputGroupDto outputGroupDto = Mapper.Map<OutputGroupDto>(outputGroup);
                    response.OutputGroups.Add(outputGroupDto);
                }
                transaction.Rollback();
            }
            return response;
        }

        public GetPdfHeaderFooterSettingsResponse GetPdfHeaderFooterSettings(GetPdfHeaderFooterSettingsRequest request)
        {
            GetPdfHeaderFooterSettingsResponse response;
            using (ISession session = SessionManager.GetSession())
            using (ITransaction transaction = session.BeginTransaction())
            {
                // Load returns a proxy, so an unknown settings id fails when the first flag is
                // read below, not on this call.
                CompetitionSetting settings = session.Load<CompetitionSetting>(request.CompetitionSettingsId);
                response = new GetPdfHeaderFooterSettingsResponse
                {
                    PdfUseHeader = settings.PdfUseHeader,
                    PdfUseFooter = settings.PdfUseFooter,
                    PdfShowEventTitle = settings.PdfShowEventTitle,
                    OneAthletePerPage = settings.OneAthletePerPage,
                    PdfUseOfficialCityState = settings.PdfUseOfficialCityState,
                };
                transaction.Rollback();
            }
            return response;
        }

        /// <summary>
        /// Reissues a stored report with the version, correction, message, comment and flags from
        /// the request. Both the stored CP content and the export file are updated.
        /// </summary>
        public CreatePdfResponse ReCreatePdf(ReCreatePdfRequest reCreatePdfRequest)
        {
            CreatePdfResponse response;
            using (ISession session = SessionManager.GetSession())
            using (ITransaction transaction = session.BeginTransaction())
            {
                PdfMessage currentPdf = null;
                Category currentCategory = null;
                CompetitionSetting currentCompetitionSetting = null;
                var competitionEventId = 0;
                // The same id is tried as a segment message, then a category message, then a
                // competition message; the first hit decides the entity type and therefore the
                // export folder used after commit.
                PdfMessageSegment currentPdfMessageSegment = session.Get<PdfMessageSegment>(reCreatePdfRequest.CurrentPdfId);
                Segment currentSegment = null;
                if (currentPdfMessageSegment != null)
                {
                    currentSegment = currentPdfMessageSegment.Segment;
                    currentPdf = currentPdfMessageSegment;
                }
                else
                {
                    PdfMessageCategory currentPdfMessageCategory = session.Get<PdfMessageCategory>(reCreatePdfRequest.CurrentPdfId);
                    if (currentPdfMessageCategory != null)
                    {
                        currentCategory = currentPdfMessageCategory.Category;
                        currentPdf = currentPdfMessageCategory;
                    }
                    else
                    {
                        PdfMessageCompetition currentPdfMessageCompetition = session.Get<PdfMessageCompetition>(reCreatePdfRequest.CurrentPdfId);
                        if (currentPdfMessageCompetition != null)
                        {
                            currentCompetitionSetting = currentPdfMessageCompetition.CompetitionSetting;
                            // Competition messages keep only the event id, so the event itself is
                            // fetched later, after commit, to write the file.
                            competitionEventId = currentPdfMessageCompetition.CompetitionEventId;
                            currentPdf = currentPdfMessageCompetition;
                        }
                    }
                }
                // Unknown id: an empty response is returned and the transaction is disposed
                // without a commit.
                if (currentPdf == null) return new CreatePdfResponse();
                var cpDocument = CpDocumentLoader.CpDocumentFromByteArray(currentPdf.CpContent);
                // The print path is rebased first; printinfo, message, notes and config then take
                // their values from the request.
                SetCpDocumentPath(cpDocument);
                UpdateCpDocumentPrintSection(cpDocument);
                CreateCpDocumentPrintInfoSection(cpDocument, reCreatePdfRequest);
                CreateCpDocumentMessageSection(cpDocument, reCreatePdfRequest);
                CreateCpDocumentNotesSection(cpDocument, reCreatePdfRequest);
                CreateCpDocumentConfigSection (cpDocument, reCreatePdfRequest);

                // The entity gets the same version and correction written into printinfo, and its
                // CP content is replaced by the edited document, so the next reissue starts from
                // these changes.
                currentPdf.Version = reCreatePdfRequest.Version;
                currentPdf.Correction = reCreatePdfRequest.Correction;
                currentPdf.CpContent = CpDocumentSaver.SerializeCpDocument(cpDocument);
                CpDocumentSaver.SaveCpDocument(cpDocument);

                session.Save(currentPdf);
                // Committed before any export file is written, so the database already holds the
                // new version even if writing the file throws.
                transaction.Commit();

                response = ResponseDataCreator.SetPdfResponseData(reCreatePdfRequest.PrintThat, cpDocument, currentPdf.Id);
                // The flags are copied separately because SetPdfResponseData receives only the
                // print table, the document and the id.
                response.RevisedFlag = reCreatePdfRequest.RevisedFlag;
                response.TestFlag = reCreatePdfRequest.TestFlag;
                response.ResizeBy = reCreatePdfRequest.ResizeBy;

                if (currentSegment != null)
                {
                    WritePdfFile(currentSegment, GetExportType(reCreatePdfRequest.PrintThat), response);
                }

                if (currentCategory != null)
                {
                    WritePdfFile(currentCategory, GetExportType(reCreatePdfRequest.PrintThat), response);
                }

                // Segment and category messages are finished here; only competition messages go on
                // to the event lookup.
                if (currentCompetitionSetting == null) return response;
                CompetitionEvent competitionEvent = session.Get<CompetitionEvent>(competitionEventId);
                if (competitionEvent != null)
                {
                    WritePdfFile(competitionEvent, GetExportType(reCreatePdfRequest.PrintThat), response);
                }
            }
            return response;
        }

        public ListToolSettingsResponse SaveListToolSettings(ListToolSettingsRequest request)
        {
            // SetPaperSizeType writes the choice into the layout file and returns what it stored:
            // A4 for None, or None when the layout cannot be read. That returned value is what
            // gets saved with the other settings.
            request.PaperSizeType = SetPaperSizeType(request.PaperSizeType);
            return ListToolSettings.SaveListToolSettings(request);
        }

        /// <summary>
        /// Replaces every stored output group with the ones in the request; an empty list deletes
        /// all of them.
        /// </summary>
        public Response SaveOutputGroups(SaveOutputGroupsRequest request)
        {
            using (ISession session = SessionManager.GetSession())
            using (ITransaction transaction = session.BeginTransaction())
            {
                var currentOutputGroups = session.QueryOver<OutputGroup>().List();
                foreach (var currentOutputGroup in currentOutputGroups)
                {
                    session.Delete(currentOutputGroup);
                }
                // Flush sends the deletes to the database before any new group is saved, so the
                // replacement happens in that order within the one transaction.
                session.Flush();
                foreach (var outputGroupDto in request.OutputGroups)
                {
                    OutputGroup outputGroup = Mapper.Map<OutputGroup>(outputGroupDto);
                    foreach (var outputInGroup in outputGroup.Outputs)
                    {
                        // Id 0 makes each output count as new so Save inserts it, and the back
                        // reference ties it to the group being saved.
                        outputInGroup.Id = 0;
                        outputInGroup.Group = outputGroup;
                    }
                    session.Save(outputGroup);
                }
                transaction.Commit();
            }
            return new Response();
        }

        public SendPdfResponse SendPdf(SendPdfRequest sendPdfRequest)
        {
            // Sending is delegated entirely to PdfSender; no session is opened here.
            return PdfSender.SendPdf(sendPdfRequest);
        }

        public Response SetPdfHeaderFooterSettings(SetPdfHeaderFooterSettingsRequest request)
        {
            using (ISession session = SessionManager.GetSession())
            using (ITransaction transaction = session.BeginTransaction())
            {
                // Load gives a proxy that is filled when its properties are touched; Save and
                // Commit then write the five flags back.
                CompetitionSetting setting = session.Load<CompetitionSetting>(request.CompetitionSettingsId);
                setting.PdfUseHeader = request.PdfUseHeader;
                setting.PdfUseFooter = request.PdfUseFooter;
                setting.PdfShowEventTitle = request.PdfShowEventTitle;
                setting.OneAthletePerPage = request.OneAthletePerPage;
                setting.PdfUseOfficialCityState = request.PdfUseOfficialCityState;
                session.Save(setting);
                transaction.Commit();
            }
            return new Response();
        }

        /// <summary>
        /// Returns true unless a current CompetitionSetting exists and reports a multi-sport
        /// competition; with no current setting the ISU layout is chosen.
        /// </summary>
        private static bool CheckIsIsu(ISession session)
        {
            bool shouldUseIsuLanguage = true;
            CompetitionSetting generalCompetitionSettings =
                session.QueryOver<CompetitionSetting>()
                    .Where(x => x.IsCurrent)
                    .List().FirstOrDefault();
            if (generalCompetitionSettings != null)
            {
                shouldUseIsuLanguage = !generalCompetitionSettings.IsMultiSportCompetition();
            }
            return shouldUseIsuLanguage;
        }

        /// <summary>
        /// Ensures a first config row exists and fills its flags. With a request (from ReCreatePdf)
        /// the corrected and test flags become "y" or "n" and ResizeBy is written with the D
        /// format. With null (from CreatePdf) those flags keep what the report creator set.
        /// UseTestStamp then forces the test flag to "y", even when the request said no.
        /// </summary>
        private void CreateCpDocumentConfigSection(CpDocument cpDocument, ReCreatePdfRequest reCreatePdfRequest = null)
        {
            if (cpDocument.config.Count <= 0)
            {
                cpDocument.config.Add(new config());
            }
            if (reCreatePdfRequest != null)
            {
                cpDocument.config[0].yn_corrected = reCreatePdfRequest.RevisedFlag ? "y" : "n";
                cpDocument.config[0].yn_testreport = reCreatePdfRequest.TestFlag ? "y" : "n";
                cpDocument.config[0].ResizeBy = $"{reCreatePdfRequest.ResizeBy:D}";
            }
            if (ListToolSettings.GetListToolSettings().UseTestStamp)
            {
                cpDocument.config[0].yn_testreport = "y";
            }
        }

        /// <summary>
        /// Writes each line of the message into its own message row, reusing existing rows and
        /// appending more as needed. Example: "A\r\nB" with one existing row sets row 0 to A and
        /// adds row 1 with B. Rows beyond the new line count keep their old text. An empty message
        /// leaves the section untouched.
        /// </summary>
        private static void CreateCpDocumentMessageSection(CpDocument cpDocument, ReCreatePdfRequest reCreatePdfRequest)
        {
            if (String.IsNullOrEmpty(reCreatePdfRequest.Message)) return;
            if (cpDocument.message.Count <= 0)
            {
                cpDocument.message.Add(new message());
            }
            // Only CRLF separates lines; a bare LF stays inside one line.
            List<string> cpDocumentMessages = reCreatePdfRequest.Message.Split(new[] {"\r\n"}, StringSplitOptions.None).ToList();
            for (int i = 0; i < cpDocumentMessages.Count; i++)
            {
                if (i > cpDocument.message.Count - 1)
                {
                    cpDocument.message.Add(new message());
                }
                cpDocument.message[i].Text = cpDocumentMessages[i];
            }
        }

        /// <summary>
        /// Same line-by-line scheme as the message section, applied to notes. Only when the section
        /// is empty does the first row get the bold "Note:" title; rows appended later carry text
        /// only.
        /// </summary>
        private static void CreateCpDocumentNotesSection(CpDocument cpDocument, ReCreatePdfRequest reCreatePdfRequest)
        {
            if (String.IsNullOrEmpty(reCreatePdfRequest.Comment)) return;
            if (cpDocument.notes.Count <= 0)
            {
                cpDocument.notes.Add(new notes { N_Title = "Note:", N_TitleAttr = "BOLD" });
            }
            List<string> cpDocumentNotes = reCreatePdfRequest.Comment.Split(new[] { "\r\n" }, StringSplitOptions.None).ToList();
            for (int i = 0; i < cpDocumentNotes.Count; i++)
            {
                if (i > cpDocument.notes.Count - 1)
                {
                    cpDocument.notes.Add(new notes());
                }
                cpDocument.notes[i].N_Txt = cpDocumentNotes[i];
            }
        }

        /// <summary>
        /// Version, correction and test flag are written with ToString, so the test flag appears as
        /// "True" or "False", not the y/n form used in config.
        /// </summary>
        private static void CreateCpDocumentPrintInfoSection(CpDocument cpDocument, ReCreatePdfRequest reCreatePdfRequest)
        {
            if (cpDocument.printinfo.Count <= 0)
            {
                cpDocument.printinfo.Add(new printinfo());
            }
            cpDocument.printinfo[0].p_Version = reCreatePdfRequest.Version.ToString();
            cpDocument.printinfo[0].p_Correction = reCreatePdfRequest.Correction.ToString();
            cpDocument.printinfo[0].p_Test = reCreatePdfRequest.TestFlag.ToString();
        }

        /// <summary>
        /// Builds C38D_ImageFiles.cp inside Bitmaps/{year}_{eventType}/FSK, with one row per .jpg
        /// in that folder, subfolders excluded. A missing folder is only logged, and the method
        /// returns without writing. With an empty bitmaps path, Path.Combine leaves the folder
        /// relative to the working directory.
        /// </summary>
        private void CreateImageFilesCp(CompetitionEvent competitionEvent)
        {
            string bitmapsPath = GetBitmapsPath();
            string eventType = competitionEvent.GetEventType();
            int year = competitionEvent.CompetitionSetting.StartDate.Year;
            string competitionFolderName = $"{year}_{eventType}";
            string fskDirectory = Path.Combine(bitmapsPath, competitionFolderName, "FSK");
            DirectoryInfo bitmapsDirectoryInfo = new DirectoryInfo(fskDirectory);
            if (!bitmapsDirectoryInfo.Exists)
            {
                LoggingWrapper.Error("Path for FSK Bitmaps was wrong or not exist: " + fskDirectory);
                return;
            }

            // The definition lists the five column names in the same order as the DataTable
            // columns added below, and every row must follow that order.
            var fskDocument = new CPDocument.Next.Document
            {
                DocumentHead =
                {
                    Definitions = new Dictionary<string, string> { { "ImageFiles", "ImageType;AccreditationId;Filename;Date;Time" } }
                }
            };
            fskDocument.SectionNames.Add("ImageFiles");

            DataTable imageFilesDataTable = new DataTable("ImageFiles");
            imageFilesDataTable.Columns.Add("ImageType");
            imageFilesDataTable.Columns.Add("AccreditationId");
            imageFilesDataTable.Columns.Add("Filename");
            imageFilesDataTable.Columns.Add("Date");
            imageFilesDataTable.Columns.Add("Time");
            fskDocument.Sections.Add(imageFilesDataTable);

            fskDocument.FileName = Path.Combine(bitmapsPath, competitionFolderName, "FSK", "C38D_ImageFiles.cp");
            fskDocument.Encoding = Encoding.UTF8; //Should solve problems with special characters in file names

            try
            {
                foreach (string imageFullPath in Directory.GetFiles(fskDirectory, "*.jpg", SearchOption.TopDirectoryOnly))
                {
                    string time = string.Empty;
                    string date = string.Empty;
                    string accreditationId = string.Empty;
                    string imageType = string.Empty;

                    string filename = Path.GetFileNameWithoutExtension(imageFullPath);
                    // The name without extension is split at underscores into type, accreditation
                    // id, date and time. Example: "P_17_D_10-30" gives type P, id 17, date D and
                    // time "10:30" after the dash replacement. "P_17" fills only type and id, and
                    // parts after the fourth are ignored.
                    string[] filenameWithoutExtension = filename.Split('_');
                    if (filenameWithoutExtension.Length >= 4)
                    {
                        imageType = filenameWithoutExtension[0];
                        accreditationId = filenameWithoutExtension[1];
                        date = filenameWithoutExtension[2];
                        time = filenameWithoutExtension[3];
                    }
                    else
                    {
                        switch (filenameWithoutExtension.Length)
                        {
                            case 3:
                                imageType = filenameWithoutExtension[0];
                                accreditationId = filenameWithoutExtension[1];
                                date = filenameWithoutExtension[2];
                                break;
                            case 2:
                                imageType = filenameWithoutExtension[0];
                                accreditationId = filenameWithoutExtension[1];
                                break;
                            case 1:
                                imageType = filenameWithoutExtension[0];
                                break;
                        }
                    }
                    // Filename always holds the whole name without extension, whatever the split
                    // produced.
                    fskDocument.Sections[0].Rows.Add(new object[] {imageType, accreditationId, filename, date, time.Replace('-', ':')});
                    // The file is saved after each row, so it is rewritten once per image; a
                    // folder without .jpg files gets no file at all.
                    DocumentSaver.Save(fskDocument, true);
                }
            }
            catch (UnauthorizedAccessException accessException)
            {
                // Access or folder errors during enumeration or saving are logged and end the
                // loop; rows saved before the error stay in the file.
                LoggingWrapper.Error("Access denied: " + accessException.Message);
            }
            catch (DirectoryNotFoundException directoryNotFoundException)
            {
                LoggingWrapper.Error("Directory not found: " + directoryNotFoundException.Message);
            }            
        }

        /// <summary>
        /// Shared by the CreatePdf entry points. It builds the report, releases the creator and
        /// points the document at the output and format files. It then sets the version from the
        /// last published PDF, applies the config flags, and saves the document to disk and to the
        /// database.
        /// </summary>
        private CreatePdfResponse CreatePdf(IReportCreator creator, CreatePdfRequest createPdfRequest, PrintTable printTable)
        {
            CpDocument cpDocument = creator.CreateReport();
            ReportFactory.Dispose (creator);
            SetCpDocumentPath(cpDocument);
            SetCpDocumentPrintPath(cpDocument);
            // checkPdfRequest is the request used both to find the previous PDF and to store the
            // new one; for team tables it is remapped to the level the report belongs to.
            CreatePdfRequest checkPdfRequest = createPdfRequest;
            switch (printTable)
            {
                case PrintTable.TeamCompetitionResults:
                    // Team results requested for a category are remapped to a competition request,
                    // so they are versioned and stored at competition level.
                    var createPdfCategory = createPdfRequest as CreatePdfCategoryRequest;
                    var competitionRequest = Mapper.Map<CreatePdfCompetitionRequest>(createPdfRequest);
                    competitionRequest.CompetitionId = createPdfCategory?.CompetitionId;
                    checkPdfRequest = competitionRequest;
                    break;
                case PrintTable.TeamStartingOrder:
                    // A team starting order requested for a segment is versioned and stored as a
                    // report of that segment's category.
                    var createPdfSegment = createPdfRequest as CreatePdfSegmentRequest;
                    var categoryRequest = Mapper.Map<CreatePdfCategoryRequest>(createPdfRequest);
                    categoryRequest.CompetitionId = createPdfSegment?.CompetitionId;
                    categoryRequest.CategoryId = createPdfSegment?.CategoryId;
                    checkPdfRequest = categoryRequest;
                    break;
                case PrintTable.TeamJudgementResult:
                    // Team judgement results requested for a segment are versioned and stored at
                    // competition level.
                    var createPdfSegmentForCompetition = createPdfRequest as CreatePdfSegmentRequest;
                    var segmentCompetitionRequest = Mapper.Map<CreatePdfCompetitionRequest>(createPdfRequest);
                    segmentCompetitionRequest.CompetitionId = createPdfSegmentForCompetition?.CompetitionId;
                    checkPdfRequest = segmentCompetitionRequest;
                    break;
            }
            // Versioning example: if the previous published PDF with the same ORIS code is at
            // version 3, the new one gets p_Version "4" and p_Correction "0". Without an ORIS code
            // or a previous PDF, the version from the report creator stays.
            string orisCode = cpDocument.printinfo.FirstOrDefault()?.p_ORIS_Code;
            PdfMessage pdfMessage = GetLastDistributedPdfMessage(orisCode, checkPdfRequest);
            if (pdfMessage != null)
            {
                if (cpDocument.printinfo.Count <= 0)
                {
                    cpDocument.printinfo.Add(new printinfo());
                }
                cpDocument.printinfo[0].p_Version = (pdfMessage.Version + 1).ToString();
                cpDocument.printinfo[0].p_Correction = "0";
            }

            // Called with null, so only the test stamp setting can change config flags at this
            // point.
            CreateCpDocumentConfigSection (cpDocument, null);

            // Saved to the output file first, then to the database, whose returned id goes into
            // the response.
            CpDocumentSaver.SaveCpDocument(cpDocument);
            int pdfId = CpDocumentSaver.SaveCpDocumentToDataBase(cpDocument, checkPdfRequest);
            return ResponseDataCreator.SetPdfResponseData(createPdfRequest.PrintThat, cpDocument, pdfId);
        }

        /// <summary>
        /// Takes the folder of the file named by the StListtool environment variable and adds
        /// "Bitmaps". An unset variable gives an empty string, and a variable naming a missing file
        /// throws PrintPathException. A missing Bitmaps folder is only logged, and the path is
        /// still returned.
        /// </summary>
        private string GetBitmapsPath()
        {
            string listToolDir = Environment.GetEnvironmentVariable("StListtool");
            if (listToolDir == null)
            {
                return string.Empty;
            }
            var listToolFile = new FileInfo(listToolDir);
            string listToolFolder = listToolFile.DirectoryName;
            if (!listToolFile.Exists || listToolFolder == null)
            {
                throw new PrintPathException("Path for ListTool was wrong or not exist");
            }
            string formatFiles = Path.Combine(listToolFolder, "Bitmaps");
            DirectoryInfo bitmapsDirectoryInfo = new DirectoryInfo(formatFiles);
            if (!bitmapsDirectoryInfo.Exists)
            {
                LoggingWrapper.Error("Path for Bitmaps was wrong or not exist: " + formatFiles);
            }
            return formatFiles;
        }

        /// <summary>
        /// Latest published category PDF for this ORIS code: highest version first, then the
        /// highest correction among equal versions; null if there is none. Uses its own session.
        /// </summary>
        private PdfMessageCategory GetCategoryPdfMessage(int categoryId, string orisCode)
        {
            PdfMessageCategory pdfMessageCategory;
            using (ISession session = SessionManager.GetSession())
            {
                pdfMessageCategory = session.QueryOver<PdfMessageCategory>()
                                            .Where(x => x.Category.Id == categoryId)
                                            .And(x => x.OrisCode == orisCode)
                                            .And(x => x.PublishedState)
                                            .OrderBy(x => x.Version).Desc
                                            .ThenBy(x => x.Correction).Desc
                                            .Take(1)
                                            .SingleOrDefault();
            }
            return pdfMessageCategory ;
        }

        /// <summary>
        /// Same selection rule as GetCategoryPdfMessage, but filtered in memory over the
        /// PdfMessages of the event's competition setting.
        /// </summary>
        private PdfMessageCompetition GetCompetitionPdfMessage(int competitionId, string orisCode)
        {
            PdfMessageCompetition pdfMessageCompetition;
            using (ISession session = SessionManager.GetSession())
            {
                pdfMessageCompetition = session.Get<CompetitionEvent>(competitionId).CompetitionSetting.PdfMessages
                                            .Where(x => x.OrisCode == orisCode && x.PublishedState)
                                            .OrderByDescending(x => x.Version)
                                            .ThenByDescending(x => x.Correction)
                                            .Take(1)
                                            .SingleOrDefault();
            }
            return pdfMessageCompetition ;
        }

        /// <summary>
        /// Exact, case-sensitive name match; returns null when the column is absent.
        /// </summary>
        private static DataColumn GetDataColumn(DataTable dataTable, String columnName)
        {
            return
                dataTable.Columns.Cast<DataColumn>()
                    .FirstOrDefault(column => string.Equals(column.ColumnName, columnName));
        }

        /// <summary>
        /// Example: a print table with value 35 exports as OAC; one with 31 or 43 exports as PDF.
        /// </summary>
        private static ExportType GetExportType(PrintTable printTable)
        {
            int printTableNumber = (int)printTable;
            if (printTableNumber >= FirstStatisticsPrintTable && printTableNumber <= LastStatisticsPrintTable)
            {
                return ExportType.OAC;
            }
            return ExportType.PDF;
        }

        /// <summary>
        /// Chinese and Japanese each get a dedicated font; every other language, English included,
        /// gets ARIAL.
        /// </summary>
        private static string GetFontName(AdditionalLanguage additionalLanguage)
        {
            switch (additionalLanguage)
            {
                case AdditionalLanguage.Chinese:
                    return "SimSun";
                case AdditionalLanguage.Japanese:
                    return "Yu Gothic UI";
                default:
                    return "ARIAL";
            }
        }

        /// <summary>
        /// Like GetBitmapsPath but for FormatFiles, and every failure returns an empty string
        /// instead of throwing. The failure is logged unless the variable is unset. Callers treat
        /// an empty result as having no format files folder.
        /// </summary>
        private string GetFormatFilesPath()
        {
            string listToolDir = Environment.GetEnvironmentVariable("StListtool");
            if (listToolDir == null)
            {
                return string.Empty;
            }
            var listToolFile = new FileInfo(listToolDir);
            string listToolFolder = listToolFile.DirectoryName;
            if (!listToolFile.Exists || listToolFolder == null)
            {
                LoggingWrapper.Error("Path for ListTool was wrong or not exist");
                return string.Empty;
            }
            string formatFiles = Path.Combine(listToolFolder, "FormatFiles");
            DirectoryInfo formatFilesDirectoryInfo = new DirectoryInfo(formatFiles);
            if (!formatFilesDirectoryInfo.Exists)
            {
                LoggingWrapper.Error("Path for FormatFiles was wrong or not exist: "+formatFiles);
                return string.Empty;
            }
            return formatFiles;
        }

        private static string GetFormatFilesString(string formatFilesPath)
        {
            // Print1 value format: "formatfile=" followed by the full path of the format file.
            return "formatfile=" + formatFilesPath;
        }

        /// <summary>
        /// An empty ORIS code means no previous version is looked up. The runtime type of the
        /// request picks a segment, category or competition lookup. The checks run in that order,
        /// and a later match replaces an earlier result. Each helper opens its own session.
        /// </summary>
        private PdfMessage GetLastDistributedPdfMessage(string orisCode, Request createPdfRequest)
        {
            if (String.IsNullOrEmpty(orisCode)) return null;
            PdfMessage pdfMessage = null;

            using (ISession session = SessionManager.GetSession())
            {
                var createPdfSegmentRequest = createPdfRequest as CreatePdfSegmentRequest;
                if (createPdfSegmentRequest != null)
                {
                    using (ITransaction transaction = session.BeginTransaction())
                    {
                        pdfMessage =
                            GetSegmentPdfMessage(createPdfSegmentRequest.SegmentId.Id,
                                orisCode);
                        transaction.Commit();
                    }
                }

                var createPdfCategoryRequest = createPdfRequest as CreatePdfCategoryRequest;
                if (createPdfCategoryRequest != null)
                {
                    using (ITransaction transaction = session.BeginTransaction())
                    {
                        pdfMessage =
                            GetCategoryPdfMessage(createPdfCategoryRequest.CategoryId.Id,
                                orisCode);
                        transaction.Commit();
                    }
                }

                var createPdfCompetitionRequest = createPdfRequest as CreatePdfCompetitionRequest;
                if (createPdfCompetitionRequest != null)
                {
                    using (ITransaction transaction = session.BeginTransaction())
                    {
                        pdfMessage =
                            GetCompetitionPdfMessage(createPdfCompetitionRequest.CompetitionId.Id,
                                orisCode);
                        transaction.Commit();
                    }
                }
            }
            return pdfMessage;
        }

        /// <summary>
        /// ISU and multi-sport competitions use different layout definition files under
        /// FormatFiles/FMT_FSK; with an empty format files path the file name stays relative.
        /// </summary>
        private CPDocument.Next.Document GetLayoutDocument(bool isIsu)
        {
            string formatFiles = GetFormatFilesPath();
            string layoutDefine = isIsu ? "__ListTool_Layout_Defs.cp" : "__ListTool_Layout_Defs_MSE.cp";
            string fileName = Path.Combine(formatFiles, "FMT_FSK", layoutDefine);
            return CpDocumentLoader.CpDocumentFromFile(fileName);
        }

        /// <summary>
        /// Paper size comes from the PageFormat column of the first Page row marked "x" in CurrRec.
        /// A missing section, column or row, or an unparseable value, gives None.
        /// </summary>
        private PaperSizeType GetPaperSizeType()
        {
            bool isIsu;
            using (ISession session = SessionManager.GetSession())
            {
                isIsu = CheckIsIsu(session);
            }
            DataTable layoutPageSection = GetLayoutDocument(isIsu)?.GetSection("Page", false);
            if (layoutPageSection == null) return PaperSizeType.None;

            DataColumn currentRecColumn = GetDataColumn(layoutPageSection, "CurrRec");
            DataColumn paperSizeRecColumn = GetDataColumn(layoutPageSection, "PageFormat");
            if (currentRecColumn == null || paperSizeRecColumn == null) return PaperSizeType.None;
            var currentLayoutDataRow = layoutPageSection.Rows.Cast<DataRow>()
                .FirstOrDefault(row => string.Equals(row[currentRecColumn].ToString(), "x"));
            if (currentLayoutDataRow == null) return PaperSizeType.None;
            if (!Enum.TryParse(currentLayoutDataRow[paperSizeRecColumn].ToString(), out PaperSizeType paperSizeType))
            {
                return PaperSizeType.None;
            }
            return paperSizeType;
        }

        /// <summary>
        /// Segment counterpart of GetCategoryPdfMessage, with the same published, highest-version,
        /// then highest-correction rule.
        /// </summary>
        private PdfMessageSegment GetSegmentPdfMessage(int segmentId, string orisCode)
        {
            PdfMessageSegment pdfMessageSegment;
            using (ISession session = SessionManager.GetSession())
            {
                pdfMessageSegment = session.QueryOver<PdfMessageSegment>()
                                            .Where(x => x.Segment.Id == segmentId)
                                            .And(x => x.OrisCode == orisCode)
                                            .And(x => x.PublishedState)
                                            .OrderBy(x => x.Version).Desc
                                            .ThenBy(x => x.Correction).Desc
                                            .Take(1)
                                            .SingleOrDefault();
            }
            return pdfMessageSegment;
        }

        private bool IsInFederationMode()
        {
            // Federation mode suppresses the versioned copy in the WritePdfFile overloads.
            return PermissionManagement.GetUserMode() == UserMode.Federation;
        }

        /// <summary>
        /// The output folder must exist; otherwise PrintPathException stops the report before any
        /// file or database row is written.
        /// </summary>
        private void SetCpDocumentPath(CpDocument cpDocument)
        {
            string listToolOutputPath = ListToolSettings.GetListToolSettings().ListToolOutputPath;
            if (!Directory.Exists(listToolOutputPath))
            {
                throw new PrintPathException("Path for MelbeVexReport.cp was wrong or not exist:" + listToolOutputPath);
            }
            cpDocument.SetCpFilePath(Path.Combine(listToolOutputPath, Resource.FilledCpFileName));
        }

        /// <summary>
        /// Expects a first Print entry holding a file name relative to FormatFiles. Without a
        /// FormatFiles folder the name stays unchanged. Reopened documents go through
        /// UpdateCpDocumentPrintSection instead.
        /// </summary>
        private void SetCpDocumentPrintPath(CpDocument cpDocument)
        {
            string formatFiles = GetFormatFilesPath();
            if (string.IsNullOrEmpty(formatFiles)) return;
            cpDocument.Print[0].Print1 = GetFormatFilesString(Path.Combine(formatFiles, cpDocument.Print[0].Print1));
        }

        /// <summary>
        /// Writes the paper size into every Page row marked "x" and saves the layout file, storing
        /// None as A4. Returns what was stored, or None when the layout has no usable Page section;
        /// in that case nothing is saved.
        /// </summary>
        private PaperSizeType SetPaperSizeType(PaperSizeType paperSizeType)
        {
            bool isIsu;
            using (ISession session = SessionManager.GetSession())
            {
                isIsu = CheckIsIsu(session);
            }
            CPDocument.Next.Document layout = GetLayoutDocument(isIsu);
            DataTable layoutPageSection = layout?.GetSection("Page", false);
            if (layoutPageSection == null) return PaperSizeType.None;

            DataColumn currentRecColumn = GetDataColumn(layoutPageSection, "CurrRec");
            DataColumn paperSizeRecColumn = GetDataColumn(layoutPageSection, "PageFormat");
            if (currentRecColumn == null || paperSizeRecColumn == null) return PaperSizeType.None;

            var newPaperType = paperSizeType == PaperSizeType.None ? PaperSizeType.A4 : paperSizeType;
            foreach (DataRow currentLayoutDataRow in layoutPageSection.Rows)
            {
                if (string.Equals(currentLayoutDataRow[currentRecColumn].ToString(), "x"))
                {
                    currentLayoutDataRow[paperSizeRecColumn] = newPaperType.ToString();
                }
            }
            CpDocumentSaver.SaveCpDocument(layout);
            return newPaperType;
        }

        private void UpdateAdditionalLanguage(ISession session, AdditionalLanguage additionalLanguage)
        {
            // English (no additional language) leaves the current layout font as it is, so a font set for an earlier
            // event stays in use.
            if (additionalLanguage == AdditionalLanguage.English) return;

            // The font goes into MainFont of every Globals row marked "x"; the layout file is
            // rewritten only when that section and both columns exist.
            bool isIsu = CheckIsIsu(session);
            CPDocument.Next.Document layout = GetLayoutDocument(isIsu);
            DataTable layoutGlobalsSection = layout?.GetSection("Globals", false);
            if (layoutGlobalsSection == null) return;

            DataColumn currentRecColumn = GetDataColumn(layoutGlobalsSection, "CurrRec");
            DataColumn mainFontRecColumn = GetDataColumn(layoutGlobalsSection, "MainFont");
            if (currentRecColumn == null || mainFontRecColumn == null) return;

            string newFontName = GetFontName(additionalLanguage);

            foreach (DataRow currentLayoutDataRow in layoutGlobalsSection.Rows)
            {
                if (string.Equals(currentLayoutDataRow[currentRecColumn].ToString(), "x"))
                {
                    currentLayoutDataRow[mainFontRecColumn] = newFontName;
                }
            }
            CpDocumentSaver.SaveCpDocument(layout);
        }

        /// <summary>
        /// Rebases a stored Print1 path onto this machine by keeping the part from the last
        /// "FMT_FSK" onwards and joining it to the local FormatFiles folder. Example:
        /// "formatfile=X/FormatFiles/FMT_FSK/a.fmt" becomes "formatfile=" plus the local folder
        /// plus "/FMT_FSK/a.fmt". Without FMT_FSK in it, the entry is left as it is.
        /// </summary>
        private void UpdateCpDocumentPrintSection(CpDocument cpDocument)
        {
            if (cpDocument.Print == null || cpDocument.Print.Count <= 0) return;
            string currentCpPrintName = cpDocument.Print[0]?.Print1 ?? String.Empty;
            int startIndex = currentCpPrintName.LastIndexOf("FMT_FSK", StringComparison.InvariantCulture);
            if (startIndex < 0 || startIndex >= currentCpPrintName.Length) return;
            string formatFilesName = currentCpPrintName.Substring(startIndex);
            cpDocument.Print[0].Print1 = GetFormatFilesString(Path.Combine(GetFormatFilesPath(), formatFilesName));
        }

        /// <summary>
        /// Each overload always writes the file under its plain name; outside Federation mode a
        /// second copy follows under the name that includes the version.
        /// </summary>
        private void WritePdfFile(Segment segment, ExportType exportType, CreatePdfResponse response)
        {
            ExportFolderNameCreator.WritePdfFile(segment, exportType, response.PdfData, response.PdfFileName);
            if (!IsInFederationMode())
            {
                ExportFolderNameCreator.WritePdfFileWithVersion(segment, exportType, response.PdfData, response.PdfFileNameWithVersion);
            }
        }

        private void WritePdfFile(CompetitionEvent competitionEvent, ExportType exportType, CreatePdfResponse response)
        {
            ExportFolderNameCreator.WritePdfFile(competitionEvent, exportType, response.PdfData, response.PdfFileName);
            if (!IsInFederationMode())
            {
                ExportFolderNameCreator.WritePdfFileWithVersion(competitionEvent, exportType, response.PdfData, response.PdfFileNameWithVersion);
            }
        }

        private void WritePdfFile(Category category, ExportType exportType, CreatePdfResponse response)
        {
            ExportFolderNameCreator.WritePdfFile(category, exportType, response.PdfData, response.PdfFileName);
            if (!IsInFederationMode())
            {
                ExportFolderNameCreator.WritePdfFileWithVersion(category, exportType, response.PdfData, response.PdfFileNameWithVersion);
            }
        }
    }
}
