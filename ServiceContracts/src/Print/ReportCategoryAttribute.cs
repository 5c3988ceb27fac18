using System;

namespace ServiceContracts.Print
{
    /// <summary>
    ///  The attribute is placed in the Printing project next to the certain report class.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class ReportCategoryAttribute : Attribute
    {
        /// <summary>
        /// Tags a report class with its category so the category can be read back by reflection.
        /// </summary>
        public ReportCategoryAttribute(ReportCategory category)
        {
            Category = category;
        }

        /// <summary>
        /// Has a public setter, so the category can change after construction.
        /// </summary>
        public ReportCategory Category { get; set; }
    }
}
