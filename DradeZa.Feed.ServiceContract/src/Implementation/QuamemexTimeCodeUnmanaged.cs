/*
 * Lets the middleware's native type-plugin layer move QuamemexTimeCode samples between managed
 * objects and native memory. The struct copies every member one to one. Strings go into
 * NativeString buffers bounded at 20 characters, and the bool is stored as a byte. Initialize
 * zeroes the struct and sets up string storage, and Destroy frees that storage. The plugin
 * describes the same seven members, with ids 0 to 6, as an extensible struct type. It registers
 * that type as unkeyed, so whole samples are always converted and there is no key-only path.
 */
using System;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types.Dynamic;
using Omg.Types;
namespace DradeZa.Feed.ServiceContract.Implementation
{
    /// <summary>
    /// Native mirror of QuamemexTimeCode. It has no key and no optional members, and other record
    /// types embed it as their TimeCode field.
    /// </summary>
    public struct QuamemexTimeCodeUnmanaged : INativeTopicType<QuamemexTimeCode>
    {
        /// <summary>
        /// Fields are declared in the same order as the members with ids 0 to 6 in
        /// CreateDynamicType. The numeric fields hold plain values and need nothing freed.
        /// </summary>
        private int TimeCodeSegmentCount;
        private uint Resolution;
        private uint FrameRate;
        private long CreationTimeUTC;
        private NativeString VendorTimeCode;
        private NativeString VendorKey;
        /// <summary>
        /// Kept as a byte: ToNative turns true into 1 and false into 0. FromNative maps any nonzero
        /// byte back to true.
        /// </summary>
        private byte IsValid;

        /// <summary>
        /// None of the members is optional in CreateDynamicType, so a call with optionalsOnly true
        /// frees nothing. A full destroy releases only the two string buffers. Embedding types call
        /// this with their own optionalsOnly flag.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            if (optionalsOnly)
            {
                return;
            }
            VendorTimeCode.Destroy();
            VendorKey.Destroy();
        }

        /// <summary>
        /// keysOnly is ignored because the type has no key, so every field is copied on every call.
        /// The sample is filled in place, which means the caller must pass an existing object.
        /// </summary>
        public void FromNative(QuamemexTimeCode sample, bool keysOnly = false)
        {
            sample.TimeCodeSegmentCount = TimeCodeSegmentCount;
            sample.Resolution = Resolution;
            sample.FrameRate = FrameRate;
            sample.CreationTimeUTC = CreationTimeUTC;
            sample.VendorTimeCode = VendorTimeCode.FromNative();
            sample.VendorKey = VendorKey.FromNative();
            sample.IsValid = System.Convert.ToBoolean(IsValid);
        }

        /// <summary>
        /// allocatePointers is not used here. Both strings are set up for the same 20-character
        /// bound used by ToNative and by the dynamic type. Numbers start at 0 and IsValid starts as
        /// false.
        /// </summary>
        public void Initialize(
            bool allocatePointers = true,
            bool allocateMemory = true)
        {
            TimeCodeSegmentCount = 0;
            Resolution = 0;
            FrameRate = 0;
            CreationTimeUTC = 0;
            VendorTimeCode.Initialize(20, allocateMemory);
            VendorKey.Initialize(20, allocateMemory);
            IsValid = 0;
        }

        /// <summary>
        /// The numeric fields are written before the string checks run. A null string therefore
        /// throws ArgumentNullException after those fields have already been overwritten.
        /// </summary>
        public void ToNative(QuamemexTimeCode sample, bool keysOnly = false)
        {
            TimeCodeSegmentCount = sample.TimeCodeSegmentCount;
            Resolution = sample.Resolution;
            FrameRate = sample.FrameRate;
            CreationTimeUTC = sample.CreationTimeUTC;
            if (sample.VendorTimeCode == null)
            {
                throw new ArgumentNullException(
                    "VendorTimeCode",
                    "Non-optional string VendorTimeCode cannot be null.");
            }
            // The bound of 20 must stay equal to the one in Initialize and in CreateString(20)
            // below, or the native and described layouts disagree.
            VendorTimeCode.ToNative(sample.VendorTimeCode, 20);
            if (sample.VendorKey == null)
            {
                throw new ArgumentNullException(
                    "VendorKey",
                    "Non-optional string VendorKey cannot be null.");
            }
            VendorKey.ToNative(sample.VendorKey, 20);
            // Convert.ToByte maps the bool to 1 or 0, which FromNative reads back with
            // Convert.ToBoolean.
            IsValid = System.Convert.ToByte(sample.IsValid);
        }
    } // struct QuamemexTimeCodeUnmanaged
} // namespace DradeZa.Feed.ServiceContract.Implementation
namespace DradeZa.Feed.ServiceContract.Implementation
{
    /// <summary>
    /// Pairs the managed QuamemexTimeCode with its unmanaged mirror. The constructor registers the
    /// type under its fully qualified managed name, marks it unkeyed, and builds it with the
    /// non-public type factory.
    /// </summary>
    class QuamemexTimeCodePlugin : InterpretedTypePlugin<QuamemexTimeCode, QuamemexTimeCodeUnmanaged>
    {
        internal QuamemexTimeCodePlugin()
        : base(
            name: "global::DradeZa.Feed.ServiceContract.QuamemexTimeCode",
            isKeyed: false,
            type: CreateDynamicType(false))
        {
        }

        /// <summary>
        /// isPublic picks which type factory builds the description. The plugin constructor passes
        /// false, while embedding types pass along their own flag.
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
            // Ids, member order and types must match the struct fields: int, two uints, long, two
            // strings bounded at 20, then bool. No member is a key or optional, which is why
            // Destroy skips everything when optionalsOnly is set.
            var members = new StructMember[]
            {
                new StructMember(
                    name: "TimeCodeSegmentCount",
                    type: dtf.GetPrimitiveType<int>(),
                    id: 0,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "Resolution",
                    type: dtf.GetPrimitiveType<uint>(),
                    id: 1,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "FrameRate",
                    type: dtf.GetPrimitiveType<uint>(),
                    id: 2,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "CreationTimeUTC",
                    type: dtf.GetPrimitiveType<long>(),
                    id: 3,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "VendorTimeCode",
                    type: dtf.CreateString((uint)20),
                    id: 4,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "VendorKey",
                    type: dtf.CreateString((uint)20),
                    id: 5,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "IsValid",
                    type: dtf.GetPrimitiveType<bool>(),
                    id: 6,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
            };
            // Combines the struct builder output, an extensible struct with the scoped name, with
            // access info for QuamemexTimeCodeUnmanaged. This ties the description to the native
            // layout.
            var type = tsf.CreateTypeWithAccessInfo<QuamemexTimeCodeUnmanaged>(
                dtf.BuildStruct()
                .WithExtensibility(Omg.Types.ExtensibilityKind.Extensible)
                .WithName("DradeZa::Feed::ServiceContract::QuamemexTimeCode")
                .AddMembers(members));
            return type;
        }
    }
} // namespace DradeZa.Feed.ServiceContract.Implementation
