/*
 * Converts a QuamemexTimeCode sample between its managed form and a fixed-layout native struct,
 * and describes that layout to the bus as a dynamic type. Initialize zeroes the four numbers and
 * IsValid and sets up both strings with capacity 20. ToNative copies a sample in field by field,
 * FromNative copies it back out, and Destroy releases the two string buffers. The plugin builds
 * the matching type description each time it is constructed, so the struct fields and the member
 * list must keep the same order, widths and string bound.
 */
#pragma warning disable 1591

namespace DradeZa.Feed.DataModel.Implementation
{
    using System;

    using Renlarex.Dds.NativeInterface.TypePlugin;
    using Renlarex.Dds.Core;
    using Renlarex.Types.Dynamic;
    using Renlarex.Types.Sequence;
    using Renlarex.Types.Array;

    /// <summary>
    /// Native mirror of QuamemexTimeCode. The two strings own native buffers of capacity 20, and
    /// IsValid is held as one byte.
    /// </summary>
    public struct QuamemexTimeCodeUnmanaged : INativeTopicType<global::DradeZa.Feed.DataModel.QuamemexTimeCode>
    {
        private System.Int32 TimeCodeSegmentCount;
        private System.UInt32 Resolution;
        private System.UInt32 FrameRate;
        private System.Int64 CreationTimeUTC;
        private NativeString VendorTimeCode;
        private NativeString VendorKey;
        private System.Byte IsValid;

        /// <summary>
        /// No member is optional, so a request to free only optionals has nothing to do and
        /// returns. A full destroy frees both string buffers; the numeric fields own no native
        /// memory.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            if (optionalsOnly)
            {
                return;
            }

            this.VendorTimeCode.Destroy();
            this.VendorKey.Destroy();
        }

        public void FromNative(global::DradeZa.Feed.DataModel.QuamemexTimeCode sample, bool keysOnly = false)
        {
            sample.TimeCodeSegmentCount = this.TimeCodeSegmentCount;
            sample.Resolution = this.Resolution;
            sample.FrameRate = this.FrameRate;
            sample.CreationTimeUTC = this.CreationTimeUTC;
            sample.VendorTimeCode = this.VendorTimeCode.FromNative();
            sample.VendorKey = this.VendorKey.FromNative();
            // Any nonzero byte reads as true, so 0 gives false while 1 or 255 give true.
            sample.IsValid = Convert.ToBoolean(this.IsValid);
        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            this.TimeCodeSegmentCount = default;
            this.Resolution = default;
            this.FrameRate = default;
            this.CreationTimeUTC = default;
            // The capacity of 20 must equal the bound of 20 used by ToNative and declared for
            // VendorTimeCode and VendorKey in CreateDynamicType; changing one alone breaks the
            // layout match.
            this.VendorTimeCode.Initialize(20, allocateMemory);
            this.VendorKey.Initialize(20, allocateMemory);
            this.IsValid = default;
        }

        public void ToNative(global::DradeZa.Feed.DataModel.QuamemexTimeCode sample, bool keysOnly = false)
        {
            this.TimeCodeSegmentCount = sample.TimeCodeSegmentCount;
            this.Resolution = sample.Resolution;
            this.FrameRate = sample.FrameRate;
            this.CreationTimeUTC = sample.CreationTimeUTC;
            // The four numbers are already written before either null check runs. A null string
            // therefore throws ArgumentNullException after they are overwritten, and a null
            // VendorKey throws after VendorTimeCode has also been stored.
            if (sample.VendorTimeCode == null)
            {
                throw new ArgumentNullException("VendorTimeCode", "Non-optional string VendorTimeCode cannot be null.");
            }

            this.VendorTimeCode.ToNative(sample.VendorTimeCode, 20);
            if (sample.VendorKey == null)
            {
                throw new ArgumentNullException("VendorKey", "Non-optional string VendorKey cannot be null.");
            }

            this.VendorKey.ToNative(sample.VendorKey, 20);
            // true is stored as 1 and false as 0, which FromNative reads back as the same
            // booleans.
            this.IsValid = Convert.ToByte(sample.IsValid);
        }
    }

    /// <summary>
    /// Registers QuamemexTimeCode with the bus through an interpreted plugin.
    /// </summary>
    internal class QuamemexTimeCodePlugin : InterpretedTypePlugin<global::DradeZa.Feed.DataModel.QuamemexTimeCode, global::DradeZa.Feed.DataModel.Implementation.QuamemexTimeCodeUnmanaged>
    {
        /// <summary>
        /// Passes the managed type name, false, and a description built with the non-public type
        /// factory to the base plugin.
        /// </summary>
        internal QuamemexTimeCodePlugin() : base("global::DradeZa.Feed.DataModel.QuamemexTimeCode", false, CreateDynamicType(false)) {}

        /// <summary>
        /// isPublic selects which type factory supplies the primitive and string types. The
        /// type-support factory then ties the finished struct description to
        /// QuamemexTimeCodeUnmanaged.
        /// </summary>
        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            DynamicTypeFactory factory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            TypeSupportFactory supportFactory = 
                ServiceEnvironment.Instance.Internal.TypeSupportFactory;

        // Must list the fields of QuamemexTimeCodeUnmanaged in the same order with the same
        // widths, and both strings bounded at 20.
        StructMember[] members =
        {
            new StructMember("TimeCodeSegmentCount", factory.GetPrimitiveType<System.Int32>()),
            new StructMember("Resolution", factory.GetPrimitiveType<System.UInt32>()),
            new StructMember("FrameRate", factory.GetPrimitiveType<System.UInt32>()),
            new StructMember("CreationTimeUTC", factory.GetPrimitiveType<System.Int64>()),
            new StructMember("VendorTimeCode", factory.CreateString(bounds: 20)),
            new StructMember("VendorKey", factory.CreateString(bounds: 20)),
            new StructMember("IsValid", factory.GetPrimitiveType<System.Boolean>())
        };

            // EXTENSIBLE is the DDS-XTypes extensibility kind, and the type name uses IDL-style ::
            // scoping, unlike the C# name given in the constructor.
            return supportFactory.CreateTypeWithAccessInfo<QuamemexTimeCodeUnmanaged>(
                factory.BuildStruct()
                    .WithExtensibility(Omg.Types.ExtensibilityKind.EXTENSIBLE)
                    .WithName("DradeZa::Feed::DataModel::QuamemexTimeCode")
                    .AddMembers(members));
        }
    }
}

#pragma warning restore 1591
