/*
 * Plain mutable record for IFormatFile: an id, a path, hash and version strings with a flag
 * marking either as wrong, a last-change string, and message and error text.
 */
using DradeZa.Validator.Model;

namespace DradeZa.Validator.Signation.Model
{
    public class SignationFormatFile : IFormatFile
    {
        public int FileID { get; set; }
        public string Filepath { get; set; }
        public string Message { get; set; }
        public bool IsMD5Wrong { get; set; }
        public bool IsVersionWrong { get; set; }
        public string MD5Hash { get; set; }
        public string Fileversion { get; set; }
        public string LastChange { get; set; }
        public string Error { get; set; }
    }
}
