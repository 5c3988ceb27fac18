/*
 * Gathers file-system operations into one contract: reading a file as lines or bytes, writing
 * lines, checking a file or directory, and listing files.
 */
namespace DradeZa.Validator.Model
{
    using System.Collections.Generic;

    public interface IFilesOperation
    {
        List<string> GetAllLinesFromFile(string filepath);
        bool WriteAllLineToFile(string filepath, IEnumerable<string> lines);
        bool ValidateDirectory(string startfolder);
        bool IsExistsFile(string filepath);
        IEnumerable<string> GetAllFilesFromDirectory(string searchpath, string fileendingfilter);
        byte[] GetAllBytesFromFile(string filepath);
    }
}
