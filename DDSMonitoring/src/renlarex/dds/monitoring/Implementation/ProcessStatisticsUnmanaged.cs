/*
 * Bridges ProcessStatistics (CPU times and memory sizes) between managed and native form, and
 * builds its dynamic type. The unmanaged struct holds four nested Duration structs followed by two
 * UInt64 byte counts. ToNative and FromNative copy them in that order, delegating the durations
 * and assigning the counts directly. keysOnly is ignored because the type has no key members,
 * which matches the false the plugin passes where keyed types pass true. Unlike the other
 * statistics types here, it is built with Appendable rather than Mutable extensibility, and it is
 * embedded as the process member of DomainParticipantEntityStatistics.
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
/// Sequential layout fixes this field order natively, and indices 0 to 5 in CreateDynamicType
/// follow it. Under Appendable extensibility, new fields are added only after total_memory_bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct ProcessStatisticsUnmanaged
    : global::Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<renlarex.dds.monitoring.ProcessStatistics>
{
        /*i@member*/   private global::DDSMonitoring.Implementation.Duration_tUnmanaged
            user_cpu_time;
        /*i@member*/   private global::DDSMonitoring.Implementation.Duration_tUnmanaged
            user_cpu_time_change;
        /*i@member*/   private global::DDSMonitoring.Implementation.Duration_tUnmanaged
            kernel_cpu_time;
        /*i@member*/   private global::DDSMonitoring.Implementation.Duration_tUnmanaged
            kernel_cpu_time_change;
        /*i@member*/   private System.UInt64
            physical_memory_bytes;
        /*i@member*/   private System.UInt64
            total_memory_bytes;
        /*i@function*/
        public void Destroy(bool optionalsOnly)
        {
            // With optionalsOnly true nothing is destroyed, because no member is handled as
            // optional.
            if (optionalsOnly)
            {
                return;
            }
            // Only the four Duration structs are torn down, each receiving false. The two UInt64
            // fields hold plain values.
            user_cpu_time.Destroy(optionalsOnly);
            user_cpu_time_change.Destroy(optionalsOnly);
            kernel_cpu_time.Destroy(optionalsOnly);
            kernel_cpu_time_change.Destroy(optionalsOnly);
        }
        /*i@function*/
        public void FromNative(
                /*i@param*/ renlarex.dds.monitoring.ProcessStatistics sample,
                /*i@param*/ bool keysOnly = false)
        {
            ;
            // keysOnly is never read, so each call copies all six members into sample. Durations
            // go through their own structs with false.
            user_cpu_time.FromNative(sample.user_cpu_time, /*optional*/false);
            user_cpu_time_change.FromNative(sample.user_cpu_time_change, /*optional*/false);
            kernel_cpu_time.FromNative(sample.kernel_cpu_time, /*optional*/false);
            kernel_cpu_time_change.FromNative(sample.kernel_cpu_time_change, /*optional*/false);
            // Byte counts are UInt64 on both sides, so values above 4 GiB, such as 6442450944,
            // copy without truncation.
            sample.physical_memory_bytes = physical_memory_bytes;
            sample.total_memory_bytes = total_memory_bytes;
        }
        /*i@function*/
        public void Initialize(
                /*i@param*/ bool allocatePointers = true,
                /*i@param*/ bool allocateMemory = true)
        {
            // Each Duration struct gets the caller's two flags. The byte counts are then zeroed.
            user_cpu_time.Initialize(allocatePointers,allocateMemory);
            user_cpu_time_change.Initialize(allocatePointers,allocateMemory);
            kernel_cpu_time.Initialize(allocatePointers,allocateMemory);
            kernel_cpu_time_change.Initialize(allocatePointers,allocateMemory);
            // Zeroing keeps a reused struct from reporting memory sizes left over from an earlier
            // sample.
            physical_memory_bytes = /*i@default*/ 0;
            total_memory_bytes = /*i@default*/ 0;
        }
        /*i@function*/
        public void ToNative(
                /*i@param*/ renlarex.dds.monitoring.ProcessStatistics sample,
                /*i@param*/ bool keysOnly = false)
        {
            ;
            // Like FromNative, this ignores keysOnly and writes all four durations in full, in
            // field order.
            user_cpu_time.ToNative(sample.user_cpu_time, /*optional*/false);
            user_cpu_time_change.ToNative(sample.user_cpu_time_change, /*optional*/false);
            kernel_cpu_time.ToNative(sample.kernel_cpu_time, /*optional*/false);
            kernel_cpu_time_change.ToNative(sample.kernel_cpu_time_change, /*optional*/false);
            // The byte counts are plain value copies with no conversion.
            physical_memory_bytes = sample.physical_memory_bytes;
            total_memory_bytes = sample.total_memory_bytes;
        }
}

/// <summary>
/// A <see cref="T:Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin`2" /> class for creating and destroying
/// instances of the type <see cref="T:renlarex.dds.monitoring.ProcessStatistics" />.
/// </summary>
internal class ProcessStatisticsPlugin
    : global::Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<
        global::renlarex.dds.monitoring.ProcessStatistics,
        global::renlarex.dds.monitoring.Implementation.ProcessStatisticsUnmanaged>
{
    /// <summary>
    /// Create an instance of a ProcessStatisticsPlugin.
    /// </summary>
    internal ProcessStatisticsPlugin()
        : base(
            "global::renlarex.dds.monitoring.ProcessStatistics",
            false,
            CreateDynamicType(isPublic: false))
    {
    }

    /// <summary>
    /// Create a type description of type ProcessStatistics.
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
            /*i Member user_cpu_time */
            global::Renlarex.Types.Dynamic.StructMember[] __members =
            new global::Renlarex.Types.Dynamic.StructMember[]
                {
                    new global::Renlarex.Types.Dynamic.StructMember(
                        "user_cpu_time",
                        global::DDSMonitoring.Duration_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                        0,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        false),
                    new global::Renlarex.Types.Dynamic.StructMember(
                        "user_cpu_time_change",
                        global::DDSMonitoring.Duration_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                        1,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        false),
                    new global::Renlarex.Types.Dynamic.StructMember(
                        "kernel_cpu_time",
                        global::DDSMonitoring.Duration_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                        2,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        false),
                    new global::Renlarex.Types.Dynamic.StructMember(
                        "kernel_cpu_time_change",
                        global::DDSMonitoring.Duration_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                        3,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        false),
                    new global::Renlarex.Types.Dynamic.StructMember(
                        "physical_memory_bytes",
                        __typeFactory /*i@benign_inline_field*/
                            .GetPrimitiveType<System.UInt64>(),
                        4,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        false),
                    new global::Renlarex.Types.Dynamic.StructMember(
                        "total_memory_bytes",
                        __typeFactory /*i@benign_inline_field*/
                            .GetPrimitiveType<System.UInt64>(),
                        5,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        false,
                        /*i@benign_inline_variable*/
                        false),
                };
        // All six members have every flag false, matching the ignored keysOnly. Durations come
        // from Duration_tSupport, and the byte counts are UInt64 primitives. Appendable is the
        // XTypes kind that lets a later version only append members, so keep existing indices and
        // add new ones at the end. CreateTypeWithAccessInfo binds the result to
        // ProcessStatisticsUnmanaged.
        global::Renlarex.Types.Dynamic.DynamicType __dynamicType =
            __typeSupport.CreateTypeWithAccessInfo<
                renlarex.dds.monitoring.Implementation.ProcessStatisticsUnmanaged>(
                __typeFactory
                    .BuildStruct()
                    .WithExtensibility(Omg.Types.ExtensibilityKind.Appendable)
                    .WithName(
                        "renlarex::dds::monitoring::ProcessStatistics")
                    .AddMembers(__members));

        // The plugin constructor calls this with isPublic false, so the type it registers comes
        // from the non-public type factory.
        return __dynamicType;
    }
}
}
