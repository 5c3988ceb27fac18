using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using CsvSerializer.BusinessObjects;
using CsvSerializer.Interfaces;

namespace CsvSerializer.Dto
{
    /// <summary>
    ///     Represent a csv file with datas
    /// </summary>
    /// <typeparam name="T">Data type</typeparam>
    public class Csv<T> : ICsv<T>
    {
        /// <summary>
        ///     Datas of the csv file
        /// </summary>
        public List<T> DataList { get; private set; }

        #region ICsv<T> Members

        /// <summary>
        ///     Filename of the file
        /// </summary>
        public string Filename { get; set; }

        #endregion

        /// <summary>
        ///     Constructor
        /// </summary>
        public Csv()
        {
            // The list is created empty so callers can add records directly. An empty list
            // produces a header with no rows.
            DataList = new List<T>();
        }

        #region ICsv<T> Members

        /// <summary>
        ///     Serialize a csv file into a string
        /// </summary>
        /// <param name="fieldBrackets">Brakets around fields</param>
        /// <param name="sport">Filter on sport</param>
        /// <returns>String that represent a csv file</returns>
        public string SerializeToString(string fieldBrackets = "", string sport = null)
        {
            // With a null sport, only properties whose Sport is empty are included. With a named
            // sport, that sport's properties are added to them.
            var c = SerializeToCsvDto(fieldBrackets, sport);

            if (c == null)
            {
                return null;
            }

            var builder = new StringBuilder();

            // add header to the builder
            builder.AppendLine(c.Header);

            // add datas to the builder
            foreach (var l in c.DataList)
            {
                builder.AppendLine(l);
            }

            // return the string builded
            return builder.ToString();
        }

        /// <summary>
        /// Serialize the header only
        /// </summary>
        /// <param name="fieldBrackets">Brakets around fields</param>
        /// <param name="sport">Filter on sport</param>
        /// <returns>String that represent header</returns>
        public string SerializeHeaderOnly(string fieldBrackets = "", string sport = null)
        {
            var c = SerializeToCsvDto(fieldBrackets, sport);

            return c?.Header;
        }


        /// <summary>
        /// Serialize the body only
        /// </summary>
        /// <param name="fieldBrackets">Brakets around fields</param>
        /// <param name="sport">Filter on sport</param>
        /// <returns>String that represent body</returns>
        public string SerializeBodyOnly(string fieldBrackets = "", string sport = null)
        {
            var c = SerializeToCsvDto(fieldBrackets, sport);

            if (c == null)
            {
                return null;
            }

            var builder = new StringBuilder();

            // add datas to the builder
            foreach (var l in c.DataList)
            {
                builder.AppendLine(l);
            }

            // return the string builded
            return builder.ToString();
        }

        /// <summary>
        ///     Serialize a csv file into a stream
        /// </summary>
        /// <param name="fieldBrackets">Brakets around fields</param>
        /// <param name="sport">Filter on sport</param>
        /// <returns>Stream containing the csv file</returns>
        public Stream SerializeToStream(string fieldBrackets = "", string sport = null)
        {
            var content = SerializeToString(fieldBrackets, sport);

            if (content == null)
            {
                return null;
            }

            var ms = new MemoryStream();
            // The writer is not disposed, because disposing it would close the MemoryStream
            // returned to the caller. It writes UTF-8 without a byte order mark.
            var sw = new StreamWriter(ms);

            sw.Write(content);
            sw.Flush();
            // Rewind so the caller reads the content from the start.
            ms.Position = 0;

            return ms;
        }

        /// <summary>
        ///     Serialize a csv file into a string
        /// </summary>
        /// <param name="fieldBrackets">Brackets around fields</param>
        /// <param name="sport">Filter on sport</param>
        /// <returns>CsvDto that represent the csv file</returns>
        public CsvDto SerializeToCsvDto(string fieldBrackets = "", string sport = null)
        {
            // get the data type
            var dataType = typeof(T);

            // T must carry ExtendedDataContract, because First throws InvalidOperationException
            // when the attribute is absent. Every public property of T must also carry
            // ExtendedDataMember, or the First calls below throw.
            var dataCsv =
                dataType.GetCustomAttributes(typeof(ExtendedDataContract), false)
                    .First(x => x is ExtendedDataContract) as ExtendedDataContract;

            // get fields in the class which declare the datamember attribute
            var fields =
                dataType.GetProperties().Where(
                        x => ((ExtendedDataMember) x.GetCustomAttributes(typeof(ExtendedDataMember), true).First())
                                 .Sport.Equals(sport) ||
                             ((ExtendedDataMember) x.GetCustomAttributes(typeof(ExtendedDataMember), true).First())
                                 .Sport.Equals(string.Empty))
                    .Select(info => info.GetCustomAttributes(typeof(ExtendedDataMember), true).First(x => x is ExtendedDataMember))
                    .OfType<ExtendedDataMember>()
                    .OrderBy(attribute => attribute.Order)
                    .Select(attribute => $"{fieldBrackets}{attribute.Name}{fieldBrackets}")
                    .ToList();

            // check if filename is overriden
            if (string.IsNullOrEmpty(Filename))
            {
                // The default is assigned back to Filename, so later calls keep it. For example, a
                // contract Name of "Results" gives "Results.csv".
                Filename = $"{dataCsv?.Name}.csv";
            }

            // build header
            var header = string.Join(";", fields);

            // Numbers fall back to en-US, so 1.5 prints as "1.5". A contract Culture of "fr-FR"
            // prints it as "1,5", which is safe because fields are joined with ";" rather than
            // ",".
            var cultureInfo = dataCsv == null || string.IsNullOrEmpty(dataCsv.Culture)
                ? new CultureInfo("en-US")
                : new CultureInfo(dataCsv.Culture);

            // The column filter and order here must match the header above, or the values shift
            // under the wrong column names.
            var c = new CsvDto {Filename = Filename, Header = header};

            // for each row
            foreach (var dto in DataList)
            {
                // build data row
                var dataRow =
                    dataType.GetProperties().Where(
                            x =>
                                ((ExtendedDataMember) x.GetCustomAttributes(typeof(ExtendedDataMember), true).First())
                                .Sport.Equals(sport) ||
                                ((ExtendedDataMember) x.GetCustomAttributes(typeof(ExtendedDataMember), true).First())
                                .Sport.Equals(string.Empty))
                        .OrderBy(x => ((ExtendedDataMember) x.GetCustomAttributes(typeof(ExtendedDataMember), true).First()).Order)
                        .Select(
                            property =>
                                GetStringValue(
                                    dataType.GetProperty(property.Name)
                                        .GetValue(dto),
                                    fieldBrackets,
                                    ((ExtendedDataMember) property.GetCustomAttributes(typeof(ExtendedDataMember), true)
                                        .First()).NumberFormat, cultureInfo))
                        .ToList();

                // build the row
                c.DataList.Add(string.Join(";", dataRow));
            }

            return c;
        }

        private static string GetStringValue(object value, string fieldBrackets, string numFormat = null, IFormatProvider info = null)
        {
            if (value == null)
            {
                // A null value still yields a bracketed empty field, so the row keeps its column
                // count. With brackets "\"" it gives "\"\"".
                return $"{fieldBrackets}{fieldBrackets}";
            }

            // Only int, double and float get NumberFormat and the export culture. Other types fall
            // through to string interpolation, which uses the current thread culture.
            if (value is int)
            {
                return $"{fieldBrackets}{((int)value).ToString(numFormat, info)}{fieldBrackets}";
            }

            if (value is double)
            {
                return $"{fieldBrackets}{((double)value).ToString(numFormat, info)}{fieldBrackets}";

            }

            if (value is float)
            {
                return $"{fieldBrackets}{((float)value).ToString(numFormat, info)}{fieldBrackets}";
            }

            // Without brackets, a value containing ";" is quoted so it stays in one column.
            var text = $"{value}";
            if (string.IsNullOrEmpty(fieldBrackets) && text.Contains(";"))
            {
                return $"\"{text.Replace("\"", "\"\"")}\"";
            }

            return $"{fieldBrackets}{text}{fieldBrackets}";
        }

        #endregion
    }
}
