/*
 * Maps the StateInfo sample, which holds only the nested StfTime and TimeCode members, to a native
 * struct. Each of Destroy, FromNative, Initialize and ToNative is delegated to those two members'
 * unmanaged types in the same order.
 */
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.TypePlugin;
using DradeZa.Feed.DataModel;

 // Unmanaged Mapping for data type: global::DradeZa.Feed.DataModel.StateInfo

namespace DradeZa.Feed.DataModel.Implementation
{
    public struct StateInfoUnmanaged : INativeTopicType<StateInfo>
    {
        StfTimeUnmanaged StfTime;
        QuamemexTimeCodeUnmanaged TimeCode;



        public void Destroy (bool optionalsOnly)
        {
            StfTime.Destroy(optionalsOnly);
            TimeCode.Destroy(optionalsOnly);
        }

        /// <summary>
        /// keysOnly is ignored because this mapping has no key field, so both time members are
        /// always copied.
        /// </summary>
        public void FromNative (StateInfo sample, bool keysOnly = false)
        {
            StfTime.FromNative(sample.StfTime);
            TimeCode.FromNative(sample.TimeCode);
        }


        public void Initialize (bool allocatePointers = true, bool allocateMemory = true)
        {
            StfTime.Initialize(allocatePointers, allocateMemory);
            TimeCode.Initialize(allocatePointers, allocateMemory);
        }

        /// <summary>
        /// Both time members are written on every call, whatever keysOnly says.
        /// </summary>
        public void ToNative (StateInfo sample, bool keysOnly = false)
        {
            StfTime.ToNative(sample.StfTime);
            TimeCode.ToNative(sample.TimeCode);
        }
    }
}
