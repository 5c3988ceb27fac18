/*
 * Carries a QuamemexTimeCodes sample between managed and native form, and describes that native
 * layout to the bus as a dynamic type. Initialize zeroes the five numbers and sets up both strings
 * with capacity 20. ToNative and FromNative copy field by field in declaration order, and Destroy
 * releases the strings. The plugin constructor takes its type description from CreateDynamicType,
 * whose member list must track the struct's field order, widths and the string bound of 20.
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
    /// Native mirror of QuamemexTimeCodes. It differs from QuamemexTimeCode by adding TimeToLife
    /// and having no IsValid byte. Both strings own native buffers.
    /// </summary>
    public struct QuamemexTimeCodesUnmanaged : INativeTopicType<global::DradeZa.Feed.DataModel.QuamemexTimeCodes>
    {
        private System.Int32 TimeCodeSegmentCount;
        private System.UInt32 Resolution;
        private System.UInt32 FrameRate;
        private System.Int64 CreationTimeUTC;
        private System.UInt32 TimeToLife;
        private NativeString VendorTimeCode;
        private NativeString VendorKey;

        /// <summary>
        /// With no optional members, an optionals-only request returns at once. A full destroy
        /// frees the two string buffers; the five numeric fields hold no native memory.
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

        public void FromNative(global::DradeZa.Feed.DataModel.QuamemexTimeCodes sample, bool keysOnly = false)
        {
            sample.TimeCodeSegmentCount = this.TimeCodeSegmentCount;
            sample.Resolution = this.Resolution;
            sample.FrameRate = this.FrameRate;
            sample.CreationTimeUTC = this.CreationTimeUTC;
            // TimeToLife is an unsigned 32-bit value on both sides, so any value from 0 to
            // 4294967295 copies across unchanged.
            sample.TimeToLife = this.TimeToLife;
            sample.VendorTimeCode = this.VendorTimeCode.FromNative();
            sample.VendorKey = this.VendorKey.FromNative();
        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            this.TimeCodeSegmentCount = default;
            this.Resolution = default;
            this.FrameRate = default;
            this.CreationTimeUTC = default;
            this.TimeToLife = default;
            // Both capacities are 20, the same bound that ToNative uses and that the dynamic type
            // declares for these two members.
            this.VendorTimeCode.Initialize(20, allocateMemory);
            this.VendorKey.Initialize(20, allocateMemory);
        }

        public void ToNative(global::DradeZa.Feed.DataModel.QuamemexTimeCodes sample, bool keysOnly = false)
        {
            this.TimeCodeSegmentCount = sample.TimeCodeSegmentCount;
            this.Resolution = sample.Resolution;
            this.FrameRate = sample.FrameRate;
            this.CreationTimeUTC = sample.CreationTimeUTC;
            this.TimeToLife = sample.TimeToLife;
            // TimeToLife and the other numbers are already written when this check throws, so a
            // failed call leaves the struct partly updated rather than unchanged.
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
        }
    }

    /// <summary>
    /// Registers QuamemexTimeCodes with the bus through an interpreted plugin.
    /// </summary>
    internal class QuamemexTimeCodesPlugin : InterpretedTypePlugin<global::DradeZa.Feed.DataModel.QuamemexTimeCodes, global::DradeZa.Feed.DataModel.Implementation.QuamemexTimeCodesUnmanaged>
    {
        /// <summary>
        /// Each construction builds the description through the non-public type factory, then
        /// passes it to the base class with the managed type name and false.
        /// </summary>
        internal QuamemexTimeCodesPlugin() : base("global::DradeZa.Feed.DataModel.QuamemexTimeCodes", false, CreateDynamicType(false)) {}

        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            DynamicTypeFactory factory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            TypeSupportFactory supportFactory = 
                ServiceEnvironment.Instance.Internal.TypeSupportFactory;

        // The order must follow QuamemexTimeCodesUnmanaged, with TimeToLife placed before the two
        // strings.
        StructMember[] members =
        {
            new StructMember("TimeCodeSegmentCount", factory.GetPrimitiveType<System.Int32>()),
            new StructMember("Resolution", factory.GetPrimitiveType<System.UInt32>()),
            new StructMember("FrameRate", factory.GetPrimitiveType<System.UInt32>()),
            new StructMember("CreationTimeUTC", factory.GetPrimitiveType<System.Int64>()),
            new StructMember("TimeToLife", factory.GetPrimitiveType<System.UInt32>()),
            new StructMember("VendorTimeCode", factory.CreateString(bounds: 20)),
            new StructMember("VendorKey", factory.CreateString(bounds: 20))
        };

            // The description is EXTENSIBLE in the DDS-XTypes sense and is named with IDL-style ::
            // scoping. The type-support factory ties it to QuamemexTimeCodesUnmanaged.
            return supportFactory.CreateTypeWithAccessInfo<QuamemexTimeCodesUnmanaged>(
                factory.BuildStruct()
                    .WithExtensibility(Omg.Types.ExtensibilityKind.EXTENSIBLE)
                    .WithName("DradeZa::Feed::DataModel::QuamemexTimeCodes")
                    .AddMembers(members));
        }
    }
}

#pragma warning restore 1591
