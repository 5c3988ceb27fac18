/*
 * Models a custom scoring panel as left and right columns of layout items, where each item maps
 * element keys to element settings, plus a converter that round-trips it. On read, the converter
 * binds the JSON to the model and, for an object, keeps a compact copy of the text in SourceJson.
 * On write, that copy is emitted when present, and the model is serialized only otherwise, so
 * fields the model does not declare survive a read then write. Both directions use a copy of the
 * calling serializer without this converter, which keeps it from re-entering itself.
 */
using System;
using System.Collections.Generic;

namespace ServiceContracts.Lanrotro
{
    /// <summary>
    /// Represents a custom scoring layout.
    /// </summary>
    public class LanrotroSegmentScoringLayoutDto
    {
        /// <summary>
        /// Bound from the payload on read. On write it is used only when SourceJson is blank, so
        /// changes made here are not written while SourceJson holds text.
        /// </summary>
        public LanrotroPanelDto Panel { get; set; }

        /// <summary>
        /// The payload's original JSON text. When it is empty, the container is re-serialized
        /// from <see cref="Panel"/>.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string SourceJson { get; set; }
    }

    public class LanrotroPanelDto
    {
        /// <summary>
        /// Neither column list has an initializer, so either can be null after reading a panel that
        /// lacks it.
        /// </summary>
        public List<LanrotroPanelColumnDto> Left { get; set; }

        public List<LanrotroPanelColumnDto> Right { get; set; }
    }

    public class LanrotroPanelColumnDto
    {
        public string Color { get; set; }

        public string Label { get; set; }

        public List<LanrotroLayoutItemDto> Layout { get; set; }
    }

    public class LanrotroLayoutItemDto
    {
        /// <summary>
        /// The dictionary keys become JSON property names when written, and property names become
        /// keys when read.
        /// </summary>
        public Dictionary<string, LanrotroElementLayoutDto> Elements { get; set; }

        public string GroupTitle { get; set; }

        public List<string> InfoOptions { get; set; }

        /// <summary>
        /// StringEnumConverter writes the member name as declared, so Row is written as "Row";
        /// ScoringLayoutJson lowercases such values when it prepares expert JSON.
        /// </summary>
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public Enums.LayoutItemTypeEnum? Type { get; set; }
    }

    public class LanrotroElementLayoutDto
    {
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public Enums.ElementBehaviourEnum? Behaviour { get; set; }

        public string Id { get; set; }

        public string ReplaceElement { get; set; }
    }

    /// <summary>
    /// Takes effect only where it is registered, because the DTO itself carries no converter
    /// attribute.
    /// </summary>
    public sealed class LanrotroSegmentScoringLayoutJsonConverter : Newtonsoft.Json.JsonConverter<LanrotroSegmentScoringLayoutDto>
    {
        public override void WriteJson(Newtonsoft.Json.JsonWriter writer, LanrotroSegmentScoringLayoutDto value, Newtonsoft.Json.JsonSerializer serializer)
        {
            if (value == null)
            {
                writer.WriteNull();
                return;
            }

            // Whitespace-only text counts as absent and falls through to serializing the model.
            // The stored text is parsed again, so malformed SourceJson throws here instead of
            // reaching the output.
            if (!string.IsNullOrWhiteSpace(value.SourceJson))
            {
                // Round-trip fidelity: re-emit exactly the original text.
                Newtonsoft.Json.Linq.JToken.Parse(value.SourceJson).WriteTo(writer);
                return;
            }

            // The inner serializer lacks this converter, so FromObject serializes the DTO's
            // properties directly instead of calling WriteJson again without end.
            Newtonsoft.Json.JsonSerializer inner = CreateInnerSerializer(serializer);
            // SourceJson is JsonIgnore, so only Panel is written, under whatever naming the copied
            // contract resolver applies.
            Newtonsoft.Json.Linq.JToken token = Newtonsoft.Json.Linq.JToken.FromObject(value, inner);
            token.WriteTo(writer);
        }

        public override LanrotroSegmentScoringLayoutDto ReadJson(Newtonsoft.Json.JsonReader reader, Type objectType, LanrotroSegmentScoringLayoutDto existingValue, bool hasExistingValue, Newtonsoft.Json.JsonSerializer serializer)
        {
            // A null token yields a null DTO, not an empty container.
            if (reader.TokenType == Newtonsoft.Json.JsonToken.Null)
            {
                return null;
            }

            // The whole token is loaded first, because the reader can pass over it only once and
            // the token is needed both for binding and as text.
            Newtonsoft.Json.Linq.JToken token = Newtonsoft.Json.Linq.JToken.Load(reader);
            if (token.Type == Newtonsoft.Json.Linq.JTokenType.Null)
            {
                return null;
            }

            LanrotroSegmentScoringLayoutDto dto;
            // JsonSerializationException and JsonReaderException both derive from JsonException,
            // so binding errors such as an enum string with no matching member land in the catch.
            // Other exception types propagate.
            try
            {
                Newtonsoft.Json.JsonSerializer inner = CreateInnerSerializer(serializer);
                // The ?? fallback keeps dto non-null, because the SourceJson assignment below
                // dereferences it.
                dto = token.ToObject<LanrotroSegmentScoringLayoutDto>(inner) ?? new LanrotroSegmentScoringLayoutDto();
            }
            catch (Newtonsoft.Json.JsonException)
            {
                // Unparseable content — keep an empty container.
                dto = new LanrotroSegmentScoringLayoutDto();
            }

            // This runs after the catch as well, so an object that failed to bind is still written
            // back from its text. An array or scalar fails to bind and keeps no text, so it later
            // writes the empty model instead of the input.
            if (token.Type == Newtonsoft.Json.Linq.JTokenType.Object)
            {
                // Serialized with no Formatting.Indented so the original text is kept compact.
                dto.SourceJson = token.ToString(Newtonsoft.Json.Formatting.None);
            }

            return dto;
        }

        /// <summary>
        /// Copies only the listed settings and every converter except this type. Settings not
        /// listed, such as Formatting, ReferenceLoopHandling, TypeNameHandling and
        /// DefaultValueHandling, revert to their defaults in the copy.
        /// </summary>
        private static Newtonsoft.Json.JsonSerializer CreateInnerSerializer(Newtonsoft.Json.JsonSerializer serializer)
        {
            var options = new Newtonsoft.Json.JsonSerializer
            {
                ContractResolver = serializer.ContractResolver,
                Culture = serializer.Culture,
                DateFormatHandling = serializer.DateFormatHandling,
                DateParseHandling = serializer.DateParseHandling,
                DateTimeZoneHandling = serializer.DateTimeZoneHandling,
                FloatParseHandling = serializer.FloatParseHandling,
                MissingMemberHandling = serializer.MissingMemberHandling,
                NullValueHandling = serializer.NullValueHandling
            };

            foreach (Newtonsoft.Json.JsonConverter rootConverter in serializer.Converters)
            {
                // The test is by type, so every registered instance of this converter is removed,
                // not just the current one; that is what stops the recursion.
                if (!(rootConverter is LanrotroSegmentScoringLayoutJsonConverter))
                {
                    options.Converters.Add(rootConverter);
                }
            }
            return options;
        }
    }
}
