/*
 * Bridges DataWriterProtocolStatusStatistics, whose only member is status, to a native struct, and
 * builds its dynamic type. Every struct method simply forwards to the nested
 * DataWriterProtocolStatus unmanaged struct. keysOnly is accepted but ignored, because no member
 * is marked as a key; this matches the false the plugin passes to its base constructor where keyed
 * types pass true. Other statistics types embed this one as their datawriter_protocol_status
 * member.
 */
using System.Runtime.InteropServices;

using Renlarex.Types;
using Renlarex.Types.Dynamic;
using Renlarex.Dds.NativeInterface.TypePlugin;
using NativeString = Renlarex.Dds.NativeInterface.TypePlugin.NativeString;
namespace renlarex.dds.monitoring.Implementation
{
/// <summary>
/// The single field sits at index 0 in both the native layout and CreateDynamicType.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct DataWriterProtocolStatusStatisticsUnmanaged
    : global::Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<renlarex.dds.monitoring.DataWriterProtocolStatusStatistics>
{
        /*i@member*/   private global::DDSMonitoring.Implementation.DataWriterProtocolStatusUnmanaged
            status;
        /*i@function*/
        public void Destroy(bool optionalsOnly)
        {
            // optionalsOnly true returns without doing anything. Otherwise status is destroyed,
            // and it receives false.
            if (optionalsOnly)
            {
                return;
            }
            this.status.Destroy(optionalsOnly);
        }
        /*i@function*/
        public void FromNative(
                /*i@param*/ renlarex.dds.monitoring.DataWriterProtocolStatusStatistics sample,
                /*i@param*/ bool keysOnly = false)
        {
            ;
            // keysOnly is never read, so even a keys-only request copies the whole status into
            // sample, with false forwarded.
            this.status.FromNative(sample.status, /*optional*/false);
        }
        /*i@function*/
        public void Initialize(
                /*i@param*/ bool allocatePointers = true,
                /*i@param*/ bool allocateMemory = true)
        {
            // Both allocation flags pass straight to the nested status struct.
            this.status.Initialize(allocatePointers,allocateMemory);
        }
        /*i@function*/
        public void ToNative(
                /*i@param*/ renlarex.dds.monitoring.DataWriterProtocolStatusStatistics sample,
                /*i@param*/ bool keysOnly = false)
        {
            ;
            // As in FromNative, keysOnly is ignored and status is always written in full.
            this.status.ToNative(sample.status, /*optional*/false);
        }
}

/// <summary>
/// A <see cref="T:Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin`2" /> class for creating and destroying
/// instances of the type <see cref="T:renlarex.dds.monitoring.DataWriterProtocolStatusStatistics" />.
/// </summary>
internal class DataWriterProtocolStatusStatisticsPlugin
    : global::Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<
        global::renlarex.dds.monitoring.DataWriterProtocolStatusStatistics,
        global::renlarex.dds.monitoring.Implementation.DataWriterProtocolStatusStatisticsUnmanaged>
{
    /// <summary>
    /// Create an instance of a DataWriterProtocolStatusStatisticsPlugin.
    /// </summary>
    internal DataWriterProtocolStatusStatisticsPlugin()
        : base(
            "global::renlarex.dds.monitoring.DataWriterProtocolStatusStatistics",
            false,
            CreateDynamicType(isPublic: false))
    {
    }

    /// <summary>
    /// Create a type description of type DataWriterProtocolStatusStatistics.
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
            /*i Member status */
            global::Renlarex.Types.Dynamic.StructMember[] __members =
            new global::Renlarex.Types.Dynamic.StructMember[]
                {
                    new global::Renlarex.Types.Dynamic.StructMember(
                        "status",
                        global::DDSMonitoring.DataWriterProtocolStatusSupport.Instance.GetDynamicTypeInternal(isPublic),
                        0,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        false),
                };
        // The lone status member gets all three flags false, so it is not treated as a key. The
        // type is Mutable and named with :: separators. CreateTypeWithAccessInfo binds it to the
        // unmanaged struct.
        global::Renlarex.Types.Dynamic.DynamicType __dynamicType =
            __typeSupport.CreateTypeWithAccessInfo<
                renlarex.dds.monitoring.Implementation.DataWriterProtocolStatusStatisticsUnmanaged>(
                __typeFactory
                    .BuildStruct()
                    .WithExtensibility(Omg.Types.ExtensibilityKind.Mutable)
                    .WithName(
                        "renlarex::dds::monitoring::DataWriterProtocolStatusStatistics")
                    .AddMembers(__members));

        // The plugin constructor calls this with isPublic false.
        return __dynamicType;
    }
}
}
