/*
 * Moves a set of monitoring QoS data types between .NET sample objects and native memory for a DDS
 * type-plugin layer. Unmanaged structs implementing INativeTopicType do the copying: Initialize
 * sets string and sequence bounds and default values, ToNative and FromNative copy every field in
 * one direction or the other, and Destroy releases native strings and sequences. Plugin classes
 * describe the same members as dynamic struct or enum types, fetching nested types through the
 * matching Support singleton with the caller's isPublic flag. Composite types reach their parts in
 * both layers: an unmanaged struct calls the nested unmanaged struct directly, or through a
 * NativeSeq typed by it. String bounds appear in Initialize, ToNative and CreateDynamicType, and
 * sequence bounds in Initialize and CreateDynamicType, so a changed bound must be changed in each
 * place.
 */
namespace DDSMonitoring.Implementation
{
    /// <summary>
    /// Binds the .NET class DDSMonitoring.Property_t to Property_tUnmanaged. It also supplies the
    /// element type that PropertyQosPolicyPlugin's sequence member fetches through
    /// Property_tSupport.
    /// </summary>
    internal class Property_tPlugin
        : Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<
            global::DDSMonitoring.Property_t,
            Property_tUnmanaged>
    {
        /// <summary>
        /// The base receives the .NET type name, a false flag and a dynamic type built with
        /// isPublic false, so each new plugin instance builds its own type description during
        /// construction.
        /// </summary>
        internal Property_tPlugin()
            : base("global::DDSMonitoring.Property_t", false, CreateDynamicType(false))
        {
        }

        /// <summary>
        /// Creates an instance of the DynamicType that represents the type "DDSMonitoring::Property_t"
        /// </summary>
        /// <returns>An instance of the DynamicType that represents the type "DDSMonitoring::Property_t"</returns>
        public static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            // The isPublic flag picks the factory. Every nested type lookup in the plugin classes
            // passes the same flag on, so a container and its parts come from the same factory
            // choice.
            Renlarex.Types.Dynamic.DynamicTypeFactory typeFactory =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            // This factory is used only at the end, to attach the unmanaged struct to the finished
            // struct description.
            Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory typeSupportFactory =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            // The third constructor argument numbers the members 0, 1, 2 in declaration order, and
            // the three trailing flags are false for every member in this file. Here name is
            // bounded at 127 characters, value at 511, and propagate is a plain boolean.
            Renlarex.Types.Dynamic.StructMember[] structMembers =
                new Renlarex.Types.Dynamic.StructMember[]
                {
                    /* Member "name" */
                    new Renlarex.Types.Dynamic.StructMember(
                        "name",
                        typeFactory.CreateString(
                            127),
                        0,
                        false,
                        false,
                        false) { },

                    /* Member "value" */
                    new Renlarex.Types.Dynamic.StructMember(
                        "value",
                        typeFactory.CreateString(
                            511),
                        1,
                        false,
                        false,
                        false) { },

                    /* Member "propagate" */
                    new Renlarex.Types.Dynamic.StructMember(
                        "propagate",
                        typeFactory.GetPrimitiveType<bool>(),
                        2,
                        false,
                        false,
                        false) { },

                };
            // Final extensibility, in the OMG XTypes sense, fixes the member list: a peer type
            // must have exactly these three members in this order to match. The types built by the
            // other plugins here that are marked Extensible may gain trailing members instead.
            return typeSupportFactory.CreateTypeWithAccessInfo<
                Property_tUnmanaged>(
                typeFactory.BuildStruct()
                    .WithExtensibility(Omg.Types.ExtensibilityKind.Final).WithName("DDSMonitoring::Property_t")
                    .AddMembers(structMembers));
        }
    }
    
    /// <summary>
    /// Native side of PropertyQosPolicy, holding one sequence of Property_t elements whose element
    /// conversion is delegated to Property_tUnmanaged.
    /// </summary>
    public struct PropertyQosPolicyUnmanaged :
        Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<DDSMonitoring.PropertyQosPolicy>
    {
        #pragma warning disable 1591



        /// <summary>
        /// The sequence is typed only by the generic arguments on each call, so all four methods
        /// must name the same element pair, Property_t with Property_tUnmanaged.
        /// </summary>
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeSeq value;


        #pragma warning restore 1591

        #pragma warning disable 1591

        /// <summary>
        /// The type has no optional members, so a request to release only optionals has nothing to
        /// do.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            // optionalsOnly true returns before touching the sequence, leaving its elements in
            // place.
            if (optionalsOnly)
            {
                return;
            }
            // This line is only reached when optionalsOnly is false, so the value passed on asks
            // the sequence to release everything it holds, elements included.
            this.value.Destroy<global::DDSMonitoring.Property_t, global::DDSMonitoring.Implementation.Property_tUnmanaged>(optionalsOnly);
        }

        /// <summary>
        /// keysOnly is not consulted: the type has no key members, and the whole sequence is always
        /// copied.
        /// </summary>
        public void FromNative(
            global::DDSMonitoring.PropertyQosPolicy sample,
            bool keysOnly = false)
        {
            // sample.value is handed to the sequence and never reassigned here, so the call works
            // on the collection the sample already holds.
            this.value.FromNative<global::DDSMonitoring.Property_t, global::DDSMonitoring.Implementation.Property_tUnmanaged>(
                sample.value, false);
        }

        /// <summary>
        /// allocatePointers is not used, because this struct has no pointer members of its own
        /// besides the sequence.
        /// </summary>
        public void Initialize(
            bool allocatePointers = true,
            bool allocateMemory = true)
        {
            // Both sizing arguments are 64, the same number as the sequence bound in
            // PropertyQosPolicyPlugin.CreateDynamicType; if one changes, the others must change
            // with it.
            this.value.Initialize<global::DDSMonitoring.Property_t, global::DDSMonitoring.Implementation.Property_tUnmanaged>(64, 64, allocateMemory);
        }

        /// <summary>
        /// The false second argument means every element is written with all its members, whatever
        /// keysOnly says.
        /// </summary>
        public void ToNative(
            global::DDSMonitoring.PropertyQosPolicy sample,
            bool keysOnly = false)
        {
            // Each element goes through Property_tUnmanaged, so any null or bound check on a
            // property's strings happens there, not here.
            this.value.ToNative<global::DDSMonitoring.Property_t, global::DDSMonitoring.Implementation.Property_tUnmanaged>(
                sample.value, false);
        }
        #pragma warning restore 1591
    }
    
    /// <summary>
    /// Type plugin implementation for .NET class type "DDSMonitoring.PropertyQosPolicy".
    /// See the type plugin "PropertyQosPolicyPlugin" for details regarding the data type.
    /// </summary>
    internal class PropertyQosPolicyPlugin
        :
        Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<
            global::DDSMonitoring.PropertyQosPolicy,
            PropertyQosPolicyUnmanaged>
    {
        /// <summary>
        /// Create an instance of the type plugin for the .NET class type "global::DDSMonitoring.PropertyQosPolicy".
        /// </summary>
        internal PropertyQosPolicyPlugin()
            : base(
                "global::DDSMonitoring.PropertyQosPolicy",
                    false,
        CreateDynamicType(false))
        {
        }



        /// <summary>
        /// Creates an instance of the DynamicType that represents the type "DDSMonitoring::PropertyQosPolicy"
        /// </summary>
        /// <returns>An instance of the DynamicType that represents the type "DDSMonitoring::PropertyQosPolicy"</returns>
        public static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            // Nested lookups below receive the same isPublic value, keeping container and element
            // on one factory.
            Renlarex.Types.Dynamic.DynamicTypeFactory typeFactory =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            // Supplies both the sequence builder and the final step that ties this description to
            // PropertyQosPolicyUnmanaged.
            Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory typeSupportFactory =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            // The single member value is a sequence whose element type comes from
            // Property_tSupport, bounded at 64 elements to match the 64 used in
            // PropertyQosPolicyUnmanaged.Initialize.
            Renlarex.Types.Dynamic.StructMember[] structMembers =
                new Renlarex.Types.Dynamic.StructMember[]
                {
                    /* Member "value" */
                    new Renlarex.Types.Dynamic.StructMember(
                        "value",
                        typeSupportFactory.CreateSequenceWithAccessInfo(typeFactory,
                            Property_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                            64),
                        0,
                        false,
                        false,
                        false) { },

                };
            // Extensible, unlike the final Property_t element, so this outer policy type may gain
            // trailing members later while its elements keep a fixed layout.
            return typeSupportFactory.CreateTypeWithAccessInfo<
                PropertyQosPolicyUnmanaged>(
                typeFactory.BuildStruct()
                .WithExtensibility(Omg.Types.ExtensibilityKind.Extensible).WithName("DDSMonitoring::PropertyQosPolicy")
                    .AddMembers(structMembers));
        }
    }
    
    /// <summary>
    /// Native side of Tag: two bounded strings, name and value, with no optional or key members.
    /// </summary>
    public struct TagUnmanaged :
        Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<DDSMonitoring.Tag>
    {
        #pragma warning disable 1591


        /// <summary>
        /// Bounded at 255 characters in Initialize, ToNative and TagPlugin.CreateDynamicType alike.
        /// </summary>
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString name;


        /// <summary>
        /// Bounded at 511 characters, twice the name's room plus one; all three places use 511.
        /// </summary>
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString value;


        #pragma warning restore 1591

        #pragma warning disable 1591

        /// <summary>
        /// A true optionalsOnly releases nothing, since neither string is optional.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            // An early return keeps both strings allocated for callers that free only optional
            // members.
            if (optionalsOnly)
            {
                return;
            }
            // Strings are released in field order, name first, then value.
            this.name.Destroy();
            this.value.Destroy();
        }



        /// <summary>
        /// keysOnly is ignored; Tag has no keys, so both strings are always read back.
        /// </summary>
        public void FromNative(
            global::DDSMonitoring.Tag sample,
            bool keysOnly = false)
        {
            // Each field is replaced with a string produced from native memory, unlike the
            // sequence and nested-struct cases, which fill an existing object.
            sample.name = this.name.FromNative();
            sample.value = this.value.FromNative();
        }

        /// <summary>
        /// allocatePointers is unused here; only allocateMemory reaches the strings.
        /// </summary>
        public void Initialize(
            bool allocatePointers = true,
            bool allocateMemory = true)
        {
            // 255 here must equal the bound passed in ToNative and to CreateString in TagPlugin.
            this.name.Initialize(255, allocateMemory);
            
            // 511 matches the value bound elsewhere in this type.
            this.value.Initialize(511, allocateMemory);
        }

        /// <summary>
        /// Rejects a null string before copying it, and copies each string with its fixed bound.
        /// </summary>
        public void ToNative(
            global::DDSMonitoring.Tag sample,
            bool keysOnly = false)
        {
            
            // A null name throws ArgumentNullException before anything is written, so the native
            // struct is left as it was.
            if (sample.name == null)
            {
                // The parameter name reported is the field name, name, not the method's sample
                // parameter.
                throw new System.ArgumentNullException("name", "Non-optional string name cannot be null.");
            }
            // The bound 255 is passed again at copy time; how a longer string is handled is up to
            // NativeString.
            this.name.ToNative(sample.name, 255);

            
            // The name has already been copied when this check runs, so a null value throws after
            // the native name has been written.
            if (sample.value == null)
            {
                // Reports the field value as the null argument.
                throw new System.ArgumentNullException("value", "Non-optional string value cannot be null.");
            }
            // 511 is the same bound as in Initialize and in the dynamic type.
            this.value.ToNative(sample.value, 511);
        }
        #pragma warning restore 1591
    }
    
    /// <summary>
    /// Type plugin implementation for .NET class type "DDSMonitoring.Tag".
    /// See the type plugin "TagPlugin" for details regarding the data type.
    /// </summary>
    internal class TagPlugin
        :
        Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<
            global::DDSMonitoring.Tag,
            TagUnmanaged>
    {
        /// <summary>
        /// Create an instance of the type plugin for the .NET class type "global::DDSMonitoring.Tag".
        /// </summary>
        internal TagPlugin()
            : base(
                "global::DDSMonitoring.Tag",
                    false,
        CreateDynamicType(false))
        {
        }

        /// <summary>
        /// Creates an instance of the DynamicType that represents the type "DDSMonitoring::Tag"
        /// </summary>
        /// <returns>An instance of the DynamicType that represents the type "DDSMonitoring::Tag"</returns>
        public static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            // Same factory selection as the other plugins; Tag has no nested types, so the flag is
            // used only here.
            Renlarex.Types.Dynamic.DynamicTypeFactory typeFactory =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory typeSupportFactory =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            // Member ids 0 and 1 follow the field order name, value in TagUnmanaged.
            Renlarex.Types.Dynamic.StructMember[] structMembers =
                new Renlarex.Types.Dynamic.StructMember[]
                {
                    /* Member "name" */
                    new Renlarex.Types.Dynamic.StructMember(
                        "name",
                        typeFactory.CreateString(
                            255),
                        0,
                        false,
                        false,
                        false) { },

                    /* Member "value" */
                    new Renlarex.Types.Dynamic.StructMember(
                        "value",
                        typeFactory.CreateString(
                            511),
                        1,
                        false,
                        false,
                        false) { },

                };
            // Extensible, so Tag can gain trailing members, even though it is the element of a
            // sequence in DataTagQosPolicy.
            return typeSupportFactory.CreateTypeWithAccessInfo<
                TagUnmanaged>(
                typeFactory.BuildStruct()
                .WithExtensibility(Omg.Types.ExtensibilityKind.Extensible).WithName("DDSMonitoring::Tag")
                    .AddMembers(structMembers));
        }
    }
    
    
    /// <summary>
    /// Native side of DataTagQosPolicy, a single sequence of Tag elements converted through
    /// TagUnmanaged.
    /// </summary>
    public struct DataTagQosPolicyUnmanaged :
        Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<DDSMonitoring.DataTagQosPolicy>
    {
        #pragma warning disable 1591



        /// <summary>
        /// Element type is fixed only by the generic arguments on each call; all four methods use
        /// Tag with TagUnmanaged.
        /// </summary>
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeSeq tags;


        #pragma warning restore 1591

        #pragma warning disable 1591

        /// <summary>
        /// Nothing in this type is optional, so optionalsOnly true makes this a no-op.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            if (optionalsOnly)
            {
                return;
            }
            // Reached only with optionalsOnly false, which tells the sequence to release all tags,
            // and through TagUnmanaged.Destroy each tag's two strings.
            this.tags.Destroy<global::DDSMonitoring.Tag, global::DDSMonitoring.Implementation.TagUnmanaged>(optionalsOnly);
        }

        /// <summary>
        /// keysOnly is ignored and false is passed on, so every tag is read in full.
        /// </summary>
        public void FromNative(
            global::DDSMonitoring.DataTagQosPolicy sample,
            bool keysOnly = false)
        {
            // sample.tags is passed as the target and is not reassigned, so the sample's existing
            // collection receives the elements.
            this.tags.FromNative<global::DDSMonitoring.Tag, global::DDSMonitoring.Implementation.TagUnmanaged>(
                sample.tags, false);
        }

        /// <summary>
        /// Sizes the sequence only; allocatePointers has no use here.
        /// </summary>
        public void Initialize(
            bool allocatePointers = true,
            bool allocateMemory = true)
        {
            // 64 and 64 match the 64-element bound given to CreateSequenceWithAccessInfo in
            // DataTagQosPolicyPlugin.
            this.tags.Initialize<global::DDSMonitoring.Tag, global::DDSMonitoring.Implementation.TagUnmanaged>(64, 64, allocateMemory);
        }

        /// <summary>
        /// Writing a tag with a null name or value throws from TagUnmanaged.ToNative partway
        /// through the sequence.
        /// </summary>
        public void ToNative(
            global::DDSMonitoring.DataTagQosPolicy sample,
            bool keysOnly = false)
        {
            // false is passed whatever keysOnly holds, so each tag is written in full.
            this.tags.ToNative<global::DDSMonitoring.Tag, global::DDSMonitoring.Implementation.TagUnmanaged>(
                sample.tags, false);
        }
        #pragma warning restore 1591
    }



    /// <summary>
    /// Type plugin implementation for .NET class type "DDSMonitoring.DataTagQosPolicy".
    /// See the type plugin "DataTagQosPolicyPlugin" for details regarding the data type.
    /// </summary>
    internal class DataTagQosPolicyPlugin
        :
        Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<
            global::DDSMonitoring.DataTagQosPolicy,
            DataTagQosPolicyUnmanaged>
    {
        /// <summary>
        /// Create an instance of the type plugin for the .NET class type "global::DDSMonitoring.DataTagQosPolicy".
        /// </summary>
        internal DataTagQosPolicyPlugin()
            : base(
                "global::DDSMonitoring.DataTagQosPolicy",
                    false,
        CreateDynamicType(false))
        {
        }



        /// <summary>
        /// Creates an instance of the DynamicType that represents the type "DDSMonitoring::DataTagQosPolicy"
        /// </summary>
        /// <returns>An instance of the DynamicType that represents the type "DDSMonitoring::DataTagQosPolicy"</returns>
        public static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            // The isPublic flag passed here also reaches TagSupport below.
            Renlarex.Types.Dynamic.DynamicTypeFactory typeFactory =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory typeSupportFactory =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            // A single sequence member of Tag, limited to 64 entries, the same count used in
            // DataTagQosPolicyUnmanaged.Initialize.
            Renlarex.Types.Dynamic.StructMember[] structMembers =
                new Renlarex.Types.Dynamic.StructMember[]
                {
                    /* Member "tags" */
                    new Renlarex.Types.Dynamic.StructMember(
                        "tags",
                        typeSupportFactory.CreateSequenceWithAccessInfo(typeFactory,
                            TagSupport.Instance.GetDynamicTypeInternal(isPublic),
                            64),
                        0,
                        false,
                        false,
                        false) { },

                };
            // Extensible, like its Tag elements, so both levels may gain trailing members.
            return typeSupportFactory.CreateTypeWithAccessInfo<
                DataTagQosPolicyUnmanaged>(
                typeFactory.BuildStruct()
                .WithExtensibility(Omg.Types.ExtensibilityKind.Extensible).WithName("DDSMonitoring::DataTagQosPolicy")
                    .AddMembers(structMembers));
        }
    }
    
    /// <summary>
    /// Native side of EntityNameQosPolicy: two strings, name and role_name, each bounded at 255
    /// characters.
    /// </summary>
    public struct EntityNameQosPolicyUnmanaged :
        Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<DDSMonitoring.EntityNameQosPolicy>
    {
        #pragma warning disable 1591


        /// <summary>
        /// The 255 bound is repeated in Initialize, ToNative and the plugin's CreateString call.
        /// </summary>
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString name;


        /// <summary>
        /// Shares the same 255 bound as name.
        /// </summary>
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString role_name;


        #pragma warning restore 1591

        #pragma warning disable 1591

        /// <summary>
        /// No optional members, so a true optionalsOnly leaves both strings allocated.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            if (optionalsOnly)
            {
                return;
            }
            this.name.Destroy();
            this.role_name.Destroy();
        }



        /// <summary>
        /// Both strings are always read; keysOnly has no effect.
        /// </summary>
        public void FromNative(
            global::DDSMonitoring.EntityNameQosPolicy sample,
            bool keysOnly = false)
        {
            sample.name = this.name.FromNative();
            sample.role_name = this.role_name.FromNative();
        }

        /// <summary>
        /// Each string gets 255 characters of room; allocatePointers is unused.
        /// </summary>
        public void Initialize(
            bool allocatePointers = true,
            bool allocateMemory = true)
        {
            this.name.Initialize(255, allocateMemory);
            
            this.role_name.Initialize(255, allocateMemory);
        }

        /// <summary>
        /// Both strings are required: a null in either throws ArgumentNullException.
        /// </summary>
        public void ToNative(
            global::DDSMonitoring.EntityNameQosPolicy sample,
            bool keysOnly = false)
        {
            
            // Checked first, so a null name throws before either native string is written.
            if (sample.name == null)
            {
                throw new System.ArgumentNullException("name", "Non-optional string name cannot be null.");
            }
            this.name.ToNative(sample.name, 255);

            
            // When role_name is null, the name copied on the line above is already in native
            // memory when the exception is thrown.
            if (sample.role_name == null)
            {
                throw new System.ArgumentNullException("role_name", "Non-optional string role_name cannot be null.");
            }
            // The 255 bound here matches Initialize and the dynamic type.
            this.role_name.ToNative(sample.role_name, 255);
        }
        #pragma warning restore 1591
    }
    
    /// <summary>
    /// Type plugin implementation for .NET class type "DDSMonitoring.EntityNameQosPolicy".
    /// See the type plugin "EntityNameQosPolicyPlugin" for details regarding the data type.
    /// </summary>
    internal class EntityNameQosPolicyPlugin
        :
        Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<
            global::DDSMonitoring.EntityNameQosPolicy,
            EntityNameQosPolicyUnmanaged>
    {
        /// <summary>
        /// Create an instance of the type plugin for the .NET class type "global::DDSMonitoring.EntityNameQosPolicy".
        /// </summary>
        internal EntityNameQosPolicyPlugin()
            : base(
                "global::DDSMonitoring.EntityNameQosPolicy",
                    false,
        CreateDynamicType(false))
        {
        }



        /// <summary>
        /// Creates an instance of the DynamicType that represents the type "DDSMonitoring::EntityNameQosPolicy"
        /// </summary>
        /// <returns>An instance of the DynamicType that represents the type "DDSMonitoring::EntityNameQosPolicy"</returns>
        public static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            // Uses only the type factory for member types; the support factory is needed for the
            // last step.
            Renlarex.Types.Dynamic.DynamicTypeFactory typeFactory =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory typeSupportFactory =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            // Member ids 0 and 1 follow the field order name, role_name; both use a 255-character
            // string type.
            Renlarex.Types.Dynamic.StructMember[] structMembers =
                new Renlarex.Types.Dynamic.StructMember[]
                {
                    /* Member "name" */
                    new Renlarex.Types.Dynamic.StructMember(
                        "name",
                        typeFactory.CreateString(
                            255),
                        0,
                        false,
                        false,
                        false) { },

                    /* Member "role_name" */
                    new Renlarex.Types.Dynamic.StructMember(
                        "role_name",
                        typeFactory.CreateString(
                            255),
                        1,
                        false,
                        false,
                        false) { },

                };
            // Extensible, so this policy may gain trailing members.
            return typeSupportFactory.CreateTypeWithAccessInfo<
                EntityNameQosPolicyUnmanaged>(
                typeFactory.BuildStruct()
                .WithExtensibility(Omg.Types.ExtensibilityKind.Extensible).WithName("DDSMonitoring::EntityNameQosPolicy")
                    .AddMembers(structMembers));
        }
    }
    
    /// <summary>
    /// Native side of TransportMulticastMappingFunction_t, two 255-bounded strings. Besides
    /// standing on its own, it is embedded by value as the mapping_function field of
    /// TransportMulticastMapping_tUnmanaged.
    /// </summary>
    public struct TransportMulticastMappingFunction_tUnmanaged :
        Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<DDSMonitoring.TransportMulticastMappingFunction_t>
    {
        #pragma warning disable 1591


        /// <summary>
        /// Bounded at 255 characters in all three places that size it.
        /// </summary>
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString dll;


        /// <summary>
        /// Bounded at 255 characters, like dll.
        /// </summary>
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString function_name;


        #pragma warning restore 1591

        #pragma warning disable 1591

        /// <summary>
        /// The early return below also holds when this struct is destroyed as part of
        /// TransportMulticastMapping_tUnmanaged, which passes its own optionalsOnly through.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            if (optionalsOnly)
            {
                return;
            }
            this.dll.Destroy();
            this.function_name.Destroy();
        }



        /// <summary>
        /// Writes both strings into the given object; when called from
        /// TransportMulticastMapping_tUnmanaged, that object is the outer sample's
        /// mapping_function.
        /// </summary>
        public void FromNative(
            global::DDSMonitoring.TransportMulticastMappingFunction_t sample,
            bool keysOnly = false)
        {
            sample.dll = this.dll.FromNative();
            sample.function_name = this.function_name.FromNative();
        }

        /// <summary>
        /// Called directly by TransportMulticastMapping_tUnmanaged.Initialize, which passes both
        /// flags through; allocatePointers is not used here.
        /// </summary>
        public void Initialize(
            bool allocatePointers = true,
            bool allocateMemory = true)
        {
            this.dll.Initialize(255, allocateMemory);
            
            this.function_name.Initialize(255, allocateMemory);
        }

        /// <summary>
        /// Null strings are rejected with ArgumentNullException, so a mapping whose function has a
        /// null dll fails here, after the outer struct has written its own two strings.
        /// </summary>
        public void ToNative(
            global::DDSMonitoring.TransportMulticastMappingFunction_t sample,
            bool keysOnly = false)
        {
            
            // dll is checked before anything in this struct is written.
            if (sample.dll == null)
            {
                throw new System.ArgumentNullException("dll", "Non-optional string dll cannot be null.");
            }
            this.dll.ToNative(sample.dll, 255);

            
            // A null function_name throws after dll has already been copied.
            if (sample.function_name == null)
            {
                throw new System.ArgumentNullException("function_name", "Non-optional string function_name cannot be null.");
            }
            this.function_name.ToNative(sample.function_name, 255);
        }
        #pragma warning restore 1591
    }
    
    /// <summary>
    /// Type plugin implementation for .NET class type "DDSMonitoring.TransportMulticastMappingFunction_t".
    /// See the type plugin "TransportMulticastMappingFunction_tPlugin" for details regarding the data type.
    /// </summary>
    internal class TransportMulticastMappingFunction_tPlugin
        :
        Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<
            global::DDSMonitoring.TransportMulticastMappingFunction_t,
            TransportMulticastMappingFunction_tUnmanaged>
    {
        /// <summary>
        /// Create an instance of the type plugin for the .NET class type "global::DDSMonitoring.TransportMulticastMappingFunction_t".
        /// </summary>
        internal TransportMulticastMappingFunction_tPlugin()
            : base(
                "global::DDSMonitoring.TransportMulticastMappingFunction_t",
                    false,
        CreateDynamicType(false))
        {
        }



        /// <summary>
        /// Creates an instance of the DynamicType that represents the type "DDSMonitoring::TransportMulticastMappingFunction_t"
        /// </summary>
        /// <returns>An instance of the DynamicType that represents the type "DDSMonitoring::TransportMulticastMappingFunction_t"</returns>
        public static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            // The isPublic value also decides which factory TransportMulticastMapping_tPlugin uses
            // when it embeds this type.
            Renlarex.Types.Dynamic.DynamicTypeFactory typeFactory =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory typeSupportFactory =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            // Member ids 0 and 1 follow the field order dll, function_name, each a 255-character
            // string.
            Renlarex.Types.Dynamic.StructMember[] structMembers =
                new Renlarex.Types.Dynamic.StructMember[]
                {
                    /* Member "dll" */
                    new Renlarex.Types.Dynamic.StructMember(
                        "dll",
                        typeFactory.CreateString(
                            255),
                        0,
                        false,
                        false,
                        false) { },

                    /* Member "function_name" */
                    new Renlarex.Types.Dynamic.StructMember(
                        "function_name",
                        typeFactory.CreateString(
                            255),
                        1,
                        false,
                        false,
                        false) { },

                };
            // Final, so a peer must carry exactly these two members; the type is embedded in
            // TransportMulticastMapping_t, which is final too.
            return typeSupportFactory.CreateTypeWithAccessInfo<
                TransportMulticastMappingFunction_tUnmanaged>(
                typeFactory.BuildStruct()
                    .WithExtensibility(Omg.Types.ExtensibilityKind.Final).WithName("DDSMonitoring::TransportMulticastMappingFunction_t")
                    .AddMembers(structMembers));
        }
    }
    
    /// <summary>
    /// Native side of TransportMulticastMapping_t: two bounded strings and an embedded
    /// TransportMulticastMappingFunction_tUnmanaged that handles the nested function fields.
    /// </summary>
    public struct TransportMulticastMapping_tUnmanaged :
        Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<DDSMonitoring.TransportMulticastMapping_t>
    {
        #pragma warning disable 1591


        /// <summary>
        /// 255-character bound, matching Initialize, ToNative and CreateDynamicType.
        /// </summary>
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString addresses;


        /// <summary>
        /// 255-character bound, as for addresses.
        /// </summary>
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString topic_expression;


        /// <summary>
        /// Held by value, so its two strings live inside this struct and each method here must
        /// forward to it.
        /// </summary>
        private global::DDSMonitoring.Implementation.TransportMulticastMappingFunction_tUnmanaged mapping_function;

        #pragma warning restore 1591

        #pragma warning disable 1591

        /// <summary>
        /// Releases the two own strings, then the nested struct's strings.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            if (optionalsOnly)
            {
                return;
            }
            this.addresses.Destroy();
            this.topic_expression.Destroy();
            // optionalsOnly is false whenever this line runs, so the nested struct releases both
            // of its strings too.
            this.mapping_function.Destroy(optionalsOnly);
            
        }

        /// <summary>
        /// Reads the two strings, then fills the nested function fields.
        /// </summary>
        public void FromNative(
            global::DDSMonitoring.TransportMulticastMapping_t sample,
            bool keysOnly = false)
        {
            sample.addresses = this.addresses.FromNative();
            sample.topic_expression = this.topic_expression.FromNative();
            // The call writes into the object sample.mapping_function already refers to; this
            // method never assigns that field, so the sample must hold one before reading.
            this.mapping_function.FromNative(sample.mapping_function,
                false);
        }

        /// <summary>
        /// Sets both string bounds, then hands both flags unchanged to the nested struct.
        /// </summary>
        public void Initialize(
            bool allocatePointers = true,
            bool allocateMemory = true)
        {
            this.addresses.Initialize(255, allocateMemory);
            
            this.topic_expression.Initialize(255, allocateMemory);
            
            // Without this call the nested dll and function_name strings would not be sized.
            this.mapping_function.Initialize(allocatePointers, allocateMemory);
        }

        /// <summary>
        /// Checks and copies addresses, then topic_expression, then the nested function; a failure
        /// at any step leaves the earlier fields already written.
        /// </summary>
        public void ToNative(
            global::DDSMonitoring.TransportMulticastMapping_t sample,
            bool keysOnly = false)
        {
            
            if (sample.addresses == null)
            {
                throw new System.ArgumentNullException("addresses", "Non-optional string addresses cannot be null.");
            }
            this.addresses.ToNative(sample.addresses, 255);

            
            if (sample.topic_expression == null)
            {
                throw new System.ArgumentNullException("topic_expression", "Non-optional string topic_expression cannot be null.");
            }
            this.topic_expression.ToNative(sample.topic_expression, 255);
            // Reads sample.mapping_function directly; the nested struct's own null checks apply to
            // its dll and function_name.
            this.mapping_function.ToNative(sample.mapping_function,
                false);
        }
        #pragma warning restore 1591
    }
    
    /// <summary>
    /// Type plugin implementation for .NET class type "DDSMonitoring.TransportMulticastMapping_t".
    /// See the type plugin "TransportMulticastMapping_tPlugin" for details regarding the data type.
    /// </summary>
    internal class TransportMulticastMapping_tPlugin
        :
        Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<
            global::DDSMonitoring.TransportMulticastMapping_t,
            TransportMulticastMapping_tUnmanaged>
    {
        /// <summary>
        /// Create an instance of the type plugin for the .NET class type "global::DDSMonitoring.TransportMulticastMapping_t".
        /// </summary>
        internal TransportMulticastMapping_tPlugin()
            : base(
                "global::DDSMonitoring.TransportMulticastMapping_t",
                    false,
        CreateDynamicType(false))
        {
        }



        /// <summary>
        /// Creates an instance of the DynamicType that represents the type "DDSMonitoring::TransportMulticastMapping_t"
        /// </summary>
        /// <returns>An instance of the DynamicType that represents the type "DDSMonitoring::TransportMulticastMapping_t"</returns>
        public static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            // The same isPublic flag reaches TransportMulticastMappingFunction_tSupport below.
            Renlarex.Types.Dynamic.DynamicTypeFactory typeFactory =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory typeSupportFactory =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            // Ids 0, 1, 2 follow the field order addresses, topic_expression, mapping_function;
            // the third member's type is the nested function type fetched from its Support
            // singleton.
            Renlarex.Types.Dynamic.StructMember[] structMembers =
                new Renlarex.Types.Dynamic.StructMember[]
                {
                    /* Member "addresses" */
                    new Renlarex.Types.Dynamic.StructMember(
                        "addresses",
                        typeFactory.CreateString(
                            255),
                        0,
                        false,
                        false,
                        false) { },

                    /* Member "topic_expression" */
                    new Renlarex.Types.Dynamic.StructMember(
                        "topic_expression",
                        typeFactory.CreateString(
                            255),
                        1,
                        false,
                        false,
                        false) { },

                    /* Member "mapping_function" */
                    new Renlarex.Types.Dynamic.StructMember(
                        "mapping_function",
                        TransportMulticastMappingFunction_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                        2,
                        false,
                        false,
                        false) { },

                };
            // Final, like its nested function type, so both layouts are fixed; the enclosing QoS
            // policy that holds a sequence of these is extensible.
            return typeSupportFactory.CreateTypeWithAccessInfo<
                TransportMulticastMapping_tUnmanaged>(
                typeFactory.BuildStruct()
                    .WithExtensibility(Omg.Types.ExtensibilityKind.Final).WithName("DDSMonitoring::TransportMulticastMapping_t")
                    .AddMembers(structMembers));
        }
    }
    
    
    /// <summary>
    /// Native side of TransportMulticastMappingQosPolicy, one sequence of
    /// TransportMulticastMapping_t elements, each converted through
    /// TransportMulticastMapping_tUnmanaged.
    /// </summary>
    public struct TransportMulticastMappingQosPolicyUnmanaged :
        Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<DDSMonitoring.TransportMulticastMappingQosPolicy>
    {
        #pragma warning disable 1591



        /// <summary>
        /// Typed only by the generic arguments used on each call.
        /// </summary>
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeSeq value;


        #pragma warning restore 1591

        #pragma warning disable 1591

        /// <summary>
        /// Nothing here is optional, so a true optionalsOnly does nothing.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            if (optionalsOnly)
            {
                return;
            }
            // With optionalsOnly false, every element is released, and through it each element's
            // strings and nested function strings.
            this.value.Destroy<global::DDSMonitoring.TransportMulticastMapping_t, global::DDSMonitoring.Implementation.TransportMulticastMapping_tUnmanaged>(optionalsOnly);
        }

        /// <summary>
        /// keysOnly is ignored; every mapping is read in full.
        /// </summary>
        public void FromNative(
            global::DDSMonitoring.TransportMulticastMappingQosPolicy sample,
            bool keysOnly = false)
        {
            this.value.FromNative<global::DDSMonitoring.TransportMulticastMapping_t, global::DDSMonitoring.Implementation.TransportMulticastMapping_tUnmanaged>(
                sample.value, false);
        }

        /// <summary>
        /// Unlike the other sequences in this file, this one is sized for 4 elements, not 64.
        /// </summary>
        public void Initialize(
            bool allocatePointers = true,
            bool allocateMemory = true)
        {
            // 4 and 4 must match the bound of 4 passed to CreateSequenceWithAccessInfo in
            // TransportMulticastMappingQosPolicyPlugin.
            this.value.Initialize<global::DDSMonitoring.TransportMulticastMapping_t, global::DDSMonitoring.Implementation.TransportMulticastMapping_tUnmanaged>(4, 4, allocateMemory);
        }

        /// <summary>
        /// Any null string in any element throws from the element conversion partway through the
        /// sequence.
        /// </summary>
        public void ToNative(
            global::DDSMonitoring.TransportMulticastMappingQosPolicy sample,
            bool keysOnly = false)
        {
            this.value.ToNative<global::DDSMonitoring.TransportMulticastMapping_t, global::DDSMonitoring.Implementation.TransportMulticastMapping_tUnmanaged>(
                sample.value, false);
        }
        #pragma warning restore 1591
    }
    
    /// <summary>
    /// Type plugin implementation for .NET class type "DDSMonitoring.TransportMulticastMappingQosPolicy".
    /// See the type plugin "TransportMulticastMappingQosPolicyPlugin" for details regarding the data type.
    /// </summary>
    internal class TransportMulticastMappingQosPolicyPlugin
        :
        Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<
            global::DDSMonitoring.TransportMulticastMappingQosPolicy,
            TransportMulticastMappingQosPolicyUnmanaged>
    {
        /// <summary>
        /// Create an instance of the type plugin for the .NET class type "global::DDSMonitoring.TransportMulticastMappingQosPolicy".
        /// </summary>
        internal TransportMulticastMappingQosPolicyPlugin()
            : base(
                "global::DDSMonitoring.TransportMulticastMappingQosPolicy",
                    false,
        CreateDynamicType(false))
        {
        }



        /// <summary>
        /// Creates an instance of the DynamicType that represents the type "DDSMonitoring::TransportMulticastMappingQosPolicy"
        /// </summary>
        /// <returns>An instance of the DynamicType that represents the type "DDSMonitoring::TransportMulticastMappingQosPolicy"</returns>
        public static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            // The flag passes on to TransportMulticastMapping_tSupport, and from there to the
            // function type nested inside each element.
            Renlarex.Types.Dynamic.DynamicTypeFactory typeFactory =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory typeSupportFactory =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            // A single sequence member bounded at 4 elements, matching
            // TransportMulticastMappingQosPolicyUnmanaged.Initialize.
            Renlarex.Types.Dynamic.StructMember[] structMembers =
                new Renlarex.Types.Dynamic.StructMember[]
                {
                    /* Member "value" */
                    new Renlarex.Types.Dynamic.StructMember(
                        "value",
                        typeSupportFactory.CreateSequenceWithAccessInfo(typeFactory,
                            TransportMulticastMapping_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                            4),
                        0,
                        false,
                        false,
                        false) { },

                };
            // Extensible, while its elements are final.
            return typeSupportFactory.CreateTypeWithAccessInfo<
                TransportMulticastMappingQosPolicyUnmanaged>(
                typeFactory.BuildStruct()
                .WithExtensibility(Omg.Types.ExtensibilityKind.Extensible).WithName("DDSMonitoring::TransportMulticastMappingQosPolicy")
                    .AddMembers(structMembers));
        }
    }
    #region Type ServiceQosPolicyKind <DDSMonitoring>
    /// <summary>
    /// Type plugin to (de)serialize instances of the data type "DDSMonitoring.ServiceQosPolicyKind".
    /// </summary>
    internal class ServiceQosPolicyKindPlugin : Renlarex.Dds.NativeInterface.TypePlugin.EnumTypePlugin
    {
        /// <summary>
        /// Builds the enum description with isPublic false, the same choice the struct plugins make
        /// in their constructors.
        /// </summary>
        public ServiceQosPolicyKindPlugin() : base(CreateDynamicType(false))
        {
        }

        /// <summary>
        /// Create an instance of the DynamicType that represents the type DDSMonitoring::ServiceQosPolicyKind.
        /// </summary>
        /// <returns>An instance of the DynamicType</returns>
        #pragma warning disable 1591
        internal static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            // Values run 0 to 7 in declaration order. ServiceQosPolicyUnmanaged copies the .NET
            // enum value as is, so these numbers must equal those of
            // DDSMonitoring.ServiceQosPolicyKind for a stored value to be read as the same member
            // on both sides.
            return Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic).BuildEnum()
                .WithName("DDSMonitoring::ServiceQosPolicyKind")
                .AddMember(new Renlarex.Types.Dynamic.EnumMember("NO_SERVICE_QOS", 0))
                .AddMember(new Renlarex.Types.Dynamic.EnumMember("PERSISTENCE_SERVICE_QOS", 1))
                .AddMember(new Renlarex.Types.Dynamic.EnumMember("QUEUING_SERVICE_QOS", 2))
                .AddMember(new Renlarex.Types.Dynamic.EnumMember("ROUTING_SERVICE_QOS", 3))
                .AddMember(new Renlarex.Types.Dynamic.EnumMember("RECORDING_SERVICE_QOS", 4))
                .AddMember(new Renlarex.Types.Dynamic.EnumMember("REPLAY_SERVICE_QOS", 5))
                .AddMember(new Renlarex.Types.Dynamic.EnumMember("DATABASE_INTEGRATION_SERVICE_QOS", 6))
                .AddMember(new Renlarex.Types.Dynamic.EnumMember("WEB_INTEGRATION_SERVICE_QOS", 7))
                .WithExtensibility(Omg.Types.ExtensibilityKind.Extensible)
                .Create();
        }
    #pragma warning restore 1591
    }
    #endregion
    
    #region Type ServiceQosPolicy <DDSMonitoring>
    
    /// <summary>
    /// Native side of ServiceQosPolicy, holding only the enum kind.
    /// </summary>
    public struct ServiceQosPolicyUnmanaged :
        Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<DDSMonitoring.ServiceQosPolicy>
    {
        #pragma warning disable 1591

        /// <summary>
        /// Stored as the .NET enum itself, so the value crosses without any conversion.
        /// </summary>
        private global::DDSMonitoring.ServiceQosPolicyKind kind;


        #pragma warning restore 1591

        #pragma warning disable 1591

        /// <summary>
        /// Empty because an enum field owns no native memory.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
        }



        /// <summary>
        /// A plain copy; keysOnly plays no part.
        /// </summary>
        public void FromNative(
            global::DDSMonitoring.ServiceQosPolicy sample,
            bool keysOnly = false)
        {
            // No range check: an enum value outside 0 to 7 is copied through unchanged.
            sample.kind = this.kind;
        }

        /// <summary>
        /// Neither flag is needed, since there is nothing to allocate.
        /// </summary>
        public void Initialize(
            bool allocatePointers = true,
            bool allocateMemory = true)
        {
            // NO_SERVICE_QOS is registered with value 0 in ServiceQosPolicyKindPlugin, so the
            // default matches a zeroed field.
            this.kind = global::DDSMonitoring.ServiceQosPolicyKind.NO_SERVICE_QOS;
            
        }

        /// <summary>
        /// Copies the kind without validation; any integer held by the .NET enum passes.
        /// </summary>
        public void ToNative(
            global::DDSMonitoring.ServiceQosPolicy sample,
            bool keysOnly = false)
        {
            // A straight assignment; no exception is possible here.
            this.kind = sample.kind;
        }
        #pragma warning restore 1591
    }
    
    /// <summary>
    /// Type plugin implementation for .NET class type "DDSMonitoring.ServiceQosPolicy".
    /// See the type plugin "ServiceQosPolicyPlugin" for details regarding the data type.
    /// </summary>
    internal class ServiceQosPolicyPlugin
        :
        Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<
            global::DDSMonitoring.ServiceQosPolicy,
            ServiceQosPolicyUnmanaged>
    {
        /// <summary>
        /// Create an instance of the type plugin for the .NET class type "global::DDSMonitoring.ServiceQosPolicy".
        /// </summary>
        internal ServiceQosPolicyPlugin()
            : base(
                "global::DDSMonitoring.ServiceQosPolicy",
                    false,
        CreateDynamicType(false))
        {
        }



        /// <summary>
        /// Creates an instance of the DynamicType that represents the type "DDSMonitoring::ServiceQosPolicy"
        /// </summary>
        /// <returns>An instance of the DynamicType that represents the type "DDSMonitoring::ServiceQosPolicy"</returns>
        public static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            // Passes isPublic to ServiceQosPolicyKindSupport below so the enum and the struct use
            // the same factory.
            Renlarex.Types.Dynamic.DynamicTypeFactory typeFactory =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory typeSupportFactory =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            // One member, id 0, whose type is the enum built by ServiceQosPolicyKindPlugin.
            Renlarex.Types.Dynamic.StructMember[] structMembers =
                new Renlarex.Types.Dynamic.StructMember[]
                {
                    /* Member "kind" */
                    new Renlarex.Types.Dynamic.StructMember(
                        "kind",
                        ServiceQosPolicyKindSupport.Instance.GetDynamicTypeInternal(isPublic),
                        0,
                        false,
                        false,
                        false) { },

                };
            // Extensible, so members can be appended after kind.
            return typeSupportFactory.CreateTypeWithAccessInfo<
                ServiceQosPolicyUnmanaged>(
                typeFactory.BuildStruct()
                .WithExtensibility(Omg.Types.ExtensibilityKind.Extensible).WithName("DDSMonitoring::ServiceQosPolicy")
                    .AddMembers(structMembers));
        }
    }
    #endregion
    #region Type CdrPaddingKind <DDSMonitoring>
    /// <summary>
    /// Type plugin to (de)serialize instances of the data type "DDSMonitoring.CdrPaddingKind".
    /// </summary>
    internal class CdrPaddingKindPlugin : Renlarex.Dds.NativeInterface.TypePlugin.EnumTypePlugin
    {
        /// <summary>
        /// Built with isPublic false, like the other plugin constructors here.
        /// </summary>
        public CdrPaddingKindPlugin() : base(CreateDynamicType(false))
        {
        }

        /// <summary>
        /// Create an instance of the DynamicType that represents the type DDSMonitoring::CdrPaddingKind.
        /// </summary>
        /// <returns>An instance of the DynamicType</returns>
        #pragma warning disable 1591
        internal static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            // Values 0, 1, 2 in declaration order; TypeSupportQosPolicyUnmanaged copies the .NET
            // enum value directly, so these must line up with DDSMonitoring.CdrPaddingKind.
            return Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic).BuildEnum()
                .WithName("DDSMonitoring::CdrPaddingKind")
                .AddMember(new Renlarex.Types.Dynamic.EnumMember("ZERO_CDR_PADDING", 0))
                .AddMember(new Renlarex.Types.Dynamic.EnumMember("NOT_SET_CDR_PADDING", 1))
                .AddMember(new Renlarex.Types.Dynamic.EnumMember("AUTO_CDR_PADDING", 2))
                .WithExtensibility(Omg.Types.ExtensibilityKind.Extensible)
                .Create();
        }
    #pragma warning restore 1591
    }
    #endregion
    
    /// <summary>
    /// Native side of TypeSupportQosPolicy: a 64-bit value and a padding enum, neither owning
    /// native memory.
    /// </summary>
    public struct TypeSupportQosPolicyUnmanaged :
        Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<DDSMonitoring.TypeSupportQosPolicy>
    {
        #pragma warning disable 1591

        /// <summary>
        /// A 64-bit integer, matching the long primitive in the plugin's member list.
        /// </summary>
        private long plugin_data;


        /// <summary>
        /// Kept as the .NET enum so it crosses without conversion.
        /// </summary>
        private global::DDSMonitoring.CdrPaddingKind cdr_padding_kind;


        #pragma warning restore 1591

        #pragma warning disable 1591

        /// <summary>
        /// Empty: neither field needs releasing.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
        }



        /// <summary>
        /// Copies both fields; keysOnly is ignored.
        /// </summary>
        public void FromNative(
            global::DDSMonitoring.TypeSupportQosPolicy sample,
            bool keysOnly = false)
        {
            // Convert.ToInt64 of a long returns it unchanged, for example 42 stays 42.
            sample.plugin_data = System.Convert.ToInt64(this.plugin_data);
            
            sample.cdr_padding_kind = this.cdr_padding_kind;
        }

        /// <summary>
        /// Resets both fields to zero values; the flags are not needed.
        /// </summary>
        public void Initialize(
            bool allocatePointers = true,
            bool allocateMemory = true)
        {
            // Starts at zero, the same as a default long.
            this.plugin_data = 0L;
            
            // ZERO_CDR_PADDING is value 0 in CdrPaddingKindPlugin, so the default equals a zeroed
            // field.
            this.cdr_padding_kind = global::DDSMonitoring.CdrPaddingKind.ZERO_CDR_PADDING;
        }

        /// <summary>
        /// Copies both fields without checks; no exception comes from a long or an enum copy.
        /// </summary>
        public void ToNative(
            global::DDSMonitoring.TypeSupportQosPolicy sample,
            bool keysOnly = false)
        {
            // The conversion leaves a long value unchanged.
            this.plugin_data = System.Convert.ToInt64(sample.plugin_data);
            
            this.cdr_padding_kind = sample.cdr_padding_kind;
        }
        #pragma warning restore 1591
    }
    
    /// <summary>
    /// Type plugin implementation for .NET class type "DDSMonitoring.TypeSupportQosPolicy".
    /// See the type plugin "TypeSupportQosPolicyPlugin" for details regarding the data type.
    /// </summary>
    internal class TypeSupportQosPolicyPlugin
        :
        Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<
            global::DDSMonitoring.TypeSupportQosPolicy,
            TypeSupportQosPolicyUnmanaged>
    {
        /// <summary>
        /// Create an instance of the type plugin for the .NET class type "global::DDSMonitoring.TypeSupportQosPolicy".
        /// </summary>
        internal TypeSupportQosPolicyPlugin()
            : base(
                "global::DDSMonitoring.TypeSupportQosPolicy",
                    false,
        CreateDynamicType(false))
        {
        }



        /// <summary>
        /// Creates an instance of the DynamicType that represents the type "DDSMonitoring::TypeSupportQosPolicy"
        /// </summary>
        /// <returns>An instance of the DynamicType that represents the type "DDSMonitoring::TypeSupportQosPolicy"</returns>
        public static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            // The flag also reaches CdrPaddingKindSupport below.
            Renlarex.Types.Dynamic.DynamicTypeFactory typeFactory =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory typeSupportFactory =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            // Ids 0 and 1 follow the field order plugin_data, cdr_padding_kind; the first is a
            // long primitive, the second the enum from CdrPaddingKindSupport.
            Renlarex.Types.Dynamic.StructMember[] structMembers =
                new Renlarex.Types.Dynamic.StructMember[]
                {
                    /* Member "plugin_data" */
                    new Renlarex.Types.Dynamic.StructMember(
                        "plugin_data",
                        typeFactory.GetPrimitiveType<long>(),
                        0,
                        false,
                        false,
                        false) { },

                    /* Member "cdr_padding_kind" */
                    new Renlarex.Types.Dynamic.StructMember(
                        "cdr_padding_kind",
                        CdrPaddingKindSupport.Instance.GetDynamicTypeInternal(isPublic),
                        1,
                        false,
                        false,
                        false) { },

                };
            // Extensible, so members can be appended after cdr_padding_kind.
            return typeSupportFactory.CreateTypeWithAccessInfo<
                TypeSupportQosPolicyUnmanaged>(
                typeFactory.BuildStruct()
                .WithExtensibility(Omg.Types.ExtensibilityKind.Extensible).WithName("DDSMonitoring::TypeSupportQosPolicy")
                    .AddMembers(structMembers));
        }
    }
    
    /// <summary>
    /// Native side of ExclusiveAreaQosPolicy: a boolean kept in one byte and a 32-bit level.
    /// </summary>
    public struct ExclusiveAreaQosPolicyUnmanaged :
        Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<DDSMonitoring.ExclusiveAreaQosPolicy>
    {
        #pragma warning disable 1591

        /// <summary>
        /// Holds the boolean as one byte, 0 for false and 1 for true on write; the dynamic type
        /// declares it as bool.
        /// </summary>
        private byte use_shared_exclusive_area;


        /// <summary>
        /// A 32-bit integer, matching the int primitive in the plugin's member list.
        /// </summary>
        private int level;


        #pragma warning restore 1591

        #pragma warning disable 1591

        /// <summary>
        /// Empty, since neither field owns native memory.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
        }



        /// <summary>
        /// Converts the byte back to bool and copies level; keysOnly is ignored.
        /// </summary>
        public void FromNative(
            global::DDSMonitoring.ExclusiveAreaQosPolicy sample,
            bool keysOnly = false)
        {
            // Convert.ToBoolean gives true for any nonzero byte, so a native value of 2 reads back
            // as true, and a later write stores it as 1.
            sample.use_shared_exclusive_area = System.Convert.ToBoolean(
                this.use_shared_exclusive_area);
            // Converting an int to an int leaves it unchanged.
            sample.level = System.Convert.ToInt32(this.level);
        }

        /// <summary>
        /// Resets to false and zero; neither flag has a use here.
        /// </summary>
        public void Initialize(
            bool allocatePointers = true,
            bool allocateMemory = true)
        {
            // 0 is the byte form of false.
            this.use_shared_exclusive_area = 0;
            
            this.level = 0;
        }

        public void ToNative(
            global::DDSMonitoring.ExclusiveAreaQosPolicy sample,
            bool keysOnly = false)
        {
            // Convert.ToByte turns true into 1 and false into 0.
            this.use_shared_exclusive_area = System.Convert.ToByte(
                sample.use_shared_exclusive_area);
            // A direct copy of the int; no overflow can arise.
            this.level = System.Convert.ToInt32(sample.level);
        }
        #pragma warning restore 1591
    }
    
    /// <summary>
    /// Type plugin implementation for .NET class type "DDSMonitoring.ExclusiveAreaQosPolicy".
    /// See the type plugin "ExclusiveAreaQosPolicyPlugin" for details regarding the data type.
    /// </summary>
    internal class ExclusiveAreaQosPolicyPlugin
        :
        Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<
            global::DDSMonitoring.ExclusiveAreaQosPolicy,
            ExclusiveAreaQosPolicyUnmanaged>
    {
        /// <summary>
        /// Create an instance of the type plugin for the .NET class type "global::DDSMonitoring.ExclusiveAreaQosPolicy".
        /// </summary>
        internal ExclusiveAreaQosPolicyPlugin()
            : base(
                "global::DDSMonitoring.ExclusiveAreaQosPolicy",
                    false,
        CreateDynamicType(false))
        {
        }



        /// <summary>
        /// Creates an instance of the DynamicType that represents the type "DDSMonitoring::ExclusiveAreaQosPolicy"
        /// </summary>
        /// <returns>An instance of the DynamicType that represents the type "DDSMonitoring::ExclusiveAreaQosPolicy"</returns>
        public static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            // This type has no nested types, so the flag is used only for this factory.
            Renlarex.Types.Dynamic.DynamicTypeFactory typeFactory =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory typeSupportFactory =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            // Ids 0 and 1 follow the field order use_shared_exclusive_area, level; the first is
            // declared bool although ExclusiveAreaQosPolicyUnmanaged stores it in a byte.
            Renlarex.Types.Dynamic.StructMember[] structMembers =
                new Renlarex.Types.Dynamic.StructMember[]
                {
                    /* Member "use_shared_exclusive_area" */
                    new Renlarex.Types.Dynamic.StructMember(
                        "use_shared_exclusive_area",
                        typeFactory.GetPrimitiveType<bool>(),
                        0,
                        false,
                        false,
                        false) { },

                    /* Member "level" */
                    new Renlarex.Types.Dynamic.StructMember(
                        "level",
                        typeFactory.GetPrimitiveType<int>(),
                        1,
                        false,
                        false,
                        false) { },

                };
            // Extensible, so members can be appended after level.
            return typeSupportFactory.CreateTypeWithAccessInfo<
                ExclusiveAreaQosPolicyUnmanaged>(
                typeFactory.BuildStruct()
                .WithExtensibility(Omg.Types.ExtensibilityKind.Extensible).WithName("DDSMonitoring::ExclusiveAreaQosPolicy")
                    .AddMembers(structMembers));
        }
    }
    
    /// <summary>
    /// Native side of UserObjectSettings_t: two 32-bit integers copied as they are, with no
    /// strings, sequences or conversions.
    /// </summary>
    public struct UserObjectSettings_tUnmanaged :
        Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<DDSMonitoring.UserObjectSettings_t>
    {
        #pragma warning disable 1591

        /// <summary>
        /// Copied directly in both directions, so any int value, negative ones included, passes
        /// through.
        /// </summary>
        private int size;


        /// <summary>
        /// Copied directly like size; no check ties it to size.
        /// </summary>
        private int alignment;


        #pragma warning restore 1591

        #pragma warning disable 1591

        /// <summary>
        /// Empty, because integers own no native memory.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
        }



        /// <summary>
        /// Plain copies; keysOnly is ignored.
        /// </summary>
        public void FromNative(
            global::DDSMonitoring.UserObjectSettings_t sample,
            bool keysOnly = false)
        {
            sample.size = this.size;
            sample.alignment = this.alignment;
        }

        /// <summary>
        /// Both values start at zero; the flags are unused.
        /// </summary>
        public void Initialize(
            bool allocatePointers = true,
            bool allocateMemory = true)
        {
            this.size = 0;
            
            this.alignment = 0;
        }

        /// <summary>
        /// Assigns both integers directly; this method never throws.
        /// </summary>
        public void ToNative(
            global::DDSMonitoring.UserObjectSettings_t sample,
            bool keysOnly = false)
        {
            this.size = sample.size;
            this.alignment = sample.alignment;
        }
        #pragma warning restore 1591
    }
}
