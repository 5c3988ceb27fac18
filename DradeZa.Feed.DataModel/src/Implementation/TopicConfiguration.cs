/*
 * Converts a TopicConfiguration sample between managed and native form; the sample mixes five
 * bounded strings with two 32-bit integers and one flag. Initialize sets up each string with its
 * own capacity, 1024 for TransportTypeName and 255 for the other four, and zeroes the rest.
 * ToNative rejects null strings one at a time in field order, FromNative reads every field back,
 * and Destroy frees all five string buffers. The capacities in Initialize, the bounds in ToNative
 * and the bounds in CreateDynamicType must agree member by member.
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

    public struct TopicConfigurationUnmanaged : INativeTopicType<global::DradeZa.Feed.DataModel.TopicConfiguration>
    {
        /// <summary>
        /// Strings and integers are interleaved here, and CreateDynamicType must list them in
        /// exactly this order.
        /// </summary>
        private NativeString TopicName;
        private System.Int32 QosProfile;
        private NativeString TransportTypeName;
        private System.Int32 MulticastGroup;
        private NativeString AssemblyFullName;
        private NativeString TopicGroupName;
        private NativeString CoherentGroupName;
        private System.Byte IsReplicated;

        /// <summary>
        /// No member is optional, so an optionals-only call frees nothing. Otherwise the five
        /// strings are released; QosProfile, MulticastGroup and IsReplicated need no cleanup.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            if (optionalsOnly)
            {
                return;
            }

            this.TopicName.Destroy();
            this.TransportTypeName.Destroy();
            this.AssemblyFullName.Destroy();
            this.TopicGroupName.Destroy();
            this.CoherentGroupName.Destroy();
        }

        public void FromNative(global::DradeZa.Feed.DataModel.TopicConfiguration sample, bool keysOnly = false)
        {
            sample.TopicName = this.TopicName.FromNative();
            sample.QosProfile = this.QosProfile;
            sample.TransportTypeName = this.TransportTypeName.FromNative();
            sample.MulticastGroup = this.MulticastGroup;
            sample.AssemblyFullName = this.AssemblyFullName.FromNative();
            sample.TopicGroupName = this.TopicGroupName.FromNative();
            sample.CoherentGroupName = this.CoherentGroupName.FromNative();
            // A stored 0 reads as false, and any other byte, such as 1, reads as true.
            sample.IsReplicated = Convert.ToBoolean(this.IsReplicated);
        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            this.TopicName.Initialize(255, allocateMemory);
            this.QosProfile = default;
            // TransportTypeName is the only string with capacity 1024. Keep it equal to the 1024
            // in ToNative and in its CreateString bound.
            this.TransportTypeName.Initialize(1024, allocateMemory);
            this.MulticastGroup = default;
            this.AssemblyFullName.Initialize(255, allocateMemory);
            this.TopicGroupName.Initialize(255, allocateMemory);
            this.CoherentGroupName.Initialize(255, allocateMemory);
            this.IsReplicated = default;
        }

        public void ToNative(global::DradeZa.Feed.DataModel.TopicConfiguration sample, bool keysOnly = false)
        {
            // Each string is checked just before it is written, so a later null throws after
            // earlier fields are stored. For example, a null TopicGroupName throws after
            // TopicName, QosProfile, TransportTypeName, MulticastGroup and AssemblyFullName are
            // updated, leaving CoherentGroupName and IsReplicated as they were.
            if (sample.TopicName == null)
            {
                throw new ArgumentNullException("TopicName", "Non-optional string TopicName cannot be null.");
            }

            this.TopicName.ToNative(sample.TopicName, 255);
            this.QosProfile = sample.QosProfile;
            if (sample.TransportTypeName == null)
            {
                throw new ArgumentNullException("TransportTypeName", "Non-optional string TransportTypeName cannot be null.");
            }

            this.TransportTypeName.ToNative(sample.TransportTypeName, 1024);
            this.MulticastGroup = sample.MulticastGroup;
            if (sample.AssemblyFullName == null)
            {
                throw new ArgumentNullException("AssemblyFullName", "Non-optional string AssemblyFullName cannot be null.");
            }

            this.AssemblyFullName.ToNative(sample.AssemblyFullName, 255);
            if (sample.TopicGroupName == null)
            {
                throw new ArgumentNullException("TopicGroupName", "Non-optional string TopicGroupName cannot be null.");
            }

            this.TopicGroupName.ToNative(sample.TopicGroupName, 255);
            if (sample.CoherentGroupName == null)
            {
                throw new ArgumentNullException("CoherentGroupName", "Non-optional string CoherentGroupName cannot be null.");
            }

            this.CoherentGroupName.ToNative(sample.CoherentGroupName, 255);
            // true is stored as 1 and false as 0, the values FromNative turns back into the same
            // booleans.
            this.IsReplicated = Convert.ToByte(sample.IsReplicated);
        }
    }

    internal class TopicConfigurationPlugin : InterpretedTypePlugin<global::DradeZa.Feed.DataModel.TopicConfiguration, global::DradeZa.Feed.DataModel.Implementation.TopicConfigurationUnmanaged>
    {
        /// <summary>
        /// Each construction builds the description through the non-public type factory and hands
        /// it to the base plugin with the managed type name and false.
        /// </summary>
        internal TopicConfigurationPlugin() : base("global::DradeZa.Feed.DataModel.TopicConfiguration", false, CreateDynamicType(false)) {}

        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            DynamicTypeFactory factory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            TypeSupportFactory supportFactory = 
                ServiceEnvironment.Instance.Internal.TypeSupportFactory;

        // The bounds are 255 for four strings and 1024 for TransportTypeName, matching Initialize
        // and ToNative. IsReplicated is declared Boolean here and is held as a one-byte field in
        // the struct.
        StructMember[] members =
        {
            new StructMember("TopicName", factory.CreateString(bounds: 255)),
            new StructMember("QosProfile", factory.GetPrimitiveType<System.Int32>()),
            new StructMember("TransportTypeName", factory.CreateString(bounds: 1024)),
            new StructMember("MulticastGroup", factory.GetPrimitiveType<System.Int32>()),
            new StructMember("AssemblyFullName", factory.CreateString(bounds: 255)),
            new StructMember("TopicGroupName", factory.CreateString(bounds: 255)),
            new StructMember("CoherentGroupName", factory.CreateString(bounds: 255)),
            new StructMember("IsReplicated", factory.GetPrimitiveType<System.Boolean>())
        };

            return supportFactory.CreateTypeWithAccessInfo<TopicConfigurationUnmanaged>(
                factory.BuildStruct()
                    .WithExtensibility(Omg.Types.ExtensibilityKind.EXTENSIBLE)
                    .WithName("DradeZa::Feed::DataModel::TopicConfiguration")
                    .AddMembers(members));
        }
    }
}

#pragma warning restore 1591
