/*
 * Adds string-based Deserialize and Serialize helpers to JsonSerializer, working through UTF-8
 * in-memory streams. Because they are declared in the Newtonsoft.Json namespace, they are
 * available wherever that namespace is imported.
 */
using System.IO;
using System.Text;
using Newtonsoft.Json;

namespace Newtonsoft.Json
{
    public static class JsonSerializerExtensions
    {
        public static T Deserialize<T>(this JsonSerializer serializer, string json)
        {
            // The JSON text is encoded to UTF-8 bytes and read back through a stream; disposing
            // the reader ends the use of the whole chain.
            using (var reader = new JsonTextReader(new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes(json)))))
            {
                return serializer.Deserialize<T>(reader);
            }
        }

        public static string Serialize<T>(this JsonSerializer serializer, T item)
        {
            var targetType = typeof(T);

            using (var memoryStream = new MemoryStream())
            {
                // UTF8Encoding(false) writes no byte order mark, so the returned string does not
                // start with one.
                using (var streamWriter = new JsonTextWriter(new StreamWriter(memoryStream, new UTF8Encoding(false))))
                {
                    serializer.Serialize(streamWriter, item, targetType);
                    // Without this flush, text still buffered in the writers would be missing from
                    // the bytes read below.
                    streamWriter.Flush();
                    memoryStream.Seek(0, SeekOrigin.Begin);

                    var data = memoryStream.ToArray();

                    return Encoding.UTF8.GetString(data);
                }
            }
        }
    }
}
