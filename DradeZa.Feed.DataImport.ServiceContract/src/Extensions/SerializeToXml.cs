using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace DradeZa.Feed.DataImport.ServiceContract.Extensions
{
    /// <summary>
    /// XML helpers built on XmlSerializer; null or empty input gives an empty string or default(T)
    /// instead of throwing.
    /// </summary>
    public static class SerializeToXml
    {
        /// <summary>
        /// XML serializes the invoke instance.
        /// </summary>
        /// <returns>A string containing the XML representation of the instance.</returns>
        public static string ToXml<T>(this T value)
        {
            if (value == null)
            {
                return "";
            }

            // Serializes using the static type T, not the runtime type of value.
            var serializer = new XmlSerializer(typeof(T));

            using (var output = new MemoryStream())
            {
                serializer.Serialize(output, value);

                var outputAsByteArray = new byte[output.Length];
                // The stream is rewound before reading, because serializing leaves the position at
                // the end.
                output.Seek(0, SeekOrigin.Begin);
                output.Read(outputAsByteArray, 0, outputAsByteArray.Length);

                // The bytes are decoded as UTF-8; any byte-order mark written by the serializer
                // stays in the string.
                return Encoding.UTF8.GetString(outputAsByteArray);
            }
        }

        /// <summary>
        /// Deserializes an instance from XML.
        /// </summary>
        /// <param name="value">Some string representation of an XML file.</param>
        /// <returns>The deserialized XMLdata.</returns>
        public static T FromXml<T>(this string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return default(T);
            }

            // The text is encoded back to UTF-8 so it matches what ToXml produces.
            using (var read = new MemoryStream(Encoding.UTF8.GetBytes(value)))
            {
                return FromXml<T>(read);
            }
        }

        public static T FromXml<T>(this Stream value)
        {
            if (value == null)
            {
                return default(T);
            }

            var serializer = new XmlSerializer(typeof(T));

            return (T)(serializer.Deserialize(value));
        }
    }
}
