/*
 * Converts WaterCondition samples between managed objects and a native mirror, and declares their
 * type to the middleware. The type has three nested headers (source, time, time code), a key
 * string WaterConditionId bounded at 20, and a required Description bounded at 80. ToNative and
 * FromNative handle the key first and stop there for key-only calls. Destroy frees the two strings
 * only on a full destroy, because neither of them is optional. The plugin registers an extensible,
 * keyed type with ids 0 to 4.
 */
using System;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types.Dynamic;
using Omg.Types;
namespace DradeZa.Feed.ServiceContract.Implementation
{
    public struct WaterConditionUnmanaged : INativeTopicType<WaterCondition>
    {
        private BaseSourceUnmanaged Source;
        private StfTimeUnmanaged StfTime;
        private QuamemexTimeCodeUnmanaged TimeCode;
        private NativeString WaterConditionId;
        private NativeString Description;

        /// <summary>
        /// Only the nested structs are passed the optionalsOnly flag. The two strings are both
        /// required, so they are released only when optionalsOnly is false.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            Source.Destroy(optionalsOnly);
            StfTime.Destroy(optionalsOnly);
            TimeCode.Destroy(optionalsOnly);
            if (optionalsOnly)
            {
                return;
            }
            WaterConditionId.Destroy();
            Description.Destroy();
        }

        /// <summary>
        /// keysOnly yields just the key. A full read also fills the nested objects that the sample
        /// already holds, and copies Description.
        /// </summary>
        public void FromNative(WaterCondition sample, bool keysOnly = false)
        {
            sample.WaterConditionId = WaterConditionId.FromNative();
            if (keysOnly)
            {
                return;
            }
            Source.FromNative(sample.Source, keysOnly);
            StfTime.FromNative(sample.StfTime, keysOnly);
            TimeCode.FromNative(sample.TimeCode, keysOnly);
            sample.Description = Description.FromNative();
        }

        /// <summary>
        /// allocatePointers and allocateMemory go to the nested structs. The key buffer is sized
        /// for 20 characters and Description for 80, the same bounds used in ToNative and the
        /// dynamic type.
        /// </summary>
        public void Initialize(
            bool allocatePointers = true,
            bool allocateMemory = true)
        {
            Source.Initialize(allocatePointers, allocateMemory);
            StfTime.Initialize(allocatePointers, allocateMemory);
            TimeCode.Initialize(allocatePointers, allocateMemory);
            WaterConditionId.Initialize(20, allocateMemory);
            Description.Initialize(80, allocateMemory);
        }

        /// <summary>
        /// A null key throws before anything is written. A null Description throws only after the
        /// key and nested members have been converted.
        /// </summary>
        public void ToNative(WaterCondition sample, bool keysOnly = false)
        {
            if (sample.WaterConditionId == null)
            {
                throw new ArgumentNullException(
                    "WaterConditionId",
                    "Non-optional string WaterConditionId cannot be null.");
            }
            WaterConditionId.ToNative(sample.WaterConditionId, 20);
            if (keysOnly)
            {
                return;
            }
            Source.ToNative(sample.Source, keysOnly);
            StfTime.ToNative(sample.StfTime, keysOnly);
            TimeCode.ToNative(sample.TimeCode, keysOnly);
            if (sample.Description == null)
            {
                throw new ArgumentNullException(
                    "Description",
                    "Non-optional string Description cannot be null.");
            }
            Description.ToNative(sample.Description, 80);
        }
    } // struct WaterConditionUnmanaged
} // namespace DradeZa.Feed.ServiceContract.Implementation
namespace DradeZa.Feed.ServiceContract.Implementation
{
    /// <summary>
    /// Registers WaterCondition as keyed under its fully qualified managed name, and builds its
    /// type with the non-public factory.
    /// </summary>
    class WaterConditionPlugin : InterpretedTypePlugin<WaterCondition, WaterConditionUnmanaged>
    {
        internal WaterConditionPlugin()
        : base(
            name: "global::DradeZa.Feed.ServiceContract.WaterCondition",
            isKeyed: true,
            type: CreateDynamicType(false))
        {
        }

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
            // Ids 0 to 4 follow the struct's field order. WaterConditionId (id 3) is the only key,
            // and no member is optional.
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
                    name: "WaterConditionId",
                    type: dtf.CreateString((uint)20),
                    id: 3,
                    isKey: true,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "Description",
                    type: dtf.CreateString((uint)80),
                    id: 4,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
            };
            // Builds the extensible struct with its scoped name and binds it to the
            // WaterConditionUnmanaged layout.
            var type = tsf.CreateTypeWithAccessInfo<WaterConditionUnmanaged>(
                dtf.BuildStruct()
                .WithExtensibility(Omg.Types.ExtensibilityKind.Extensible)
                .WithName("DradeZa::Feed::ServiceContract::WaterCondition")
                .AddMembers(members));
            return type;
        }
    }
} // namespace DradeZa.Feed.ServiceContract.Implementation
