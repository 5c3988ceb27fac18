using System;

namespace CsvSerializer.BusinessObjects
{
    /// <summary>
    /// Data member
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, Inherited = false, AllowMultiple = false)]
    public class ExtendedDataMember : Attribute
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="ExtendedDataMember" /> class.
        /// </summary>
        public ExtendedDataMember()
        {
            // Empty means the column appears for every sport filter. Sport must stay non-null,
            // since filtering calls Sport.Equals and would throw on null.
            Sport = string.Empty;
        }

        /// <summary>
        ///     Column name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        ///     Order of the column
        /// </summary>
        public int Order { get; set; }

        /// <summary>
        ///     Sport that contains this field, empty for all sports
        /// </summary>
        public string Sport { get; set; }

        /// <summary>
        ///     Format of the number
        /// </summary>
        public string NumberFormat { get; set; }
    }
}
