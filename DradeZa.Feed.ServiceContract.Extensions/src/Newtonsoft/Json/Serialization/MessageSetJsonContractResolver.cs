/*
 * Supplies a shared Json.NET serializer for message sets. Its contract resolver drops two named
 * properties on output; the settings keep date-like strings as strings when reading, write enums
 * by name and use full assembly names for type names. The settings are built fresh on each call,
 * while Instance is built once from them.
 */
using System.Reflection;
using Newtonsoft.Json.Converters;

namespace Newtonsoft.Json.Serialization
{
    public class MessageSetJsonContractResolver : DefaultContractResolver
    {
        /// <summary>
        /// One shared resolver lets Json.NET reuse its cached contracts across serializers.
        /// </summary>
        public static readonly MessageSetJsonContractResolver Instance = new MessageSetJsonContractResolver();

        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            var property = base.CreateProperty(member, memberSerialization);

            // Matches on the resolved JSON name; the properties are still read when deserializing,
            // since only ShouldSerialize is set.
            switch (property.PropertyName)
            {
                case "StdkSampleInfo":
                case "StdkInstanceHandle":
                    property.ShouldSerialize = instance =>
                    {
                        // whatever the cost we will exclude these properties from serialisation
                        return false;
                    };
                    break;
            }

            return property;
        }
    }

    public abstract class MessageSetJsonSerializer
    {
        public static readonly JsonSerializer Instance = JsonSerializer.Create(GetJsonSerializerSettings());

        public static JsonSerializerSettings GetJsonSerializerSettings()
        {
            var seri = new JsonSerializerSettings
            {
                ContractResolver = MessageSetJsonContractResolver.Instance,
                DateParseHandling = DateParseHandling.None,
                TypeNameAssemblyFormatHandling = TypeNameAssemblyFormatHandling.Full
            };
            seri.Converters.Add(new StringEnumConverter());
            return seri;
        }
    }
}
