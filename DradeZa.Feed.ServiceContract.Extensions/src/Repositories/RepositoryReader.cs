/*
 * Loads JSON resources by name and deserializes them, caching each result per resource so its
 * stream is read once. Resource names are listed once when the reader is built; a lookup matches
 * the name plus ".json" case-insensitively and returns the type's default when nothing matches.
 */
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Reflection;
using EnsureThat;
using Newtonsoft.Json;
using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Repositories
{
    public class RepositoryReader
    {
        /// <summary>
        /// Entries are keyed by resource name alone, so each resource must always be read as the
        /// same T for the cast to hold.
        /// </summary>
        private readonly ConcurrentDictionary<string, object> _repositoryCache = new ConcurrentDictionary<string, object>();

        private readonly JsonSerializer _serializer;
        private readonly string[] _embeddedResources;
        private readonly IRuleRepositoryHandler _ruleRepositoryHandler;

        public RepositoryReader(JsonSerializer serializer, IRuleRepositoryHandler ruleRepositoryHandler)
        {
            Ensure.That(serializer, nameof(serializer)).IsNotNull();

            // A null handler falls back to this assembly's embedded resources.
            _ruleRepositoryHandler = ruleRepositoryHandler ?? new EmbeddedResourceHandler(Assembly.GetExecutingAssembly());
            _serializer = serializer;
            _embeddedResources = _ruleRepositoryHandler.GetManifestResourceNames();
        }

        public T ReadAndDeserialize<T>(string resourceName)
        {
            //look for a resource on the same path

            //make required path   
            var resourcePathExpected = resourceName + ".json";

            //look for a match on full path (case-insensitively)
            var resourcePath = _embeddedResources.SingleOrDefault(p => p.Equals(resourcePathExpected, System.StringComparison.OrdinalIgnoreCase));
            if (resourcePath == null)
            {
                return default(T);
            }

            // Under contention GetOrAdd may run the factory more than once, but only one value is
            // kept and returned to every caller.
            return (T)_repositoryCache.GetOrAdd(resourcePath, (r) => ReadAndDeserializeWithoutCache<T>(r));
        }

        private T ReadAndDeserializeWithoutCache<T>(string resource)
        {
            using (var reader = new StreamReader(_ruleRepositoryHandler.GetManifestResourceStream(resource)))
            {
                return _serializer.Deserialize<T>(new JsonTextReader(reader));
            }
        }
    }
}
