/*
 * Carries Time_t between managed and native form as two value fields: a signed 32-bit sec and an
 * unsigned 32-bit nanosec. Neither field points to native storage, so Destroy is empty and
 * ToNative and FromNative are direct assignments. Initialize sets both fields to zero.
 * CreateDynamicType builds a final struct named DDSMonitoring::Time_t, listing sec then nanosec
 * with member ids 0 and 1 to match the mirror's fields.
 */
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Dds.Utilities.Native;
using Renlarex.Dds.Core;
using Renlarex.Types.Dynamic;
using Omg.Types;

using DDSMonitoring;

namespace DDSMonitoring.Implementation
{
    public struct Time_tUnmanaged : INativeTopicType<Time_t>
    {
        private System.Int32 sec;
        private System.UInt32 nanosec;

        /// <summary>
        /// Nothing to free, so both a full destroy and an optionals-only destroy leave the struct
        /// as it is.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
        }

        public void FromNative(Time_t sample, bool keysOnly = false)
        {
            sample.sec = sec;
            sample.nanosec = nanosec;
        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            sec = 0;
            nanosec = 0;
        }

        public void ToNative(Time_t sample, bool keysOnly = false)
        {
            // The fields are copied as given, so sec 5 and nanosec 250 in the sample become sec 5
            // and nanosec 250 in native form.
            sec = sample.sec;
            nanosec = sample.nanosec;
        }
    }

    internal class Time_tPlugin :
        InterpretedTypePlugin<Time_t, Time_tUnmanaged>
    {
        /// <summary>
        /// Hands the base the managed type name and the non-public struct description, built during
        /// this constructor call.
        /// </summary>
        internal Time_tPlugin()
            : base("global::DDSMonitoring.Time_t",
                   false,
                   CreateDynamicType(false))
        {
        }

        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            var factory = ServiceEnvironment.Instance.Internal
                .GetTypeFactory(isPublic);
            var typeSupportFactory = ServiceEnvironment.Instance.Internal
                .TypeSupportFactory;

            return typeSupportFactory.CreateTypeWithAccessInfo<Time_tUnmanaged>(
                factory.BuildStruct()
                .WithExtensibility(ExtensibilityKind.Final)
                .WithName("DDSMonitoring::Time_t")
                .AddMembers(
                    new StructMember("sec", factory.GetPrimitiveType<int>(), 0),
                    new StructMember("nanosec", factory.GetPrimitiveType<uint>(), 1)
                ));
        }
    }
}
