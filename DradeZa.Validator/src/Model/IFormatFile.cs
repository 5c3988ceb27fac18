/*
 * Describes one file's record: path, ID, MD5 hash, version and last change, plus flags for a wrong
 * hash or version.
 */
namespace DradeZa.Validator.Model
{
    public interface IFormatFile
    {
        int FileID { set; get; }
        string Filepath { set; get; }
        string Message { set; get; }
        bool IsMD5Wrong { set; get; }
        bool IsVersionWrong { set; get; }
        string MD5Hash { set; get; }
        string Fileversion {set; get; }
        string LastChange { set; get; }
        string Error { set; get; }
    }
}
