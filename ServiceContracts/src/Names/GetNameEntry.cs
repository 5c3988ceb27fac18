using System.Collections.Generic;

namespace ServiceContracts.Names
{
    /// <summary>
    /// Adds the generated name forms to the saved names.
    /// </summary>
    public class GetNameEntry : SaveNameEntry
    {
        /// <summary>
        /// Transmit the my know names
        /// </summary>
        public List<OutputName> GeneratedNames { get; set; }
    }
}
