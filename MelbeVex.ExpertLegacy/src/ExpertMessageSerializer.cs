/*
 * Appends logged Expert protocol lines to one text file per skater. The constructor subscribes
 * WriteMessage to MessageReceivedEvent. Each entry that has a segment and a nonzero skater id goes
 * into the segment's expert-log export folder, inside a subfolder for its day. A lock makes writes
 * happen one at a time, and any exception is logged instead of reaching the publisher.
 */
using System;
using System.IO;
using System.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Event.Expert;
using Prism.Events;

namespace MelbeVex.ExpertLegacy;
public class ExpertMessageSerializer
{
    /// <summary>
    /// Assigned from outside and not by the constructor; WriteMessage needs it for every entry it
    /// writes.
    /// </summary>
    public IExportFolderNameCreator ExportFolderNameCreator { get; set; }
    public ILoggingWrapper Logger { get; set; }

    public ExpertMessageSerializer(IEventAggregator eventAggregator, ILoggingWrapper wrapper)
    {
        Logger = wrapper;
        eventAggregator.GetEvent<MessageReceivedEvent>().Subscribe(WriteMessage);
    }

    private readonly object _lock = new();

    private static string RemoveIllegalFileNameChars(string input)
    {
        var invalidFileNameChars = System.IO.Path.GetInvalidFileNameChars();
        // Removes every character that is not allowed in a file name, so the day folder name is
        // always a valid path part.
        return new string(input.Where(c => !invalidFileNameChars.Contains(c)).ToArray());
    }

    private void WriteMessage(MessageInfoDto messageInfo)
    {
        // Entries logged before a segment and a skater are both selected are dropped without being
        // written.
        if (messageInfo.Segment == null)
        {
            return;
        }

        if (messageInfo.SkaterId == 0)
        {
            return;
        }

        lock (_lock)
        {
            try
            {
                var directoryInfo = new DirectoryInfo(Path.Combine(
                    ExportFolderNameCreator.GetExportFolderDirectoryWithRoot(messageInfo.Segment, ExportType.ExpertLog),
                    RemoveIllegalFileNameChars(messageInfo.TimeStamp.ToString("yyyyMMdd"))));
                if (!directoryInfo.Exists)
                {
                    directoryInfo.Create();
                }

                // The skater id is padded to at least two digits: skater 7 writes to "07.tlo" and
                // skater 123 to "123.tlo".
                var fileInfo = new FileInfo(Path.Combine(directoryInfo.FullName, messageInfo.SkaterId.ToString("00") + ".tlo"));
                using (var w = new StreamWriter(fileInfo.Open(FileMode.Append, FileAccess.Write)))
                {
                    var fullMessage =
                        $"T:{messageInfo.TimeStamp:yyyy.MM.dd} {messageInfo.TimeStamp:HH:mm:ss.fff} {messageInfo.Mode}:{messageInfo.Message}";
                    w.WriteLine(fullMessage);
                    // Each entry is followed by an empty line, so entries are separated by blank
                    // lines in the file.
                    w.WriteLine();
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, "Could not write TLO file.");
            }
        }
    }
}
