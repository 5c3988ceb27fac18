/*
 * One synchronous call that creates a start list text file.
 */
namespace ServiceContracts.TextOutput
{
    public interface ITextOutputHub
    {
        Response CreateStartListTextFile(CreateStartListTextFileRequest request);
    }
}
