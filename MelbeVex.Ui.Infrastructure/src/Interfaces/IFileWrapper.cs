/*
 * Contract for checking a directory and for writing either bytes or text to a file path.
 */
namespace MelbeVex.Ui.Infrastructure.Interfaces
{
    public interface IFileWrapper
    {
        bool CheckDirectory(string filePath);
        void WriteTo(string filepath, byte[] fileContent);

        void WriteTo(string filepath, string fileContent);
    }
}
