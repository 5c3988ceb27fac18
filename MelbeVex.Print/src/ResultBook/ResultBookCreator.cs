/*
 * Builds an XML merge list that names the PDF files to combine into a result book, in order, with
 * a bookmark title and an optional outline level for each. CreateResultBook starts a new document
 * and adds the event-level items from ResultBookItemAdministration. Then, for each category
 * ordered by the start time of its last segment, it adds the category's generated reports, the
 * category-level items, and each segment's reports. The name fields follow the loop as it moves
 * on, so the placeholders in item bookmarks resolve to the event, category or segment current at
 * that point. The result is saved as Resultbook.xml in the event's PDF export folder.
 */
using AutoMapper;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.CommonCodes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using JetBrains.Annotations;
using ServiceContracts.Print;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace MelbeVex.Print.ResultBook
{
    [UsedImplicitly]
    // ReSharper disable once ClassNeverInstantiated.Global
    public class ResultBookCreator : IResultBookCreator
    {
        /// <summary>
        /// These three name fields are set while walking the event and are read only by
        /// ReplaceNames. They are not reset between calls.
        /// </summary>
        private string _categoryName;
        private string _competitionEventName;
        /// <summary>
        /// _doc is rebuilt on each CreateResultBook call. _mergeNode is its root, and every file
        /// element is appended to it.
        /// </summary>
        private XmlDocument _doc;
        private XmlNode _mergeNode;
        private string _segmentName;

        /// <summary>
        /// These collaborators are injected as properties and must all be set before
        /// CreateResultBook runs.
        /// </summary>
        public IExportFolderNameCreator ExportFolderNameCreator { get; set; }
        public IMapper Mapper { get; set; }
        public IOrisToReportNames OrisToReportNames { get; set; }
        public IPdfFileNameCreator PdfFileNameCreator { get; set; }
        public IResultBookItemAdministration ResultBookItemAdministration { get; set; }
        public IResultSystemCode ResultSystemCode { get; set; }

        public void CreateResultBook(CompetitionEvent competitionEvent)
        {
            CreateDocument();
            _competitionEventName = competitionEvent.Name;

            // One list serves both the event-level pass and the category-level pass.
            var resultBookItems = ResultBookItemAdministration.GetResultBookItems();
            if (resultBookItems.Count > 0) AddNotSelfCreatedReports(resultBookItems, Level.Event);
            // A category with no segments has a null key, and the default comparer sorts null keys
            // first, so such categories come before all others.
            foreach (var category in competitionEvent.Categories.OrderBy(x => x.GetLastSegment()?.StartTime))
            {
                _categoryName = category.Name;
                AddCategoryReport(category);
                // Category-level items follow the category's own reports. At this point
                // @SegmentName resolves to the most recently set segment name, which is null
                // before the first segment is visited.
                AddNotSelfCreatedReports(resultBookItems, Level.Category);
                foreach (var segment in category.Segments)
                {
                    _segmentName = segment.Name;
                    AddSegmentReports(segment);
                }
            }

            // The folder is created if it is missing, because XmlDocument.Save cannot write into a
            // directory that does not exist.
            var saveFolder = ExportFolderNameCreator.GetExportFolderDirectoryWithRoot(competitionEvent, ExportType.PDF);
            var folderInfo = new DirectoryInfo(saveFolder);
            if (!folderInfo.Exists) folderInfo.Create();
            _doc.Save(Path.Combine(saveFolder, "Resultbook.xml"));
        }

        private void AddCategoryReport(Category category)
        {
            // The category protocol gets level "1". The category's other reports get level "2".
            CreatePdfNode(PrintTable.CategoryProtocols, category, "1");
            // The Kripp score list is left out for team competitions, both here and at segment
            // level.
            if (category.ParentEvent.CompetitionSetting.CompetitionType != CompetitionType.Teams)
            {
                CreatePdfNode(PrintTable.KrippScoreListEventlevel, category, "2");
            }

            CreatePdfNode(PrintTable.ListOfEntries, category, "2");
            CreatePdfNode(PrintTable.Records, category, "2");
        }

        private void AddNotSelfCreatedReports(IEnumerable<ResultBookItem> resultBookItems, Level discipline)
        {
            var reportItems = resultBookItems.Where(x => x.EventLevel == discipline).ToList();
            foreach (var reportItem in reportItems)
            {
                // The item's own Level string is passed on, so an item with an empty Level gets no
                // level element.
                CreateFileNote(reportItem.PdfPath, ReplaceNames(reportItem.BookmarkTitle), reportItem.Level);
            }
        }

        private void AddSegmentReports(Segment segment)
        {
            CreatePdfNode(PrintTable.GroupProtocols, segment);
            if (segment.ParentCategory.ParentEvent.CompetitionSetting.CompetitionType != CompetitionType.Teams)
            {
                CreatePdfNode(PrintTable.KrippScoreList, segment);
            }

            CreatePdfNode(PrintTable.MedalStandings, segment);
        }

        private void CreateDocument()
        {
            // A new document replaces any earlier one, so each result book starts with an empty
            // merge list.
            _doc = new XmlDocument();

            var xmlDeclaration = _doc.CreateXmlDeclaration("1.0", "UTF-8", null);
            _doc.AppendChild(xmlDeclaration);

            // create merge node
            _mergeNode = _doc.CreateElement("merge");
            _doc.AppendChild(_mergeNode);
        }

        /// <summary>
        /// Method to create a file node at the xml tree
        /// </summary>
        /// <param name="savePath">Path to file that should be added to the tree</param>
        /// <param name="pdfFileName">Name of the pdf file that should be linked in the tree</param>
        private void CreateFileNote(string savePath, string pdfFileName, string levelValue)
        {
            // Child elements are written in a fixed order: path, pages, bookmark, then the
            // optional level. levelValue must not be null, because Trim is called on it. A value
            // that is empty or only spaces leaves the level element out.
            var fileNote = _doc.CreateElement("file");
            var pathNote = _doc.CreateElement("path");
            pathNote.InnerText = savePath;

            // every html file starts on an individual page so we will use the complete page range
            var pageNote = _doc.CreateElement("pages");
            pageNote.InnerText = "all";

            // use bookmark title to link all the pdf's in the resultbook
            var bookmarkNote = _doc.CreateElement("bookmark");
            bookmarkNote.InnerText = pdfFileName;

            // append all nodes from file node to document
            fileNote.AppendChild(pathNote);
            fileNote.AppendChild(pageNote);
            fileNote.AppendChild(bookmarkNote);

            // only if the passed level is not empty, this will add the optional node
            if (string.Empty != levelValue.Trim())
            {
                var levelNote = _doc.CreateElement("level");
                levelNote.InnerText = levelValue;
                fileNote.AppendChild(levelNote);
            }

            _mergeNode.AppendChild(fileNote);
        }

        private void CreatePdfNode(PrintTable orisCode, Segment segment)
        {
            // The file name comes from the segment's result system code and the report title with
            // its spaces removed, so a title such as "Medal Standings" becomes "MedalStandings".
            var resultSystemCode = ResultSystemCode.GetFrom(segment, Level.Segment);
            var reportTitle = OrisToReportNames.GetReportNameFrom(Mapper.Map<string>(orisCode));

            var filename = PdfFileNameCreator.GenerateFilename(resultSystemCode, reportTitle.Replace(" ", ""));

            var htmlFile = Path.Combine(ExportFolderNameCreator.GetExportFolderDirectoryWithRoot(segment, ExportType.PDF), filename);

            // Segment reports always sit at level "2".
            const string levelValue = "2";
            // The bookmark reads "<category> - <report title> <segment>".
            var pdfFileName = $"{segment.ParentCategory.Name} - {reportTitle} {segment.Name}";

            CreateFileNote(htmlFile, pdfFileName, levelValue);
        }

        private void CreatePdfNode(PrintTable orisCode, Category category, string levelValue)
        {
            var resultSystemCode = ResultSystemCode.GetFrom(category, Level.Category);
            var reportTitle = OrisToReportNames.GetReportNameFrom(Mapper.Map<string>(orisCode));

            var filename = PdfFileNameCreator.GenerateFilename(resultSystemCode, reportTitle.Replace(" ", ""));

            var htmlFile = Path.Combine(ExportFolderNameCreator.GetExportFolderDirectoryWithRoot(category, ExportType.PDF), filename);

            // Category bookmarks use the same form but have no segment suffix.
            var pdfFileName = category.Name + " - " + reportTitle;

            CreateFileNote(htmlFile, pdfFileName, levelValue);
        }

        private string ReplaceNames(string itemBookmarkTitle)
        {
            // The placeholders are replaced one after another. A field that is still null removes
            // its placeholder, because string.Replace with a null replacement deletes the matches.
            return itemBookmarkTitle
                .Replace("@EventName", _competitionEventName)
                .Replace("@CategoryName", _categoryName)
                .Replace("@SegmentName", _segmentName);
        }
    }
}
