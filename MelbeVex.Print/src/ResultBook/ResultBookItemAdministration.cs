/*
 * Keeps the list of extra result-book PDFs in ResultbookItems.csv in the export root folder, with
 * one item per line. If the file is missing, GetResultBookItems builds default event-level entries
 * that point at fixed PDF names in that folder, and writes them out so that later calls read the
 * file instead. SaveResultBookItems writes a list back to that file and falls back to the last
 * loaded list when it is passed null.
 */
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.CommonCodes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using JetBrains.Annotations;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace MelbeVex.Print.ResultBook
{
    [UsedImplicitly]
    public class ResultBookItemAdministration : IResultBookItemAdministration
    {
        private List<ResultBookItem> _resultBookItems;

        public IExportFolderNameCreator ExportFolderNameCreator { get; set; }

        public List<ResultBookItem> GetResultBookItems()
        {
            // Each call starts a new list and replaces the one kept from the previous call.
            _resultBookItems = new List<ResultBookItem>();

            var savePath = Path.Combine(ExportFolderNameCreator.GetExportFolderDirectoryWithRoot(), "ResultbookItems.csv");
            if (File.Exists(savePath))
            {
                // Every line is parsed, so a blank line in the file makes Enum.Parse throw.
                foreach (var line in File.ReadAllLines(savePath))
                {
                    _resultBookItems.Add(new ResultBookItem(line));
                }
            }
            else
            {
                var exportFolderDirectoryWithRoot = ExportFolderNameCreator.GetExportFolderDirectoryWithRoot();

                // The first entry has no level, so it gets no level element. Its bookmark
                // "@EventName" is replaced with the event name when the result book is built.
                _resultBookItems.Add(new ResultBookItem(Level.Event, Path.Combine(exportFolderDirectoryWithRoot, "Protocol_Page0.pdf"), "@EventName", ""));
                _resultBookItems.Add(new ResultBookItem(Level.Event, Path.Combine(exportFolderDirectoryWithRoot, "Protocol_Page1.pdf"), "Protocol Headpage", "1"));
                _resultBookItems.Add(new ResultBookItem(Level.Event, Path.Combine(exportFolderDirectoryWithRoot, "Protocol_Page2.pdf"), "International Skating Union", "1"));
                _resultBookItems.Add(new ResultBookItem(Level.Event, Path.Combine(exportFolderDirectoryWithRoot, "Protocol_Page3.pdf"), "Time Schedule", "1"));
                _resultBookItems.Add(new ResultBookItem(Level.Event, Path.Combine(exportFolderDirectoryWithRoot, "Protocol_Page4.pdf"), "Officials", "1"));
                _resultBookItems.Add(new ResultBookItem(Level.Event, Path.Combine(exportFolderDirectoryWithRoot, "Protocol_Page5.pdf"), "Participants ISU Members", "1"));
                _resultBookItems.Add(new ResultBookItem(Level.Event, Path.Combine(exportFolderDirectoryWithRoot, "Protocol_OC.pdf"), "Organizing Committee", "1"));
                _resultBookItems.Add(new ResultBookItem(Level.Event, Path.Combine(exportFolderDirectoryWithRoot, "Protocol_LOC.pdf"), "Local Organizing Committee", "1"));

                // Writing the defaults to disk means later edits to the file take effect instead
                // of these defaults.
                SaveResultBookItems(_resultBookItems);
            }

            return _resultBookItems;
        }

        public void SaveResultBookItems(List<ResultBookItem> resultBookItemList)
        {
            var builder = new StringBuilder();

            // Passing null is valid only after GetResultBookItems has run. Otherwise the fallback
            // field is null and the loop throws.
            foreach (var item in resultBookItemList ?? _resultBookItems)
            {
                builder.AppendLine(item.ToCsvString());
            }

            var path = ExportFolderNameCreator.GetExportFolderDirectoryWithRoot();
            ExportFolderNameCreator.WriteFile(path, "ResultbookItems.csv", builder.ToString(), 1);
        }

        public ResultBookItemAdministration()
        {
        }
    }
}
