using System.Collections.Generic;

namespace CsvSerializer.Dto
{
    /// <summary>
    ///     Csv file with object in datalist
    /// </summary>
    public class CsvDto
    {
        /// <summary>
        ///     Filename of the csv file
        /// </summary>
        public string Filename { get; set; }

        /// <summary>
        ///     Header of the csv file
        /// </summary>
        public string Header { get; set; }

        /// <summary>
        ///     Data dto list
        /// </summary>
        public List<string> DataList { get; private set; }

        /// <summary>
        ///     Constructor
        /// </summary>
        public CsvDto()
        {
            // The list is created here so rows can be added without a null check. It holds one
            // joined line per record and never the header.
            DataList = new List<string>();
        }
    }
}
