/*
 * Translates Binary samples between their managed form and BinaryUnmanaged, and builds the
 * matching ten-member DDS type. A Binary is keyed on four id strings: CodeId, bounded to 32
 * characters, and SubcodeId, TypeId and SubtypeId, each bounded to 20. It also carries a nested
 * source and time, an optional time code, an unbounded byte sequence of payloads with its kind,
 * and an unbounded sequence of BaseExtension details. ToNative and FromNative handle the four ids
 * first so a keys-only pass can stop right after them.
 */
using System;
using System.Runtime.InteropServices;
using Omg.Types;
using Renlarex.Dds.Core;
using Renlarex.Dds.Core.Status;
using Renlarex.Dds.Domain;
using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types;
using Renlarex.Types.Dynamic;
using DradeZa.Feed.ServiceContract.Implementation;

namespace DradeZa.Feed.ServiceContract.Implementation
{
    /// <summary>
    /// Fields are declared in the order of member ids 0 to 9, and sequential layout with 8-byte
    /// packing keeps that order in memory.
    /// </summary>
    [StructLayout(
        LayoutKind.Sequential, 
        Pack = 8)]
    public struct BinaryUnmanaged : INativeTopicType<Binary>
    {
        private BaseSourceUnmanaged Source;
        private StfTimeUnmanaged StfTime;
        private NativeManagedOptional TimeCode;
        private NativeString CodeId;
        private NativeString SubcodeId;
        private NativeString TypeId;
        private NativeString SubtypeId;
        private NativeSeq Payloads;
        private BinaryPayloadTypeKind PayloadType;
        private NativeSeq Details;

        /// <summary>
        /// The nested structs, the optional time code and the Details sequence receive
        /// optionalsOnly first. The four id strings and the payload sequence are released only on a
        /// full release.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            Source.Destroy(optionalsOnly);
            StfTime.Destroy(optionalsOnly);
            TimeCode.Destroy<QuamemexTimeCode, QuamemexTimeCodeUnmanaged>(optionalsOnly);
            Details.Destroy<BaseExtension, BaseExtensionUnmanaged>(optionalsOnly);
            if (optionalsOnly)
            {
                return;
            }
            CodeId.Destroy();
            SubcodeId.Destroy();
            TypeId.Destroy();
            SubtypeId.Destroy();
            Payloads.Destroy(optionalsOnly);

        }

        public void FromNative(Binary sample, bool keysOnly = false)
        {
            // The four id strings are the only members read on a keys-only request. They are also
            // the members flagged isKey: true in the type.
            sample.CodeId = CodeId.FromNative();
            sample.SubcodeId = SubcodeId.FromNative();
            sample.TypeId = TypeId.FromNative();
            sample.SubtypeId = SubtypeId.FromNative();
            if (keysOnly)
            {
                return;
            }
            // Source and StfTime are filled into the sample's existing objects, and since keysOnly
            // is false at this point, they are read in full.
            Source.FromNative(sample.Source, keysOnly);
            StfTime.FromNative(sample.StfTime, keysOnly);
            QuamemexTimeCode tempTimeCode;
            TimeCode.FromNative<QuamemexTimeCode, QuamemexTimeCodeUnmanaged>(out tempTimeCode);
            sample.TimeCode = tempTimeCode;
            // Payloads is cast to the Renlarex Sequence<byte> and uses the single-type-argument
            // overload for bytes, unlike Details, which names both BaseExtension and its unmanaged
            // struct.
            Payloads.FromNative<byte>((global::Renlarex.Types.Sequence<byte>)sample.Payloads);
            sample.PayloadType = PayloadType;
            Details.FromNative<BaseExtension, BaseExtensionUnmanaged>(sample.Details, false);

        }

        /// <summary>
        /// Source and StfTime set up their own buffers with the same flags, and the optional
        /// TimeCode slot is not touched here.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            Source.Initialize(allocatePointers, allocateMemory);
            StfTime.Initialize(allocatePointers, allocateMemory);
            // The bounds 32, 20, 20 and 20 match the CreateString calls for ids 3 to 6 and the
            // lengths passed in ToNative.
            CodeId.Initialize(32, allocateMemory);
            SubcodeId.Initialize(20, allocateMemory);
            TypeId.Initialize(20, allocateMemory);
            SubtypeId.Initialize(20, allocateMemory);
            // Both sequences start empty with a maximum of int.MaxValue, the same 2147483647 bound
            // given in CreateDynamicType.
            Payloads.Initialize<byte>(0, int.MaxValue, allocateMemory);
            // PayloadType stays UNDEFINED until ToNative copies the sample's kind.
            PayloadType = BinaryPayloadTypeKind.UNDEFINED;
            Details.Initialize<BaseExtension, BaseExtensionUnmanaged>(0, int.MaxValue, allocateMemory);
        }

        public void ToNative(Binary sample, bool keysOnly = false)
        {
            // The ids are checked and written one at a time, so a null TypeId throws after CodeId
            // and SubcodeId have already been copied into their buffers.
            if (sample.CodeId == null)
            {
                throw new ArgumentNullException(
                    "CodeId", "Non-optional string CodeId cannot be null.");
            }
            CodeId.ToNative(sample.CodeId, 32);
            if (sample.SubcodeId == null)
            {
                throw new ArgumentNullException(
                    "SubcodeId", "Non-optional string SubcodeId cannot be null.");
            }
            SubcodeId.ToNative(sample.SubcodeId, 20);
            if (sample.TypeId == null)
            {
                throw new ArgumentNullException(
                    "TypeId", "Non-optional string TypeId cannot be null.");
            }
            TypeId.ToNative(sample.TypeId, 20);
            if (sample.SubtypeId == null)
            {
                throw new ArgumentNullException(
                    "SubtypeId", "Non-optional string SubtypeId cannot be null.");
            }
            SubtypeId.ToNative(sample.SubtypeId, 20);
            // From here on nothing is written on a keys-only pass, so the nested members, payloads
            // and details keep their earlier native contents.
            if (keysOnly)
            {
                return;
            }
            Source.ToNative(sample.Source, keysOnly);
            StfTime.ToNative(sample.StfTime, keysOnly);
            // TimeCode goes through the optional slot, while Source and StfTime are converted in
            // place.
            TimeCode.ToNative<QuamemexTimeCode, QuamemexTimeCodeUnmanaged>(sample.TimeCode);
            Payloads.ToNative<byte>((global::Renlarex.Types.Sequence<byte>)sample.Payloads);
            PayloadType = sample.PayloadType;
            // Details are converted element by element and in full, because false is passed for
            // keysOnly.
            Details.ToNative<BaseExtension, BaseExtensionUnmanaged>(sample.Details, false);

        }

    }

    internal class BinaryPlugin : InterpretedTypePlugin<Binary, BinaryUnmanaged>
    {
        

        /// <summary>
        /// The true argument matches the other plugins whose types flag members isKey: true.
        /// </summary>
        internal BinaryPlugin() : base(
            "global::DradeZa.Feed.ServiceContract.Binary",
            true,
            CreateDynamicType(false)) { }
        
        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            DynamicTypeFactory typeFactory =
                ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            TypeSupportFactory typeSupportFactory =
                ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            
            // TimeCode is the only member flagged isExternal, which matches its optional slot in
            // BinaryUnmanaged. Source and StfTime are nested types taken from their Support
            // singletons with the same isPublic flag.
            StructMember[] topicTypeStructMembers = {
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
                    isExternal: true),
                new StructMember(
                    name: "CodeId",
                    type: typeFactory.CreateString(32),
                    id: 3,
                    isKey: true,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "SubcodeId",
                    type: typeFactory.CreateString(20),
                    id: 4,
                    isKey: true,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "TypeId",
                    type: typeFactory.CreateString(20),
                    id: 5,
                    isKey: true,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "SubtypeId",
                    type: typeFactory.CreateString(20),
                    id: 6,
                    isKey: true,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "Payloads",
                    type: typeSupportFactory.CreateSequenceWithAccessInfo(
                        typeFactory,
                        typeFactory.GetPrimitiveType<Byte>(),
                        2147483647),
                    id: 7,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "PayloadType",
                    type: BinaryPayloadTypeKindSupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 8,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "Details",
                    type: typeSupportFactory.CreateSequenceWithAccessInfo(
                        typeFactory,
                        BaseExtensionSupport.Instance.GetDynamicTypeInternal(isPublic),
                        2147483647),
                    id: 9,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
            };
            
            // The built struct is Appendable and carries the :: form of the C# type name given to
            // the plugin constructor.
            DynamicType type = typeSupportFactory.CreateTypeWithAccessInfo<
                BinaryUnmanaged>(
                typeFactory
                    .BuildStruct()
                    .WithExtensibility(ExtensibilityKind.Appendable)
                    .WithName("DradeZa::Feed::ServiceContract::Binary")
                    .AddMembers(topicTypeStructMembers));
            
            return type;
        }

    }
    
}
