using System.Collections.Generic;

namespace ServiceContracts.Lanrotro
{
    /// <summary>
    /// Base of every federation hub response. Success starts true and is cleared on failure, with
    /// ErrorMessage saying why. The save counts, warnings and missing dependencies report what an
    /// import stored in the database; MissingDependencies maps a dependency type to the ids that
    /// were not found.
    /// </summary>
    public class Response : global::ServiceContracts.Response
    {
        /// <summary>
        /// Text of the service's X-Api-Compatibility-Warning header, when it sent one.
        /// </summary>
        public string ApiCompatibilityWarning { get; set; }

        public int FailedSaveCount { get; set; }

        public Dictionary<string, List<string>> MissingDependencies { get; set; } = new Dictionary<string, List<string>>();

        public int SavedCount { get; set; }

        public bool Success { get; set; } = true;

        public List<string> Warnings { get; set; } = new List<string>();
    }
}
