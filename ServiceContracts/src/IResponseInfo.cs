/*
 * Error state a response exposes: a flag and a message, both settable.
 */
namespace ServiceContracts
{
    public interface IResponseInfo
    {
        bool HasErrors { get; set; }
        string ErrorMessage { get; set; }
    }
}
