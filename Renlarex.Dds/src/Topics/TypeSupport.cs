/*
 * Converts samples of a generated type T to and from text by going through DynamicData, and finds
 * per-type helper classes by reflection. TypeSupport<T> holds a type plugin and a lazily built
 * public DynamicType. Each ToString or FromString call makes a fresh serializer through
 * TypeSupportHelper.CreateTypePluginHarness, which pairs T with a class named after T plus
 * "Unmanaged" in the plugin's namespace. GetTypeSupportForType finds the "<Name>Support" class
 * beside a type and reads its static Instance property.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;

using Renlarex.Dds.Domain;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types.Builtin;
using Renlarex.Types.Dynamic;
using Renlarex.Types.Sequences;
using Renlarex.Utility;

namespace Renlarex.Dds.Topics
{
    public abstract class TypeSupport<T> : ITypeSupport, IDisposable
    {
        internal readonly ITypePlugin typePlugin;
        /// <summary>
        /// The DynamicType is only built on first read of DynamicType, so Dispose checks
        /// IsValueCreated to avoid building one just to dispose it.
        /// </summary>
        readonly Lazy<DynamicType> publicDynamicType;

        #region Constructors

        protected TypeSupport(ITypePlugin plugin, Lazy<DynamicType> dynamicTypeConstructor)
        {
            // <Sample>
            this.typePlugin = plugin.NotNull();
            this.publicDynamicType = dynamicTypeConstructor.NotNull();
            // </Sample>
        }

        #endregion

        #region Methods

        /// <summary>
        /// Every call builds a new harness that the caller owns and must dispose, as the ToString
        /// and FromString methods do with using; the default 0 takes the non-2 branch of the
        /// helper.
        /// </summary>
        public ISerializer<T> CreateSerializer(short dataRepresentation = 0)
        {
            // <Sample>
            return TypeSupportHelper.CreateTypePluginHarness<T>(typePlugin, dataRepresentation);
            // </Sample>
        }

        /// <summary>
        /// Both the serializer and the DynamicData are disposed when the method returns, after the
        /// text has been produced.
        /// </summary>
        public string ToString(T sample)
        {
            // <Sample>
            using ISerializer<T> serializer = this.CreateSerializer();
            using DynamicData dynamicData = serializer.ToDynamicData(sample);
            return dynamicData.ToString();
            // </Sample>
        }

        public string ToString(T sample, PrintFormatProperty format)
        {
            // <Sample>
            using ISerializer<T> serializer = this.CreateSerializer();
            using DynamicData dynamicData = serializer.ToDynamicData(sample);
            return dynamicData.ToString(format);
            // </Sample>
        }

        /// <summary>
        /// Parsing fills a DynamicData of the public type first, which is then converted to T; text
        /// that doesn't fit the type fails here, before any serializer is created.
        /// </summary>
        public T FromString(string str, PrintFormatKind formatKind = PrintFormatKind.Json)
        {
            // <Sample>
            using DynamicData dynamicData = new DynamicData(this.DynamicType);
            dynamicData.FromString(str, formatKind);
            using ISerializer<T> serializer = this.CreateSerializer();
            return serializer.FromDynamicData(dynamicData);
            // </Sample>
        }

        // For internal use only
        public DynamicType DynamicType => this.publicDynamicType.Value;

        // For internal use only
        public DynamicType GetDynamicTypeInternal(bool isPublic = true) =>
            isPublic ? this.DynamicType : this.typePlugin.DynamicType;

        /// <summary>
        /// Virtual so derived supports can add steps; the base only forwards to the plugin.
        /// </summary>
        public virtual void RegisterType(DomainParticipant participant, string typeName)
        {
            this.typePlugin.RegisterType(participant, typeName);
        }

        // For Code Generator
        public TAttribute GetAttribute<TAttribute>(string propertyName)
            where TAttribute : Attribute
        {
            // A missing property throws ArgumentException instead of passing null on; a property
            // without the attribute yields null through the as cast.
            return Attribute.GetCustomAttribute(
                typeof(T).GetProperty(propertyName.NotNull()) ??
                    throw new ArgumentException(
                        $"Property '{propertyName}' doesn't exist in type '{typeof(T)}'",
                            nameof(propertyName)),
                typeof(TAttribute)) as TAttribute;
        }

        /// <summary>
        /// The plugin is released first, then the public DynamicType only if it was ever created.
        /// </summary>
        public virtual void Dispose()
        {
            this.typePlugin.Dispose();
            if (this.publicDynamicType.IsValueCreated)
            {
                this.publicDynamicType.Value.Dispose();
            }
        }

        #endregion
    }


    public static class TypeSupportHelper
    {
        #region Methods

        /// <summary>
        /// For a type Foo in namespace A.B this looks for A.B.FooSupport in Foo's assembly;
        /// SingleOrDefault throws if more than one type matches.
        /// </summary>
        public static ITypeSupport GetTypeSupportForType(Type type)
        {
            // <Sample>
            if (type == typeof(DynamicData))
            {
                return null; // dynamic type can't have a type support
            }
            if (type == typeof(string))
            {
                return StringSupport.Instance;
            }
            string typeSupportName = type.Name + "Support";
            Type supportType = type.Assembly.GetTypes()
                .SingleOrDefault(t => t.Namespace == type.Namespace && t.Name == typeSupportName);
            if (supportType == null)
            {
                throw new InvalidOperationException(
                    $"Cannot create a Topic<{type.Name}> because " +
                        $"{type.Namespace}.{type.Name}Support can't be found in {type.Name}'s assembly");
            }
            PropertyInfo property =
                supportType.GetProperty("Instance");
            MethodInfo @get = null;
            if (property != null)
            {
                @get = property.GetGetMethod();
            }
            // Throws when Instance is absent, has no public getter, or the getter is not static.
            if ((@get?.IsStatic ?? false) == false)
            {
                throw new InvalidOperationException(
                    $"{supportType.Name} doesn't have a public static property called Instance");
            }
            // The static getter is called with no target; a result that is not an ITypeSupport
            // throws InvalidCastException.
            return (ITypeSupport) @get.Invoke(null, null);
            // </Sample>
        }

        /// <summary>
        /// Type A.B.Foo becomes "A::B::Foo"; types under Renlarex.Types.Builtin keep their short
        /// name and string uses a fixed name.
        /// </summary>
        [SuppressMessage("Style", "IDE0046:Convert to conditional expression", Justification = "More readable this way.")]
        internal static string GetDefaultTypeName(Type type)
        {
            if (type == typeof(string))
            {
                return "StringTopicType";
            }
            else if (type.Namespace?.StartsWith("Renlarex.Types.Builtin") ?? false)
            {
                // Built-in
                return type.Name;
            }
            else
            {
                return type.FullName!.Replace(".", "::"); //"." is the namespace separator in C#/VB.NET/F#
            }
        }

        /// <summary>
        /// The unmanaged class is searched in T's assembly but under the plugin's namespace, so
        /// both must agree for the lookup to succeed.
        /// </summary>
        internal static ISerializer<T> CreateTypePluginHarness<T>(ITypePlugin typePlugin, short dataRepresentation)
        {
            // Find the type harness that is an inner class of the typePlugin instance
            Type type = typeof(T);
            string pluginNamespace = typePlugin.GetType().Namespace;
            string unmanagedName = type.Name + "Unmanaged";
            Type unmanagedType = type.Assembly.GetTypes()
                .SingleOrDefault(t => t.Namespace == pluginNamespace && t.Name == unmanagedName);
            if (unmanagedType == null)
            {
                throw new InvalidOperationException(
                    $"Cannot create a ISerializer<{type.Name}> because " +
                        $"{pluginNamespace}.{type.Name}Unmanaged can't be found in {type.Name}'s assembly");
            }

            // Create an instance of the specific type harness required for this typePlugin using reflection
            ushort dataRep = dataRepresentation == 2 ?
                    (ushort) 7 :
                    (ushort) 1;
            // A dataRepresentation of 2 is passed on as 7 and any other value as 1; Activator
            // throws if TypePluginHarness has no constructor taking the plugin and that ushort.
            object typePluginHarnessObj = Activator.CreateInstance(
                typeof(TypePluginHarness<,>).MakeGenericType(type, unmanagedType), typePlugin, dataRep);
            return (ISerializer<T>) typePluginHarnessObj;
        }

        #endregion
    }
}
