/*
 * Mirrors ReliableReaderActivityChangedStatus as a value struct of four int counters and one
 * instance handle. ToNative copies from the object, FromNative copies back into it, Initialize
 * zeroes the counters, and Destroy reaches only the handle.
 */
using Renlarex.Generic;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Dds.NativeInterface;
using Renlarex.Types.Dynamic;
using Renlarex.Dds.Core;
using Renlarex.Dds.Features;
using Renlarex.Dds.Sub;
using Renlarex.Dds.Pub;
using Renlarex.Dds.Topic;
using Renlarex.Dds.Access;
using Renlarex.Dds.Cmd;

namespace DDSMonitoring
{
    namespace Implementation
    {
        public struct ReliableReaderActivityChangedStatusUnmanaged : INativeTopicType<ReliableReaderActivityChangedStatus>
        {

            private int active_count;
            private int inactive_count;
            private int active_count_change;
            private int inactive_count_change;
            /// <summary>
            /// The handle is the only nested member, so it is the only field Destroy visits and the
            /// only one converted through its own methods.
            /// </summary>
            private RENLAREXInstanceHandleUnmanaged last_instance_handle;

            public void Destroy(bool optionalsOnly)
            {
                // With optionalsOnly true nothing happens; otherwise the handle's Destroy receives
                // false.
                if (optionalsOnly)
                { 
                    return;
                }
                last_instance_handle.Destroy(optionalsOnly);
            }
            
            public void FromNative(ReliableReaderActivityChangedStatus sample, bool keysOnly = false)
            {
                sample.active_count = active_count;
                sample.inactive_count = inactive_count;
                sample.active_count_change = active_count_change;
                sample.inactive_count_change = inactive_count_change;
                last_instance_handle.FromNative(sample.last_instance_handle, false);
            }

            public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
            {
                active_count = 0;
                inactive_count = 0;
                active_count_change = 0;
                inactive_count_change = 0;
                last_instance_handle.Initialize(allocatePointers, allocateMemory);
            }

            /// <summary>
            /// The int counters are copied as is, overwriting the struct's values; the handle reads
            /// from sample.last_instance_handle.
            /// </summary>
            public void ToNative(ReliableReaderActivityChangedStatus sample, bool keysOnly = false)
            {
                active_count = sample.active_count;
                inactive_count = sample.inactive_count;
                active_count_change = sample.active_count_change;
                inactive_count_change = sample.inactive_count_change;
                last_instance_handle.ToNative(sample.last_instance_handle, false);
            }
        }
    }
}
