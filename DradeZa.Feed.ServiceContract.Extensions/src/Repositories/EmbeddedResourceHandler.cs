/*
 * Maps the assembly's embedded resources to short names by removing or adding one fixed prefix.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using EnsureThat;
using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Repositories
{
    internal class EmbeddedResourceHandler : IRuleRepositoryHandler
    {
        private const string EMBEDDED_RES_PREFIX = "DradeZa.Feed.ServiceContract.Extensions.ValidationRules.";
        private readonly Assembly _assembly;
        public EmbeddedResourceHandler(Assembly assembly)
        {
            Ensure.That(assembly, nameof(assembly)).IsNotNull();

            _assembly = assembly;
        }

        public string[] GetManifestResourceNames()
        {
            // Expects every manifest resource name to begin with the prefix; its length is cut
            // from the front, so the prefix followed by "a.json" becomes "a.json".
            return _assembly.GetManifestResourceNames().Select(p => p.Substring(EMBEDDED_RES_PREFIX.Length)).ToArray();
        }

        public Stream GetManifestResourceStream(string resourceName)
        {
            // Adds the prefix back, so the short names from the listing open the matching stream.
            return _assembly.GetManifestResourceStream(EMBEDDED_RES_PREFIX + resourceName);
        }
    }
}
