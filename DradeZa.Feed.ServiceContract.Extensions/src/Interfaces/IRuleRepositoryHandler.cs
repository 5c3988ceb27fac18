/*
 * Declares listing embedded resource names and opening a resource by name as a stream.
 */
using System.IO;

namespace DradeZa.Feed.ServiceContract.Extensions.Interfaces
{
    public interface IRuleRepositoryHandler
    {
        string[] GetManifestResourceNames();
        Stream GetManifestResourceStream(string resourceName);
    }
}
