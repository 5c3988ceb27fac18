/*
 * Names and writes export folders and files for a segment, category or competition event. Each of
 * these three levels has an overload of GetExportFolderDirectory,
 * GetExportFolderDirectoryWithRoot, WritePdfFile and WritePdfFileWithVersion, so supporting
 * another level means adding an overload of all four. File name and text writing exist only for a
 * segment, plus one text overload that takes an explicit directory and file name. Every write
 * method returns a bool and takes a count that is 1 when omitted.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Infrastructure.Common;

public interface IExportFolderNameCreator
{
	string GetCompetitionEventFolderName(CompetitionEvent competitionEvent);
	/// <summary>
	/// The three overloads differ only in the level type, and withVersion is false in each when
	/// omitted.
	/// </summary>
	string GetExportFolderDirectory(Segment segment, ExportType exportType, bool withVersion = false);
	string GetExportFolderDirectory(Category category, ExportType exportType, bool withVersion = false);
	string GetExportFolderDirectory(CompetitionEvent competitionEvent, ExportType exportType, bool withVersion = false);
	string GetExportFolderDirectoryWithRoot(Segment segment, ExportType exportType);
	string GetExportFolderDirectoryWithRoot(Category category, ExportType exportType);
	string GetExportFolderDirectoryWithRoot(CompetitionEvent competitionEvent, ExportType exportType);
	/// <summary>
	/// Takes no level at all, unlike the three overloads above it.
	/// </summary>
	string GetExportFolderDirectoryWithRoot();
	string GetFileName(Segment segment, ExportType exportType);
	string GetRoot();
	/// <summary>
	/// Takes content as a StringBuilder, while the string overload below takes a directory path and
	/// file name in place of a Segment and ExportType.
	/// </summary>
	bool WriteFile(Segment segment, ExportType exportType, System.Text.StringBuilder content, int count = 1);
	bool WriteFile(string directoryPath, string fileName, string content, int count = 1);
	/// <summary>
	/// PDF content comes as a byte array, and the caller supplies the file name; count is 1 when
	/// omitted, as in WriteFile.
	/// </summary>
	bool WritePdfFile(Segment segment, ExportType exportType, byte[] content, string pdfFileName, int count = 1);
	bool WritePdfFile(CompetitionEvent competitionEvent, ExportType exportType, byte[] content, string pdfFileName, int count = 1);
	bool WritePdfFile(Category category, ExportType exportType, byte[] content, string pdfFileName, int count = 1);
	/// <summary>
	/// Versioned counterparts of WritePdfFile with the same parameters, listed in category,
	/// segment, event order.
	/// </summary>
	bool WritePdfFileWithVersion(Category category, ExportType exportType, byte[] content, string pdfFileName, int count = 1);
	bool WritePdfFileWithVersion(Segment segment, ExportType exportType, byte[] content, string pdfFileName, int count = 1);
	bool WritePdfFileWithVersion(CompetitionEvent competitionEvent, ExportType exportType, byte[] content, string pdfFileName, int count = 1);
}
