using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using Newtonsoft.Json;

namespace DradeZa.Calvilia.Base.Utility
{
    [ExcludeFromCodeCoverage]
    [GeneratedCode("Utility", "1.0")]
    internal static class ObjectExtensions
    {
        /// <summary>Creates a deep copy of the specified object.</summary>
        /// <typeparam name="T">The object type.</typeparam>
        /// <param name="obj">The object to copy.</param>
        public static T DeepCopy<T>([NotNull] this T obj)
        {
            var settings = new JsonSerializerSettings() {
                PreserveReferencesHandling = PreserveReferencesHandling.Objects,
                TypeNameHandling = TypeNameHandling.Auto,
                ObjectCreationHandling = ObjectCreationHandling.Replace
            };
            string json = JsonConvert.SerializeObject(obj, typeof(T), settings);
            return JsonConvert.DeserializeObject<T>(json, settings);
        }


        /// <summary>
        /// Serializes this object as JSON.
        /// By using Json.Net, makes use of any SerializableAttribute or DataContractAttribute
        /// that is applied to the type of the object.
        /// </summary>
        public static string PrettyPrint([CanBeNull] this object obj, Type objType = null) =>
            JsonConvert.SerializeObject(
                obj,
                objType,
                new JsonSerializerSettings() {
                    PreserveReferencesHandling = PreserveReferencesHandling.All,
                    TypeNameHandling = TypeNameHandling.All,
                    Formatting = Newtonsoft.Json.Formatting.Indented
                }
            );
    }
}
