using System;

namespace ServiceContracts.Print
{
    /// <summary>
    ///  The attribute is placed in the Printing project next to the certain report class.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class ReportLevelAttribute : Attribute
    {
        /// <summary>
        /// Tags a report class with its output level so the level can be read back by reflection.
        /// </summary>
        public ReportLevelAttribute(OutputLevel level)
        {
            Level = level;
        }

        /// <summary>
        /// Has a public setter, so the level can change after construction.
        /// </summary>
        public OutputLevel Level { get; set; }
    }
}
