using System.Collections.Generic;
using System.IO;
using CsvSerializer.Dto;

namespace CsvSerializer.Interfaces
{
    /// <summary>
    ///     Csv
    /// </summary>
    /// <typeparam name="T">Datatype</typeparam>
    public interface ICsv<T>
    {
        /// <summary>
        ///     Filename of the file
        /// </summary>
        string Filename { get; set; }

        /// <summary>
        ///     Datas of the csv file
        /// </summary>
        List<T> DataList { get; }

        /// <summary>
        ///     Serialize a csv file into a string
        /// </summary>
        /// <param name="fieldBrackets">Brakets around fields</param>
        /// <param name="sport">Filter on sport</param>
        /// <returns>String that represent a csv file</returns>
        string SerializeToString(string fieldBrackets = "", string sport = null);

        /// <summary>
        /// Serialize the header only
        /// </summary>
        /// <param name="fieldBrackets">Brakets around fields</param>
        /// <param name="sport">Filter on sport</param>
        /// <returns>String that represent header</returns>
        string SerializeHeaderOnly(string fieldBrackets = "", string sport = null);

        /// <summary>
        /// Serialize the body only
        /// </summary>
        /// <param name="fieldBrackets">Brakets around fields</param>
        /// <param name="sport">Filter on sport</param>
        /// <returns>String that represent body</returns>
        string SerializeBodyOnly(string fieldBrackets = "", string sport = null);

        /// <summary>
        ///     Serialize a csv file into a stream
        /// </summary>
        /// <param name="fieldBrackets">Brakets around fields</param>
        /// <param name="sport">Filter on sport</param>
        /// <returns>Stream containing the csv file</returns>
        Stream SerializeToStream(string fieldBrackets = "", string sport = null);

        /// <summary>
        ///     Serialize a csv file into a string
        /// </summary>
        /// <param name="fieldBrackets">Brakets around fields</param>
        /// <param name="sport">Filter on sport</param>
        /// <returns>CsvDto that represent the csv file</returns>
        CsvDto SerializeToCsvDto(string fieldBrackets = "", string sport = null);
    }
}
