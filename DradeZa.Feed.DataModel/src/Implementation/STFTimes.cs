/*
 * Moves an STFTimes sample, a signed 64-bit STFTime and an unsigned 32-bit TimeToLife, between
 * managed and native form. It also gives the bus an EXTENSIBLE dynamic type with the same two
 * members in the same order.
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

    public struct STFTimesUnmanaged : INativeTopicType<global::DradeZa.Feed.DataModel.STFTimes>
    {
        private System.Int64 STFTime;
        private System.UInt32 TimeToLife;

        /// <summary>
        /// Both fields are plain numbers with no native buffer, so there is nothing to release,
        /// whatever optionalsOnly says.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
        }

        public void FromNative(global::DradeZa.Feed.DataModel.STFTimes sample, bool keysOnly = false)
        {
            sample.STFTime = this.STFTime;
            sample.TimeToLife = this.TimeToLife;
        }

        /// <summary>
        /// Neither field owns memory, so resetting both to zero is all the setup the struct needs.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            this.STFTime = default;
            this.TimeToLife = default;
        }

        /// <summary>
        /// With no strings there are no null checks, and both values copy across as they are.
        /// </summary>
        public void ToNative(global::DradeZa.Feed.DataModel.STFTimes sample, bool keysOnly = false)
        {
            this.STFTime = sample.STFTime;
            this.TimeToLife = sample.TimeToLife;
        }
    }

    internal class STFTimesPlugin : InterpretedTypePlugin<global::DradeZa.Feed.DataModel.STFTimes, global::DradeZa.Feed.DataModel.Implementation.STFTimesUnmanaged>
    {
        internal STFTimesPlugin() : base("global::DradeZa.Feed.DataModel.STFTimes", false, CreateDynamicType(false)) {}

        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            DynamicTypeFactory factory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            TypeSupportFactory supportFactory = 
                ServiceEnvironment.Instance.Internal.TypeSupportFactory;

        // The order and widths here must match STFTimesUnmanaged: STFTime as Int64 first, then
        // TimeToLife as UInt32.
        StructMember[] members =
        {
            new StructMember("STFTime", factory.GetPrimitiveType<System.Int64>()),
            new StructMember("TimeToLife", factory.GetPrimitiveType<System.UInt32>())
        };

            return supportFactory.CreateTypeWithAccessInfo<STFTimesUnmanaged>(
                factory.BuildStruct()
                    .WithExtensibility(Omg.Types.ExtensibilityKind.EXTENSIBLE)
                    .WithName("DradeZa::Feed::DataModel::STFTimes")
                    .AddMembers(members));
        }
    }
}

#pragma warning restore 1591
