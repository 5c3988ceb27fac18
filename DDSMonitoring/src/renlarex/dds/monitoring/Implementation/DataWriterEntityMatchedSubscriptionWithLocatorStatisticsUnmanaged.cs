/*
 * Converts DataWriterEntityMatchedSubscriptionWithLocatorStatistics samples between managed and
 * native form, and describes the type to the middleware. The unmanaged struct holds four nested
 * structs: a writer key, the subscription locator, a period, and protocol-status statistics.
 * ToNative and FromNative walk these fields in declaration order and delegate each one to its own
 * struct. When keysOnly is set, they stop after the first three. The plugin registers the dynamic
 * type from CreateDynamicType, whose member list repeats those four names with indices 0 to 3 and
 * is tied to the struct by CreateTypeWithAccessInfo.
 */
using System.Runtime.InteropServices;

using Renlarex.Types;
using Renlarex.Types.Dynamic;
using Renlarex.Dds.NativeInterface.TypePlugin;
using NativeString = Renlarex.Dds.NativeInterface.TypePlugin.NativeString;
namespace renlarex.dds.monitoring.Implementation
{
/// <summary>
/// Under LayoutKind.Sequential these fields keep their declared order in native memory. That order
/// must stay in step with the indices in CreateDynamicType, so a field cannot be added or moved in
/// only one of the two places.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct DataWriterEntityMatchedSubscriptionWithLocatorStatisticsUnmanaged
    : global::Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<renlarex.dds.monitoring.DataWriterEntityMatchedSubscriptionWithLocatorStatistics>
{
        /*i@member*/   private global::DDSMonitoring.Implementation.BuiltinTopicKey_tUnmanaged
            datawriter_key;
        /*i@member*/   private global::DDSMonitoring.Implementation.Locator_tUnmanaged
            subscription_locator;
        /*i@member*/   private global::DDSMonitoring.Implementation.Duration_tUnmanaged
            period;
        /*i@member*/   private global::renlarex.dds.monitoring.Implementation.DataWriterProtocolStatusStatisticsUnmanaged
            datawriter_protocol_status;
        /*i@function*/
        public void Destroy(bool optionalsOnly)
        {
            // Destroy(true) is a no-op, because this type has no members handled as optional.
            // Destroy(false) continues and passes false to each nested struct.
            if (optionalsOnly)
            {
                return;
            }
            // Teardown follows field order: key, locator, period, then protocol status.
            datawriter_key.Destroy(optionalsOnly);
            subscription_locator.Destroy(optionalsOnly);
            period.Destroy(optionalsOnly);
            datawriter_protocol_status.Destroy(optionalsOnly);
        }
        /*i@function*/
        public void FromNative(
                /*i@param*/ renlarex.dds.monitoring.DataWriterEntityMatchedSubscriptionWithLocatorStatistics sample,
                /*i@param*/ bool keysOnly = false)
        {
            ;
            // Copies the native fields into sample. datawriter_key, subscription_locator and
            // period carry the true key flag in the type description, so they are converted before
            // the keysOnly check and receive keysOnly themselves.
            datawriter_key.FromNative(sample.datawriter_key, keysOnly);
            subscription_locator.FromNative(sample.subscription_locator, keysOnly);
            period.FromNative(sample.period, keysOnly);
            // Under keysOnly the protocol-status member of sample is not touched. For example, a
            // keys-only read refreshes three members and leaves the fourth unchanged.
            if (keysOnly) {
                return;
            }
            // After the cut-off the nested struct gets false, so all of its contents are copied
            // regardless of the caller's keysOnly.
            datawriter_protocol_status.FromNative(sample.datawriter_protocol_status, /*optional*/false);
        }
        /*i@function*/
        public void Initialize(
                /*i@param*/ bool allocatePointers = true,
                /*i@param*/ bool allocateMemory = true)
        {
            // Both allocation flags reach every nested struct unchanged. Since there are no
            // primitive fields, nothing here is reset to a default value directly.
            datawriter_key.Initialize(allocatePointers,allocateMemory);
            subscription_locator.Initialize(allocatePointers,allocateMemory);
            period.Initialize(allocatePointers,allocateMemory);
            datawriter_protocol_status.Initialize(allocatePointers,allocateMemory);
        }
        /*i@function*/
        public void ToNative(
                /*i@param*/ renlarex.dds.monitoring.DataWriterEntityMatchedSubscriptionWithLocatorStatistics sample,
                /*i@param*/ bool keysOnly = false)
        {
            ;
            // Reverse of FromNative: it writes sample into the native fields in the same order,
            // with the same three key members ahead of the keysOnly check.
            datawriter_key.ToNative(sample.datawriter_key, keysOnly);
            subscription_locator.ToNative(sample.subscription_locator, keysOnly);
            period.ToNative(sample.period, keysOnly);
            // A keysOnly write stops here, so datawriter_protocol_status in the native struct
            // keeps its earlier content.
            if (keysOnly) {
                return;
            }
            // This is the only non-key member, and it is converted fully with false.
            datawriter_protocol_status.ToNative(sample.datawriter_protocol_status, /*optional*/false);
        }
}

/// <summary>
/// A <see cref="T:Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin`2" /> class for creating and destroying
/// instances of the type <see cref="T:renlarex.dds.monitoring.DataWriterEntityMatchedSubscriptionWithLocatorStatistics" />.
/// </summary>
internal class DataWriterEntityMatchedSubscriptionWithLocatorStatisticsPlugin
    : global::Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<
        global::renlarex.dds.monitoring.DataWriterEntityMatchedSubscriptionWithLocatorStatistics,
        global::renlarex.dds.monitoring.Implementation.DataWriterEntityMatchedSubscriptionWithLocatorStatisticsUnmanaged>
{
    /// <summary>
    /// Create an instance of a DataWriterEntityMatchedSubscriptionWithLocatorStatisticsPlugin.
    /// </summary>
    internal DataWriterEntityMatchedSubscriptionWithLocatorStatisticsPlugin()
        : base(
            "global::renlarex.dds.monitoring.DataWriterEntityMatchedSubscriptionWithLocatorStatistics",
            true,
            CreateDynamicType(isPublic: false))
    {
    }

    /// <summary>
    /// Create a type description of type DataWriterEntityMatchedSubscriptionWithLocatorStatistics.
    /// </summary>
    /// <param name="isPublic">
    /// A value that indicates whether the returned type is public or not.
    /// </param>
    /// <returns>A <see cref="T:Renlarex.Types.Dynamic.DynamicType" /> instance.</returns>
    public static global::Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
    {
        /*i@benign_static_field*/
        global::Renlarex.Types.Dynamic.DynamicTypeFactory __typeFactory =
            global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
        /*i@benign_static_field*/
        global::Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory __typeSupport =
            global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            /*i Member datawriter_key */
            global::Renlarex.Types.Dynamic.StructMember[] __members =
            new global::Renlarex.Types.Dynamic.StructMember[]
                {
                    new global::Renlarex.Types.Dynamic.StructMember(
                        "datawriter_key",
                        global::DDSMonitoring.BuiltinTopicKey_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                        0,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        true,
                        /*i@benign_inline_variable*/
                        false),
                    new global::Renlarex.Types.Dynamic.StructMember(
                        "subscription_locator",
                        global::DDSMonitoring.Locator_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                        1,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        true,
                        /*i@benign_inline_variable*/
                        false),
                    new global::Renlarex.Types.Dynamic.StructMember(
                        "period",
                        global::DDSMonitoring.Duration_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                        2,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        true,
                        /*i@benign_inline_variable*/
                        false),
                    new global::Renlarex.Types.Dynamic.StructMember(
                        "datawriter_protocol_status",
                        global::renlarex.dds.monitoring.DataWriterProtocolStatusStatisticsSupport.Instance.GetDynamicTypeInternal(isPublic),
                        3,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        false),
                };
        // The member list gives subscription_locator the Locator_t dynamic type and index 1,
        // matching its field position. Only the second flag differs between entries, and it is
        // true for the three key-converted members. Mutable extensibility lets XTypes peers match
        // members by ID rather than by position. The type is named with :: separators and bound to
        // the unmanaged struct by CreateTypeWithAccessInfo.
        global::Renlarex.Types.Dynamic.DynamicType __dynamicType =
            __typeSupport.CreateTypeWithAccessInfo<
                renlarex.dds.monitoring.Implementation.DataWriterEntityMatchedSubscriptionWithLocatorStatisticsUnmanaged>(
                __typeFactory
                    .BuildStruct()
                    .WithExtensibility(Omg.Types.ExtensibilityKind.Mutable)
                    .WithName(
                        "renlarex::dds::monitoring::DataWriterEntityMatchedSubscriptionWithLocatorStatistics")
                    .AddMembers(__members));

        // The plugin constructor calls this with isPublic false, so the type it registers is built
        // from the non-public type factory. The default argument gives other callers the public
        // one.
        return __dynamicType;
    }
}
}
