using System;
using System.Globalization;
using Newtonsoft.Json;

namespace ServiceContracts.Lanrotro
{
    /// <summary>
    /// Reads a MapIndex given as text or as a whole number (older files carry numbers) and writes
    /// it as text. Blank text counts as no MapIndex and is read and written as null.
    /// </summary>
    public class LanrotroMapIndexJsonConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(string);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            switch (reader.TokenType)
            {
                case JsonToken.Null:
                case JsonToken.Undefined:
                    return null;
                case JsonToken.Integer:
                    return Convert.ToString(reader.Value, CultureInfo.InvariantCulture);
                case JsonToken.String:
                    var text = ((string)reader.Value).Trim();
                    return text.Length == 0 ? null : text;
                default:
                    throw new JsonSerializationException($"Unexpected token {reader.TokenType} for a MapIndex.");
            }
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var text = (value as string)?.Trim();
            if (string.IsNullOrEmpty(text))
            {
                writer.WriteNull();
                return;
            }

            writer.WriteValue(text);
        }
    }
}
