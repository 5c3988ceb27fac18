/*
 * Converts DomainParticipantEntityStatistics samples between managed and native form, and
 * describes the type to the middleware. The unmanaged struct holds two nested key-like structs
 * (participant_key and period), three identifiers, nested process statistics, and three
 * remote-entity counts. ToNative and FromNative handle these in field order: primitives are copied
 * directly and the nested structs are delegated. When keysOnly is set, they stop after
 * participant_key and period. CreateDynamicType repeats the nine members with indices 0 to 8,
 * marks those first two with the true key flag, and binds the type to the struct.
 */
using System;
using System.Runtime.InteropServices;

using Renlarex.Types;
using Renlarex.Types.Dynamic;
using Renlarex.Dds.NativeInterface.TypePlugin;
using NativeString = Renlarex.Dds.NativeInterface.TypePlugin.NativeString;
namespace renlarex.dds.monitoring.Implementation
{
/// <summary>
/// Sequential layout keeps these nine fields in declaration order natively. Indices 0 to 8 in
/// CreateDynamicType must follow the same order. The three counts are signed Int32, matching
/// GetPrimitiveType&lt;Int32&gt; in the type description.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct DomainParticipantEntityStatisticsUnmanaged
    : global::Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<renlarex.dds.monitoring.DomainParticipantEntityStatistics>
{
        /*i@member*/   private global::DDSMonitoring.Implementation.BuiltinTopicKey_tUnmanaged
            participant_key;
        /*i@member*/   private global::DDSMonitoring.Implementation.Duration_tUnmanaged
            period;
        /*i@member*/   private System.Int32
            domain_id;
        /*i@member*/   private System.UInt32
            host_id;
        /*i@member*/   private System.UInt32
            process_id;
        /*i@member*/   private global::renlarex.dds.monitoring.Implementation.ProcessStatisticsUnmanaged
            process;
        /*i@member*/   private System.Int32
            remoteParticipantCount;
        /*i@member*/   private System.Int32
            remoteWriterCount;
        /*i@member*/   private System.Int32
            remoteReaderCount;
        /*i@function*/
        public void Destroy(bool optionalsOnly)
        {
            // Destroy(true) exits here because no member is handled as optional.
            if (optionalsOnly)
            {
                return;
            }
            // Only the three nested structs get Destroy calls, with false. The six primitive
            // fields have nothing to release.
            participant_key.Destroy(optionalsOnly);
            period.Destroy(optionalsOnly);
            process.Destroy(optionalsOnly);
        }
        /*i@function*/
        public void FromNative(
                /*i@param*/ renlarex.dds.monitoring.DomainParticipantEntityStatistics sample,
                /*i@param*/ bool keysOnly = false)
        {
            ;
            // Copies native fields into sample. participant_key and period are converted first and
            // receive keysOnly, because they are the members with the true key flag in the type
            // description.
            participant_key.FromNative(sample.participant_key, keysOnly);
            period.FromNative(sample.period, keysOnly);
            // With keysOnly true, sample keeps its previous identifiers, process statistics and
            // counts.
            if (keysOnly) {
                return;
            }
            // Identifiers are assigned by value, so domain_id stays signed while host_id and
            // process_id stay unsigned.
            sample.domain_id = domain_id;
            sample.host_id = host_id;
            sample.process_id = process_id;
            // process is a nested ProcessStatistics struct that ignores keysOnly. The false passed
            // here means it converts everything either way.
            process.FromNative(sample.process, /*optional*/false);
            // The three remote counts are plain Int32 copies, with no check that they are
            // non-negative.
            sample.remoteParticipantCount = remoteParticipantCount;
            sample.remoteWriterCount = remoteWriterCount;
            sample.remoteReaderCount = remoteReaderCount;
        }
        /*i@function*/
        public void Initialize(
                /*i@param*/ bool allocatePointers = true,
                /*i@param*/ bool allocateMemory = true)
        {
            // Runs in field order. Nested structs get the caller's two flags and every primitive
            // is set to zero.
            participant_key.Initialize(allocatePointers,allocateMemory);
            period.Initialize(allocatePointers,allocateMemory);
            // Zeroing means a freshly initialised struct reports domain 0 and zero counts until
            // ToNative supplies real values.
            domain_id = /*i@default*/ 0;
            host_id = /*i@default*/ 0;
            process_id = /*i@default*/ 0;
            // The nested process struct receives the same flags as participant_key and period.
            process.Initialize(allocatePointers,allocateMemory);
            remoteParticipantCount = /*i@default*/ 0;
            remoteWriterCount = /*i@default*/ 0;
            remoteReaderCount = /*i@default*/ 0;
        }
        /*i@function*/
        public void ToNative(
                /*i@param*/ renlarex.dds.monitoring.DomainParticipantEntityStatistics sample,
                /*i@param*/ bool keysOnly = false)
        {
            ;
            // Reverse of FromNative: participant_key and period are written first with keysOnly,
            // then the call returns early if keysOnly is set.
            participant_key.ToNative(sample.participant_key, keysOnly);
            period.ToNative(sample.period, keysOnly);
            // A keysOnly write leaves the identifiers, process and counts in the native struct
            // unchanged.
            if (keysOnly) {
                return;
            }
            // Primitive identifiers are copied straight across, with no conversion or range check.
            domain_id = sample.domain_id;
            host_id = sample.host_id;
            process_id = sample.process_id;
            // process is written in full through its own struct, sitting between process_id and
            // the counts just as it does in the field order.
            process.ToNative(sample.process, /*optional*/false);
            remoteParticipantCount = sample.remoteParticipantCount;
            remoteWriterCount = sample.remoteWriterCount;
            remoteReaderCount = sample.remoteReaderCount;
        }
}

/// <summary>
/// A <see cref="T:Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin`2" /> class for creating and destroying
/// instances of the type <see cref="T:renlarex.dds.monitoring.DomainParticipantEntityStatistics" />.
/// </summary>
internal class DomainParticipantEntityStatisticsPlugin
    : global::Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<
        global::renlarex.dds.monitoring.DomainParticipantEntityStatistics,
        global::renlarex.dds.monitoring.Implementation.DomainParticipantEntityStatisticsUnmanaged>
{
    /// <summary>
    /// Create an instance of a DomainParticipantEntityStatisticsPlugin.
    /// </summary>
    internal DomainParticipantEntityStatisticsPlugin()
        : base(
            "global::renlarex.dds.monitoring.DomainParticipantEntityStatistics",
            true,
            CreateDynamicType(isPublic: false))
    {
    }

    /// <summary>
    /// Create a type description of type DomainParticipantEntityStatistics.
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
            /*i Member participant_key */
            global::Renlarex.Types.Dynamic.StructMember[] __members =
            new global::Renlarex.Types.Dynamic.StructMember[]
                {
                    new global::Renlarex.Types.Dynamic.StructMember(
                        "participant_key",
                        global::DDSMonitoring.BuiltinTopicKey_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                        0,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        true,
                        /*i@benign_inline_variable*/
                        false),
                    new global::Renlarex.Types.Dynamic.StructMember(
                        "period",
                        global::DDSMonitoring.Duration_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                        1,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        true,
                        /*i@benign_inline_variable*/
                        false),
                    new global::Renlarex.Types.Dynamic.StructMember(
                        "domain_id",
                        __typeFactory /*i@benign_inline_field*/
                            .GetPrimitiveType<System.Int32>(),
                        2,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        false),
                    new global::Renlarex.Types.Dynamic.StructMember(
                        "host_id",
                        __typeFactory /*i@benign_inline_field*/
                            .GetPrimitiveType<System.UInt32>(),
                        3,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        false),
                    new global::Renlarex.Types.Dynamic.StructMember(
                        "process_id",
                        __typeFactory /*i@benign_inline_field*/
                            .GetPrimitiveType<System.UInt32>(),
                        4,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        false),
                    new global::Renlarex.Types.Dynamic.StructMember(
                        "process",
                        global::renlarex.dds.monitoring.ProcessStatisticsSupport.Instance.GetDynamicTypeInternal(isPublic),
                        5,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        false),
                    new global::Renlarex.Types.Dynamic.StructMember(
                        "remoteParticipantCount",
                        __typeFactory /*i@benign_inline_field*/
                            .GetPrimitiveType<System.Int32>(),
                        6,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        false),
                    new global::Renlarex.Types.Dynamic.StructMember(
                        "remoteWriterCount",
                        __typeFactory /*i@benign_inline_field*/
                            .GetPrimitiveType<System.Int32>(),
                        7,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        false),
                    new global::Renlarex.Types.Dynamic.StructMember(
                        "remoteReaderCount",
                        __typeFactory /*i@benign_inline_field*/
                            .GetPrimitiveType<System.Int32>(),
                        8,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        false),
                };
        // Each member's index equals its field position. The second flag is true only for
        // participant_key and period, the two converted before the keysOnly return. process takes
        // its type from ProcessStatisticsSupport, and the counts use Int32 primitives. The struct
        // is Mutable and named with :: separators, and CreateTypeWithAccessInfo ties it to
        // DomainParticipantEntityStatisticsUnmanaged.
        global::Renlarex.Types.Dynamic.DynamicType __dynamicType =
            __typeSupport.CreateTypeWithAccessInfo<
                renlarex.dds.monitoring.Implementation.DomainParticipantEntityStatisticsUnmanaged>(
                __typeFactory
                    .BuildStruct()
                    .WithExtensibility(Omg.Types.ExtensibilityKind.Mutable)
                    .WithName(
                        "renlarex::dds::monitoring::DomainParticipantEntityStatistics")
                    .AddMembers(__members));

        // The plugin constructor invokes this with isPublic false, so the registered type comes
        // from the non-public factory.
        return __dynamicType;
    }
}
}
