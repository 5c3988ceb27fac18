/*
 * Gives SequenceNumber_t a two-field native layout and a final dynamic struct named
 * DDSMonitoring::SequenceNumber_t. The unmanaged struct copies high and low to and from the
 * managed sample, and the plugin pairs both with that type.
 */
namespace DDSMonitoring.Implementation
{
    using Renlarex.Dds.Core;
    using Renlarex.Dds.NativeInterface.TypePlugin;
    using Renlarex.Types.Dynamic;
    using System;

    public struct SequenceNumber_tUnmanaged : INativeTopicType<SequenceNumber_t>
    {
        private int high;
        /// <summary>
        /// low is unsigned, unlike high; the dynamic type declares low as UInt32 and high as Int32
        /// to match.
        /// </summary>
        private uint low;

        /// <summary>
        /// Left empty because both fields are held inline, so there is nothing to free.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
        }

        public void FromNative(SequenceNumber_t sample, bool keysOnly = false)
        {
            sample.high = this.high;
            sample.low = this.low;
        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            high = 0;
            low = 0;
        }

        public void ToNative(SequenceNumber_t sample, bool keysOnly = false)
        {
            this.high = sample.high;
            this.low = sample.low;
        }
    }

    internal class SequenceNumber_tPlugin : InterpretedTypePlugin<SequenceNumber_t, SequenceNumber_tUnmanaged>
    {
        internal SequenceNumber_tPlugin()
            : base("global::DDSMonitoring.SequenceNumber_t", false, CreateDynamicType(false))
        {
        }

        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            DynamicTypeFactory typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            TypeSupportFactory typeSupportFactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            StructMember[] structMembers = new StructMember[] {
                    new StructMember("high", typeFactory.GetPrimitiveType<System.Int32>(), 0, false, false, false),
                    new StructMember("low", typeFactory.GetPrimitiveType<System.UInt32>(), 1, false, false, false),
                };

            // Final extensibility, per OMG XTypes, allows no members to be added later, so high
            // and low at indices 0 and 1 make up the whole type.
            return typeSupportFactory.CreateTypeWithAccessInfo<SequenceNumber_tUnmanaged>(
                typeFactory.BuildStruct().WithExtensibility(Omg.Types.ExtensibilityKind.Final).WithName("DDSMonitoring::SequenceNumber_t").AddMembers(structMembers));
        }
    }
}
