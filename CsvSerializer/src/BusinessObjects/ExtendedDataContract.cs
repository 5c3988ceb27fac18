using System;

namespace CsvSerializer.BusinessObjects
{
    /// <summary>
    ///     Csv file containing data
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    public class ExtendedDataContract : Attribute
    {
        /// <summary>
        ///     Filename
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Culture that sets number formating to export
        /// </summary>
        public string Culture { get; set; }
    }
}
