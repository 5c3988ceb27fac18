/*
 * Builds the folder layout and file names for exported competition data and writes text or byte
 * content into it. Folder paths are relative, shaped Export/<event>/<type
 * folder>[/<category>[/<segment>]][/Version]. The WithRoot methods and the writers prefix them
 * with the application's physical path from ApplicationEnvironment, which must be set before any
 * of them runs. Every name taken from the domain model passes through RemoveIllegalFileNameChars
 * first. The writers create a missing target directory and, on an IOException, retry under a name
 * prefixed with TEMP for a bounded number of attempts, reporting the outcome as a bool instead of
 * throwing.
 */
using System;
using System.IO;
using System.Linq;

using MelbeVex.Infrastructure.DomainModel.Competition;
using System.Text;

namespace MelbeVex.Infrastructure.Common;

public class ExportFolderNameCreator : IExportFolderNameCreator
{
    private const string EXPORT = "Export";
    /// <summary>
    /// Extra folder level appended after the type and sub folders when withVersion is true.
    /// </summary>
    private const string PDF_VERSION = "Version";
    /// <summary>
    /// Added to the file name on each retry after an IOException, so a retry writes a differently
    /// named file instead of the locked one.
    /// </summary>
    private const string TEMP = "[TEMP]_";

    /// <summary>
    /// Read on every call to GetRoot and the parameterless WithRoot method, so it must be assigned
    /// before either runs or a NullReferenceException follows.
    /// </summary>
    public ApplicationEnvironment ApplicationEnvironment { get; set; }

    /// <summary>
    /// Uses the event's ShortName when it is non-empty, otherwise its Name, with illegal file name
    /// characters stripped; a null Name with no ShortName throws inside RemoveIllegalFileNameChars.
    /// </summary>
    public string GetCompetitionEventFolderName(CompetitionEvent competitionEvent)
    {
        var exportFolderName = new StringBuilder();
        exportFolderName.Append(string.IsNullOrEmpty(competitionEvent.ShortName)
            ? RemoveIllegalFileNameChars(competitionEvent.Name)
            : RemoveIllegalFileNameChars(competitionEvent.ShortName));

        return exportFolderName.ToString();
    }

    /// <summary>
    /// Example: category 'Men' and segment 'Short Program' with ExportType.PDF give
    /// Export/&lt;event&gt;/PDF/Men/Short Program, with Version added when withVersion is true;
    /// DirectoryInfo.ToString returns the combined path as given, so the result stays relative.
    /// </summary>
    public string GetExportFolderDirectory(Segment segment, ExportType exportType, bool withVersion = false)
    {
        var subFolderPath = GetSubDirectory(segment);
        var exportFolder = new DirectoryInfo(Path.Combine(EXPORT, GetCompetitionEventFolderName(segment.ParentCategory.ParentEvent), GetExportTypeFolderName(exportType), subFolderPath));
        if (withVersion)
        {
            exportFolder = new DirectoryInfo(Path.Combine(exportFolder.ToString(), PDF_VERSION));
        }
        return exportFolder.ToString();
    }

    /// <summary>
    /// Same layout as the segment overload, but it stops at the category folder.
    /// </summary>
    public string GetExportFolderDirectory(Category category, ExportType exportType, bool withVersion = false)
    {
        var subFolderPath = GetSubDirectory(category);
        var exportFolder = new DirectoryInfo(Path.Combine(EXPORT, GetCompetitionEventFolderName(category.ParentEvent), GetExportTypeFolderName(exportType), subFolderPath));
        if (withVersion)
        {
            exportFolder = new DirectoryInfo(Path.Combine(exportFolder.ToString(), PDF_VERSION));
        }
        return exportFolder.ToString();
    }

    /// <summary>
    /// Event-level folder with no category or segment levels.
    /// </summary>
    public string GetExportFolderDirectory(CompetitionEvent competitionEvent, ExportType exportType, bool withVersion = false)
    {
        var exportFolder = new DirectoryInfo(Path.Combine(EXPORT, GetCompetitionEventFolderName(competitionEvent), GetExportTypeFolderName(exportType)));
        if (withVersion)
        {
            exportFolder = new DirectoryInfo(Path.Combine(exportFolder.ToString(), PDF_VERSION));
        }
        return exportFolder.ToString();
    }

    /// <summary>
    /// Combines GetRoot with the relative segment folder; the Version level is never included here.
    /// </summary>
    public string GetExportFolderDirectoryWithRoot(Segment segment, ExportType exportType)
    {
        var rootDir = GetRoot();
        var folderDir = GetExportFolderDirectory(segment, exportType);
        return new DirectoryInfo(Path.Combine(rootDir, folderDir)).ToString();
    }

    public string GetExportFolderDirectoryWithRoot(Category category, ExportType exportType)
    {
        var rootDir = GetRoot();
        var folderDir = GetExportFolderDirectory(category, exportType);
        return new DirectoryInfo(Path.Combine(rootDir, folderDir)).ToString();
    }

    public string GetExportFolderDirectoryWithRoot(CompetitionEvent competitionEvent, ExportType exportType)
    {
        var rootDir = GetRoot();
        var folderDir = GetExportFolderDirectory(competitionEvent, exportType);
        return new DirectoryInfo(Path.Combine(rootDir, folderDir)).ToString();
    }

    /// <summary>
    /// Absolute path of the top Export folder, the common parent of every folder built above.
    /// </summary>
    public string GetExportFolderDirectoryWithRoot()
    {
        return new DirectoryInfo(Path.Combine(new DirectoryInfo(ApplicationEnvironment.ApplicationPhysicalPath).FullName, EXPORT)).ToString();
    }

    /// <summary>
    /// Returns only a file name, not a path: the export type selects the pattern, spaces are then
    /// removed, and any type other than CSV, TextFile or OacBias yields an empty string.
    /// </summary>
    public string GetFileName(Segment segment, ExportType exportType)
    {
        // path of competitionName + category + segmentname
        var fileName = new StringBuilder();
        var competitionName = RemoveIllegalFileNameChars(segment.ParentCategory.ParentEvent.Name);
        fileName.Append(competitionName);
        fileName.Append(Path.DirectorySeparatorChar);

        var categoryName = RemoveIllegalFileNameChars(segment.ParentCategory.Name);
        fileName.Append(categoryName);
        fileName.Append(Path.DirectorySeparatorChar);

        var segmentName = RemoveIllegalFileNameChars(segment.Name);
        fileName.Append(segmentName);

        var file = string.Empty;
        switch (exportType)
        {
            case ExportType.CSV:
                {
                    // The current local date in yyyyMMdd form means exports made on the same day
                    // get the same name.
                    var currentDate = RemoveIllegalFileNameChars(DateTime.Now.ToString("yyyyMMdd"));
                    file = $"OAC_{categoryName}_{segmentName}_{currentDate}.csv";
                }
                break;
            case ExportType.TextFile:
                file = $"Title-{categoryName}-{segmentName}.txt";
                break;
            case ExportType.OacBias:
                {
                    var currentDate = RemoveIllegalFileNameChars(DateTime.Now.ToString("yyyyMMdd"));
                    file = $"OAC_Bias_{categoryName}_{segmentName}_{currentDate}.csv";
                }
                break;
        }

        // Example: category 'Men', segment 'Short Program' and TextFile give Title-Men-Short
        // Program.txt, which becomes Title-Men-ShortProgram.txt.
        file = file.Replace(" ", string.Empty);
        return file;
    }

    public string GetRoot()
    {
        return new DirectoryInfo(ApplicationEnvironment.ApplicationPhysicalPath).FullName;
    }

    /// <summary>
    /// The name gets count - 1 TEMP prefixes. With the default of 3 it writes
    /// [TEMP]_[TEMP]_&lt;name&gt;, and because count is already 3, an IOException returns false
    /// with no retry. Starting at count 1 gives no prefix, and each retry passes count + 1.
    /// </summary>
    public bool WriteFile(Segment segment, ExportType exportType, StringBuilder content, int count = 3)
    {
        try
        {
            var fileName = GetFileName(segment, exportType);
            for (var index = 1; index < count; index++)
            {
                fileName = TEMP + fileName;
            }

            var rootDir = GetRoot();
            var folderDir = GetExportFolderDirectory(segment, exportType);

            var dir = new DirectoryInfo(Path.Combine(rootDir, folderDir));
            if (dir.Exists == false)
            {
                dir.Create();
            }

            // WriteAllText replaces an existing file of the same name.
            File.WriteAllText(Path.Combine(dir.FullName, fileName), content.ToString());
        }
        catch (IOException)
        {
            // "File  is Occupied by Other Process
            if (count >= 3)
            {
                return false;
            }
            WriteFile(segment, exportType, content, ++count);
            return true;
        }
        catch (System.Exception)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Creates directoryPath if needed and writes content there. Each retry after an IOException
    /// adds one TEMP prefix and increments count, so starting at 1 the names tried are name,
    /// [TEMP]_name and [TEMP]_[TEMP]_name before it returns false.
    /// </summary>
    public bool WriteFile(string directoryPath, string fileName, string content, int count = 3)
    {
        try
        {
            var dir = new DirectoryInfo(directoryPath);
            if (dir.Exists == false)
            {
                dir.Create();
            }

            File.WriteAllText(Path.Combine(dir.FullName, fileName), content);
        }
        catch (IOException)
        {
            // "File  is Occupied by Other Process
            if (count >= 3)
            {
                return false;
            }
            WriteFile(directoryPath, TEMP + fileName, content, ++count);
            return true;
        }
        catch (System.Exception)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Public PDF writers pass withVersion false here and true in the WithVersion variants; with
    /// the default count of 1, a locked target is retried twice under TEMP-prefixed names.
    /// </summary>
    public bool WritePdfFile(Segment segment, ExportType exportType, byte[] content, string pdfFileName, int count = 1)
    {
        return WritePdfFile(segment, exportType, content, pdfFileName, false, count);
    }

    public bool WritePdfFile(CompetitionEvent competitionEvent, ExportType exportType, byte[] content, string pdfFileName, int count = 1)
    {
        return WritePdfFile(competitionEvent, exportType, content, pdfFileName, false, count);
    }

    public bool WritePdfFile(Category category, ExportType exportType, byte[] content, string pdfFileName, int count = 1)
    {
        return WritePdfFile(category, exportType, content, pdfFileName, false, count);
    }

    public bool WritePdfFileWithVersion(Category category, ExportType exportType, byte[] content, string pdfFileName, int count = 1)
    {
        return WritePdfFile(category, exportType, content, pdfFileName, true, count);
    }

    public bool WritePdfFileWithVersion(Segment segment, ExportType exportType, byte[] content, string pdfFileName, int count = 1)
    {
        return WritePdfFile(segment, exportType, content, pdfFileName, true, count);
    }

    public bool WritePdfFileWithVersion(CompetitionEvent competitionEvent, ExportType exportType, byte[] content, string pdfFileName, int count = 1)
    {
        return WritePdfFile(competitionEvent, exportType, content, pdfFileName, true, count);
    }

    /// <summary>
    /// CSV and OacBias share the CSV folder, TextFile goes to StartList, and any unlisted value
    /// goes to NotDefined.
    /// </summary>
    private static string GetExportTypeFolderName(ExportType exportType)
    {
        switch (exportType)
        {
            case ExportType.CSV:
            case ExportType.OacBias:
                return "CSV";
            case ExportType.OAC: return "OAC";
            case ExportType.TextFile: return "StartList";
            case ExportType.PDF: return "PDF";
            case ExportType.ODF: return "ODF";
            case ExportType.TLO: return "TLO";
            case ExportType.SLF: return "SLF";
            default: return "NotDefined";
        }
    }

    /// <summary>
    /// Returns category&lt;separator&gt;segment, each cleaned of illegal characters, giving two
    /// nested folder levels.
    /// </summary>
    private static string GetSubDirectory(Segment segment)
    {
        var subFolderPath = new StringBuilder();
        var categoryName = RemoveIllegalFileNameChars(segment.ParentCategory.Name);

        subFolderPath.Append(categoryName);
        subFolderPath.Append(Path.DirectorySeparatorChar);

        var segmentName = RemoveIllegalFileNameChars(segment.Name);
        subFolderPath.Append(segmentName);

        return subFolderPath.ToString();
    }

    private static string GetSubDirectory(Category category)
    {
        var sb = new StringBuilder();
        var categoryName = RemoveIllegalFileNameChars(category.Name);

        sb.Append(categoryName);

        return sb.ToString();
    }

    /// <summary>
    /// Path.GetInvalidFileNameChars includes the directory separator, so a name containing one
    /// cannot add a folder level; a null input throws from Where.
    /// </summary>
    private static string RemoveIllegalFileNameChars(string input)
    {
        var invalidFileNameChars = Path.GetInvalidFileNameChars();
        return new string(input.Where(c => !invalidFileNameChars.Contains(c)).ToArray());
    }

    /// <summary>
    /// Resolves the folder (with Version if requested), creates it, and writes the bytes, replacing
    /// any existing file. On IOException it returns the result of a retry under a TEMP-prefixed
    /// name until count reaches 3; any other exception returns false.
    /// </summary>
    private bool WritePdfFile(Segment segment, ExportType exportType, byte[] content, string pdfFileName, bool withVersion, int count)
    {
        try
        {
            var rootDir = GetRoot();
            var folderDir = GetExportFolderDirectory(segment, exportType, withVersion);

            var dir = new DirectoryInfo(Path.Combine(rootDir, folderDir));
            if (dir.Exists == false)
            {
                dir.Create();
            }

            File.WriteAllBytes(Path.Combine(dir.FullName, pdfFileName), content);
        }
        catch (IOException)
        {
            // "File  is Occupied by Other Process
            if (count >= 3)
            {
                return false;
            }
            return WritePdfFile(segment, exportType, content, TEMP + pdfFileName, withVersion, ++count);
        }
        catch (System.Exception)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Same flow as the segment writer, but it targets the event-level folder.
    /// </summary>
    private bool WritePdfFile(CompetitionEvent competitionEvent, ExportType exportType, byte[] content, string pdfFileName, bool withVersion, int count)
    {
        try
        {
            var fileName = pdfFileName;
            var rootDir = GetRoot();
            var folderDir = GetExportFolderDirectory(competitionEvent, exportType, withVersion);

            var dir = new DirectoryInfo(Path.Combine(rootDir, folderDir));
            if (dir.Exists == false)
            {
                dir.Create();
            }

            File.WriteAllBytes(Path.Combine(dir.FullName, fileName), content);
        }
        catch (IOException)
        {
            // "File  is Occupied by Other Process
            if (count >= 3)
            {
                return false;
            }
            return WritePdfFile(competitionEvent, exportType, content, TEMP + pdfFileName, withVersion, ++count);
        }
        catch (System.Exception)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Same flow as the segment writer, but it targets the category folder.
    /// </summary>
    private bool WritePdfFile(Category category, ExportType exportType, byte[] content, string pdfFileName,
        bool withVersion, int count)
    {
        try
        {
            var fileName = pdfFileName;
            var rootDir = GetRoot();
            var folderDir = GetExportFolderDirectory(category, exportType, withVersion);

            var dir = new DirectoryInfo(Path.Combine(rootDir, folderDir));
            if (dir.Exists == false)
            {
                dir.Create();
            }

            File.WriteAllBytes(Path.Combine(dir.FullName, fileName), content);
        }
        catch (IOException)
        {
            // "File  is Occupied by Other Process
            if (count >= 3)
            {
                return false;
            }
            return WritePdfFile(category, exportType, content, TEMP + pdfFileName, withVersion, ++count);
        }
        catch (System.Exception)
        {
            return false;
        }

        return true;
    }
}
