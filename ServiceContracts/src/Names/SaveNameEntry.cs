using System.Collections.Generic;

namespace ServiceContracts.Names
{
    /// <summary>
    /// The names of one writer output type.
    /// </summary>
    public class SaveNameEntry
    {
        /// <summary>
        /// All names this person has eg. "national name", "anonym", "abbreviation", "pronunceable"
        /// </summary>
        public List<OutputName> Names { get; set; }

        /// <summary>
        /// This is the name of the writer which saved the name in the table, eg. DE or ZH
        /// </summary>
        public string OutputTypeName { get; set; }
    }
}
