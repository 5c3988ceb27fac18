/*
 * Converts Duration_t between its managed class and a native struct that holds a signed 32-bit sec
 * and an unsigned 32-bit nanosec. Both fields are plain values, so ToNative and FromNative simply
 * copy them and Destroy has nothing to release. CreateDynamicType declares the same two members,
 * in the same order, as a final struct with member ids 0 and 1.
 */
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Dds.Utilities.Native;
using Renlarex.Dds.Core;
using Renlarex.Types.Dynamic;
using Omg.Types;

using DDSMonitoring;

namespace DDSMonitoring.Implementation
{
    public struct Duration_tUnmanaged : INativeTopicType<Duration_t>
    {
        private System.Int32 sec;
        private System.UInt32 nanosec;

        /// <summary>
        /// Left empty because no field owns native memory, so optionalsOnly has nothing to act on.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
        }

        public void FromNative(Duration_t sample, bool keysOnly = false)
        {
            sample.sec = sec;
            sample.nanosec = nanosec;
        }

        /// <summary>
        /// Both allocation flags are ignored. The result is 0 seconds and 0 nanoseconds either way.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            sec = 0;
            nanosec = 0;
        }

        public void ToNative(Duration_t sample, bool keysOnly = false)
        {
            // keysOnly makes no difference here: both fields are copied whatever it is set to.
            sec = sample.sec;
            nanosec = sample.nanosec;
        }
    }

    internal class Duration_tPlugin :
        InterpretedTypePlugin<Duration_t, Duration_tUnmanaged>
    {
        /// <summary>
        /// Hands the base the managed type name and the non-public struct description, built during
        /// this constructor call.
        /// </summary>
        internal Duration_tPlugin()
            : base("global::DDSMonitoring.Duration_t",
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

            return typeSupportFactory.CreateTypeWithAccessInfo<Duration_tUnmanaged>(
                factory.BuildStruct()
                .WithExtensibility(ExtensibilityKind.Final)
                .WithName("DDSMonitoring::Duration_t")
                .AddMembers(
                    new StructMember("sec", factory.GetPrimitiveType<int>(), 0),
                    new StructMember("nanosec", factory.GetPrimitiveType<uint>(), 1)
                ));
        }
    }
}
