/*
 * Adds string-based serialize and deserialize helpers to a configured JsonSerializer, so callers
 * keep that serializer's settings instead of the static JsonConvert defaults. Each helper wraps
 * the string in a reader or writer, runs the serializer and disposes both in nested order.
 */
using System;
using System.IO;

namespace Newtonsoft.Json.Serialization
{
    public static class JsonSerializerExtensions
    {
        public static T DeserializeObject<T>(this JsonSerializer serializer, string json)
        {
            // A null json string fails here, as StringReader does not accept null.
            using (var stringReader = new StringReader(json))
            {
                using (var jsonTextReader = new JsonTextReader(stringReader))
                {
                    return serializer.Deserialize<T>(jsonTextReader);
                }
            }
        }

        public static object DeserializeObject(this JsonSerializer serializer, Type type, string json)
        {
            using (var stringReader = new StringReader(json))
            {
                using (var jsonTextReader = new JsonTextReader(stringReader))
                {
                    // The type argument sets the target type when it is known only at run time.
                    return serializer.Deserialize(jsonTextReader, type);
                }
            }
        }

        public static string SerializeObject<T>(this JsonSerializer serializer, T obj)
        {
            using (var stringWriter = new StringWriter())
            {
                using (var jsonTextWriter = new JsonTextWriter(stringWriter))
                {
                    serializer.Serialize(jsonTextWriter, obj);
                    // Flushing pushes anything the JSON writer still holds into the StringWriter
                    // before its text is read.
                    jsonTextWriter.Flush();
                    stringWriter.Flush();
                    return stringWriter.ToString();
                }
            }
        }

        public static string SerializeObject(this JsonSerializer serializer, Type type, object obj)
        {
            using (var stringWriter = new StringWriter())
            {
                using (var jsonTextWriter = new JsonTextWriter(stringWriter))
                {
                    // The type is handed to the serializer as the expected type of obj.
                    serializer.Serialize(jsonTextWriter, obj, type);
                    jsonTextWriter.Flush();
                    stringWriter.Flush();
                    return stringWriter.ToString();
                }
            }
        }
    }
}
