/*
 * Formats outgoing messages as fields joined by "¿": command, path, file name, then a body that is
 * either CSV from the CsvSerializer library or session status lines.
 */
namespace MelbeVex.Welvitor.Builder
{
    using System.Collections;
    using System.Linq;
    using System.Text;
    using CsvSerializer.Dto;
    using Schema;
    using Interfaces;

    public class WelvitorSerializer : IWelvitorSerializer
    {
        public string GetMessage<T>(string command, string path, IList list)
        {
            var csvDto = Serialize<T>(list);

            var builder = new StringBuilder();
            builder.AppendLine(csvDto.Header);

            foreach (var line in csvDto.DataList)
            {
                builder.AppendLine(line);
            }

            // Command "A", path "B" and file "c.csv" give "A¿B¿c.csv¿" followed by the header and
            // data lines.
            return command+SEPARATOR+path+SEPARATOR+csvDto.Filename+SEPARATOR+builder;
        }

        public string GetSessionMessage(string command, string path, IList list)
        {
            var sb = new StringBuilder();
            // Every item must be a WelvitorSessionDto, or the cast throws.
            foreach (var sessionDto in list.Cast<WelvitorSessionDto>().ToList())
            {
                // Each session becomes one pipe-delimited line, "|name|status|", under the fixed
                // file name session.sts.
                sb.AppendLine($"|{sessionDto.FolderName}|{sessionDto.Status}|");
            }

            return command + SEPARATOR + path + SEPARATOR + STS_FILENAME + SEPARATOR + sb;
        }

        public CsvDto Serialize<T>(IList list)
        {
            var csv = new global::CsvSerializer.Dto.Csv<T> { DataList = { } };
            // Every item must be of type T, since Cast throws on the first item that is not.
            csv.DataList.AddRange(list.Cast<T>());
            var csvDto = csv.SerializeToCsvDto("\"", "FSK");
            return csvDto;
        }

        private const string SEPARATOR = "¿";
        private const string STS_FILENAME = "session.sts";
    }
}
