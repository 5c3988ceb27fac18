/*
 * Converts a managed StfTime to and from a native struct holding a 64-bit timestamp and a validity
 * flag stored as one byte. StfTimePlugin describes that two-member layout. StfTimeUnmanaged copies
 * the two values directly and owns no native memory, so its Destroy method is empty. Other structs
 * in this document embed it and call its methods.
 */
using System;

using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Dds.Core;
using Renlarex.Types.Dynamic;
using Omg.Types;

using DradeZa.Feed.ServiceContract;

namespace DradeZa.Feed.ServiceContract.Implementation
{
    internal class StfTimePlugin : InterpretedTypePlugin<StfTime, StfTimeUnmanaged>
    {
        /// <summary>
        /// Passes false, while every other plugin here passes true; StfTime is the only type here
        /// with no key member.
        /// </summary>
        internal StfTimePlugin()
        : base(
            "global::DradeZa.Feed.ServiceContract.StfTime",
            false,
            CreateDynamicType(false))
        {
        }

        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            var factory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var typeSupportFactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            var structMembers = new StructMember[] {
                new StructMember(@"TimeStampUTC", factory.GetPrimitiveType<Int64>(), 0, false, false, false),
                new StructMember(@"IsValid", factory.GetPrimitiveType<Boolean>(), 1, false, false, false),
            };
            return typeSupportFactory.CreateTypeWithAccessInfo<StfTimeUnmanaged>(
                factory.BuildStruct()
                    .WithExtensibility(ExtensibilityKind.EXTENSIBLE_EXTENSIBILITY)
                    .WithName("DradeZa::Feed::ServiceContract::StfTime")
                    .AddMembers(structMembers));
        }
    }

    public struct StfTimeUnmanaged : INativeTopicType<StfTime>
    {
        #region Members
        private Int64 TimeStampUTC;
        /// <summary>
        /// The bool is kept as a byte in the native layout.
        /// </summary>
        private Byte IsValid;
        #endregion

        #region Methods
        /// <summary>
        /// Nothing to release, because both members are plain values.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
        }

        public void FromNative(StfTime sample, bool keysOnly = false)
        {
            sample.TimeStampUTC = this.TimeStampUTC;
            // Convert.ToBoolean treats any nonzero byte as true, so a native value of 2 reads as
            // true.
            sample.IsValid = Convert.ToBoolean(this.IsValid);
        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            this.TimeStampUTC = 0;
            this.IsValid = 0;
        }

        public void ToNative(StfTime sample, bool keysOnly = false)
        {
            this.TimeStampUTC = sample.TimeStampUTC;
            // Convert.ToByte writes 1 for true and 0 for false, so a value read from 2 is written
            // back as 1.
            this.IsValid = Convert.ToByte(sample.IsValid);
        }
        #endregion
    }
}
