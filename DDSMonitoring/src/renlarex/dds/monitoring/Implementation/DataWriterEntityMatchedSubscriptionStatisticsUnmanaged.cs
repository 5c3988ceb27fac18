/*
 * Converts DataWriterEntityMatchedSubscriptionStatistics samples between their managed form and a
 * native struct, and builds the dynamic type the middleware uses to describe them. ToNative copies
 * a sample's four members into the struct's fields, and FromNative copies them back out. Each
 * nested member is handed to its own unmanaged struct, in field declaration order. Initialize and
 * Destroy prepare and tear down those nested structs. The plugin registers the type that
 * CreateDynamicType builds; that type lists the same four members in the same order and is bound
 * to the struct through CreateTypeWithAccessInfo.
 */
using System.Runtime.InteropServices;

using Renlarex.Types;
using Renlarex.Types.Dynamic;
using Renlarex.Dds.NativeInterface.TypePlugin;
using NativeString = Renlarex.Dds.NativeInterface.TypePlugin.NativeString;
namespace renlarex.dds.monitoring.Implementation
{
/// <summary>
/// Because of LayoutKind.Sequential, the field order here is the native memory order, and it must
/// match member indices 0 to 3 in CreateDynamicType. Every field is a nested unmanaged struct, so
/// each operation below only delegates to them.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct DataWriterEntityMatchedSubscriptionStatisticsUnmanaged
    : global::Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<renlarex.dds.monitoring.DataWriterEntityMatchedSubscriptionStatistics>
{
        /*i@member*/   private global::DDSMonitoring.Implementation.BuiltinTopicKey_tUnmanaged
            datawriter_key;
        /*i@member*/   private global::DDSMonitoring.Implementation.RENLAREXInstanceHandleUnmanaged
            subscription_handle;
        /*i@member*/   private global::DDSMonitoring.Implementation.Duration_tUnmanaged
            period;
        /*i@member*/   private global::renlarex.dds.monitoring.Implementation.DataWriterProtocolStatusStatisticsUnmanaged
            datawriter_protocol_status;
        /*i@function*/
        public void Destroy(bool optionalsOnly)
        {
            // When optionalsOnly is true the method returns at once and destroys nothing, because
            // no member of this type is handled as optional. Past this check optionalsOnly can
            // only be false, and that is the value each nested Destroy receives.
            if (optionalsOnly)
            {
                return;
            }
            // The nested structs are destroyed in the same order as their fields.
            datawriter_key.Destroy(optionalsOnly);
            subscription_handle.Destroy(optionalsOnly);
            period.Destroy(optionalsOnly);
            datawriter_protocol_status.Destroy(optionalsOnly);
        }
        /*i@function*/
        public void FromNative(
                /*i@param*/ renlarex.dds.monitoring.DataWriterEntityMatchedSubscriptionStatistics sample,
                /*i@param*/ bool keysOnly = false)
        {
            ;
            // Fills sample from the native fields. The three members converted before the keysOnly
            // check are exactly the ones given a true second flag in CreateDynamicType. They
            // receive keysOnly so their own structs can also limit themselves.
            datawriter_key.FromNative(sample.datawriter_key, keysOnly);
            subscription_handle.FromNative(sample.subscription_handle, keysOnly);
            period.FromNative(sample.period, keysOnly);
            // With keysOnly true, sample.datawriter_protocol_status is left as it was; only
            // datawriter_key, subscription_handle and period are refreshed.
            if (keysOnly) {
                return;
            }
            // This member is past the key cut-off, so false is passed and the nested
            // protocol-status struct converts all of its contents.
            datawriter_protocol_status.FromNative(sample.datawriter_protocol_status, /*optional*/false);
        }
        /*i@function*/
        public void Initialize(
                /*i@param*/ bool allocatePointers = true,
                /*i@param*/ bool allocateMemory = true)
        {
            // The caller's two flags are forwarded unchanged to every nested struct, in field
            // order. There is no primitive or string field here to reset directly.
            datawriter_key.Initialize(allocatePointers,allocateMemory);
            subscription_handle.Initialize(allocatePointers,allocateMemory);
            period.Initialize(allocatePointers,allocateMemory);
            datawriter_protocol_status.Initialize(allocatePointers,allocateMemory);
        }
        /*i@function*/
        public void ToNative(
                /*i@param*/ renlarex.dds.monitoring.DataWriterEntityMatchedSubscriptionStatistics sample,
                /*i@param*/ bool keysOnly = false)
        {
            ;
            // Mirrors FromNative: it writes sample into the native fields in the same order and
            // stops at the same point.
            datawriter_key.ToNative(sample.datawriter_key, keysOnly);
            subscription_handle.ToNative(sample.subscription_handle, keysOnly);
            period.ToNative(sample.period, keysOnly);
            // A keysOnly call leaves datawriter_protocol_status holding whatever it held before
            // this call.
            if (keysOnly) {
                return;
            }
            // This is a non-key member, so it is converted in full by passing false.
            datawriter_protocol_status.ToNative(sample.datawriter_protocol_status, /*optional*/false);
        }
}

/// <summary>
/// A <see cref="T:Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin`2" /> class for creating and destroying
/// instances of the type <see cref="T:renlarex.dds.monitoring.DataWriterEntityMatchedSubscriptionStatistics" />.
/// </summary>
internal class DataWriterEntityMatchedSubscriptionStatisticsPlugin
    : global::Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<
        global::renlarex.dds.monitoring.DataWriterEntityMatchedSubscriptionStatistics,
        global::renlarex.dds.monitoring.Implementation.DataWriterEntityMatchedSubscriptionStatisticsUnmanaged>
{
    /// <summary>
    /// Create an instance of a DataWriterEntityMatchedSubscriptionStatisticsPlugin.
    /// </summary>
    internal DataWriterEntityMatchedSubscriptionStatisticsPlugin()
        : base(
            "global::renlarex.dds.monitoring.DataWriterEntityMatchedSubscriptionStatistics",
            true,
            CreateDynamicType(isPublic: false))
    {
    }

    /// <summary>
    /// Create a type description of type DataWriterEntityMatchedSubscriptionStatistics.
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
                        "subscription_handle",
                        global::DDSMonitoring.InstanceHandle_tSupport.Instance.GetDynamicTypeInternal(isPublic),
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
        // Each entry above gives a member name, the dynamic type from that member's Support
        // singleton (using the same isPublic), an index equal to the field's position in the
        // unmanaged struct, and three flags. Only the second flag varies, and it is true for the
        // members converted before the keysOnly return. The struct is declared Mutable, an XTypes
        // kind in which members are identified by ID rather than by position. Its name uses ::
        // separators.
        global::Renlarex.Types.Dynamic.DynamicType __dynamicType =
            __typeSupport.CreateTypeWithAccessInfo<
                renlarex.dds.monitoring.Implementation.DataWriterEntityMatchedSubscriptionStatisticsUnmanaged>(
                __typeFactory
                    .BuildStruct()
                    .WithExtensibility(Omg.Types.ExtensibilityKind.Mutable)
                    .WithName(
                        "renlarex::dds::monitoring::DataWriterEntityMatchedSubscriptionStatistics")
                    .AddMembers(__members));

        // The plugin constructor passes isPublic false, so the type it registers comes from the
        // non-public type factory. Outside callers get the public factory by default.
        return __dynamicType;
    }
}
}
