/*
 * Maps VenueLocation samples to and from a native mirror and describes the type to the middleware.
 * VenueLocationId, bounded at 40 characters, is the key. It is converted before everything else so
 * that key-only calls stop right after it. Nested source, time, time-code and name structs convert
 * themselves. The two optional bools use NativeUnmanagedOptional slots, and Details is an
 * unbounded BaseExtension sequence. The plugin registers an extensible, keyed type whose ids 0 to
 * 9 follow the struct's field order.
 */
using System;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types.Dynamic;
using Omg.Types;
namespace DradeZa.Feed.ServiceContract.Implementation
{
    public struct VenueLocationUnmanaged : INativeTopicType<VenueLocation>
    {
        private BaseSourceUnmanaged Source;
        private StfTimeUnmanaged StfTime;
        private QuamemexTimeCodeUnmanaged TimeCode;
        /// <summary>
        /// Key field with a bound of 40, used the same way in Initialize, ToNative and the dynamic
        /// type (id 3).
        /// </summary>
        private NativeString VenueLocationId;
        private BaseFormattedNameUnmanaged Name;
        /// <summary>
        /// Optional bools kept as unmanaged optionals. They are read and written with the bool type
        /// argument.
        /// </summary>
        private NativeUnmanagedOptional IsCompetition;
        private NativeUnmanagedOptional IsOutdoor;
        private VenueLocationTypeKind Type;
        private VenueLocationTimeZoneKind TimeZone;
        /// <summary>
        /// Sequence of BaseExtension elements, with a length of 0 and a maximum of int.MaxValue
        /// after Initialize.
        /// </summary>
        private NativeSeq Details;

        /// <summary>
        /// Nested structs, both optional bools and Details are destroyed with the flag passed
        /// through, so an optionals-only pass reaches them too. The key string is freed only on a
        /// full destroy.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            Source.Destroy(optionalsOnly);
            StfTime.Destroy(optionalsOnly);
            TimeCode.Destroy(optionalsOnly);
            Name.Destroy(optionalsOnly);
            IsCompetition.Destroy(optionalsOnly);
            IsOutdoor.Destroy(optionalsOnly);
            Details.Destroy<BaseExtension, BaseExtensionUnmanaged>(optionalsOnly);
            if (optionalsOnly)
            {
                return;
            }
            VenueLocationId.Destroy();
        }

        /// <summary>
        /// With keysOnly set, only VenueLocationId is filled. Otherwise the nested members and
        /// Details are filled into objects the sample already holds, so they must be non-null.
        /// </summary>
        public void FromNative(VenueLocation sample, bool keysOnly = false)
        {
            sample.VenueLocationId = VenueLocationId.FromNative();
            if (keysOnly)
            {
                return;
            }
            Source.FromNative(sample.Source, keysOnly);
            StfTime.FromNative(sample.StfTime, keysOnly);
            TimeCode.FromNative(sample.TimeCode, keysOnly);
            Name.FromNative(sample.Name, keysOnly);
            // The optional bools come back through FromNative<bool>, with their value type named
            // explicitly.
            sample.IsCompetition = IsCompetition.FromNative<bool>();
            sample.IsOutdoor = IsOutdoor.FromNative<bool>();
            sample.Type = Type;
            sample.TimeZone = TimeZone;
            Details.FromNative<BaseExtension, BaseExtensionUnmanaged>(
                sample.Details,
                keysOnly: false);
        }

        /// <summary>
        /// Only required members are set up. IsCompetition and IsOutdoor are left untouched, both
        /// enums start at UNDEFINED, and Details starts empty with an int.MaxValue limit.
        /// </summary>
        public void Initialize(
            bool allocatePointers = true,
            bool allocateMemory = true)
        {
            Source.Initialize(allocatePointers, allocateMemory);
            StfTime.Initialize(allocatePointers, allocateMemory);
            TimeCode.Initialize(allocatePointers, allocateMemory);
            VenueLocationId.Initialize(40, allocateMemory);
            Name.Initialize(allocatePointers, allocateMemory);
            Type = VenueLocationTypeKind.UNDEFINED;
            TimeZone = VenueLocationTimeZoneKind.UNDEFINED;
            Details.Initialize<BaseExtension, BaseExtensionUnmanaged>(
                0,
                int.MaxValue,
                allocateMemory);
        }

        /// <summary>
        /// A null key throws before any field is written, and keysOnly returns right after the key.
        /// In a full call the remaining members are copied in declaration order.
        /// </summary>
        public void ToNative(VenueLocation sample, bool keysOnly = false)
        {
            if (sample.VenueLocationId == null)
            {
                throw new ArgumentNullException(
                    "VenueLocationId",
                    "Non-optional string VenueLocationId cannot be null.");
            }
            VenueLocationId.ToNative(sample.VenueLocationId, 40);
            if (keysOnly)
            {
                return;
            }
            Source.ToNative(sample.Source, keysOnly);
            StfTime.ToNative(sample.StfTime, keysOnly);
            TimeCode.ToNative(sample.TimeCode, keysOnly);
            Name.ToNative(sample.Name, keysOnly);
            // Optional bools are stored through the unmanaged optional slots, matching isOptional
            // true for ids 5 and 6 below.
            IsCompetition.ToNative<bool>(sample.IsCompetition);
            IsOutdoor.ToNative<bool>(sample.IsOutdoor);
            Type = sample.Type;
            TimeZone = sample.TimeZone;
            // Details is always written in full, since the key-only return has already happened.
            Details.ToNative<BaseExtension, BaseExtensionUnmanaged>(
                sample.Details,
                keysOnly: false);
        }
    } // struct VenueLocationUnmanaged
} // namespace DradeZa.Feed.ServiceContract.Implementation
namespace DradeZa.Feed.ServiceContract.Implementation
{
    /// <summary>
    /// Registers VenueLocation as keyed under its fully qualified managed name, and builds its type
    /// with the non-public factory.
    /// </summary>
    class VenueLocationPlugin : InterpretedTypePlugin<VenueLocation, VenueLocationUnmanaged>
    {
        internal VenueLocationPlugin()
        : base(
            name: "global::DradeZa.Feed.ServiceContract.VenueLocation",
            isKeyed: true,
            type: CreateDynamicType(false))
        {
        }

        /// <summary>
        /// Member types for nested structs, enums and the sequence element come from Support
        /// singletons using the same isPublic flag.
        /// </summary>
        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            var dtf = Renlarex.Dds.Core.ServiceEnvironment
                    .Instance
                    .Internal
                    .GetTypeFactory(isPublic);
            var tsf = Renlarex.Dds.Core.ServiceEnvironment
                    .Instance
                    .Internal
                    .TypeSupportFactory;
            // Field order, ids, the 40-character key bound and the optional flags must stay in
            // line with the struct above.
            var members = new StructMember[]
            {
                new StructMember(
                    name: "Source",
                    type: BaseSourceSupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 0,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "StfTime",
                    type: StfTimeSupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 1,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "TimeCode",
                    type: QuamemexTimeCodeSupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 2,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "VenueLocationId",
                    type: dtf.CreateString((uint)40),
                    id: 3,
                    isKey: true,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "Name",
                    type: BaseFormattedNameSupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 4,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "IsCompetition",
                    type: dtf.GetPrimitiveType<bool>(),
                    id: 5,
                    isKey: false,
                    isOptional: true,
                    isExternal: false),
                new StructMember(
                    name: "IsOutdoor",
                    type: dtf.GetPrimitiveType<bool>(),
                    id: 6,
                    isKey: false,
                    isOptional: true,
                    isExternal: false),
                new StructMember(
                    name: "Type",
                    type: VenueLocationTypeKindSupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 7,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "TimeZone",
                    type: VenueLocationTimeZoneKindSupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 8,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "Details",
                    type: tsf.CreateSequenceWithAccessInfo(
                    dtf,
                    BaseExtensionSupport.Instance.GetDynamicTypeInternal(isPublic),
                    int.MaxValue),
                    id: 9,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
            };
            // Produces the extensible struct named with scoped components, paired with
            // VenueLocationUnmanaged access info.
            var type = tsf.CreateTypeWithAccessInfo<VenueLocationUnmanaged>(
                dtf.BuildStruct()
                .WithExtensibility(Omg.Types.ExtensibilityKind.Extensible)
                .WithName("DradeZa::Feed::ServiceContract::VenueLocation")
                .AddMembers(members));
            return type;
        }
    }
} // namespace DradeZa.Feed.ServiceContract.Implementation
