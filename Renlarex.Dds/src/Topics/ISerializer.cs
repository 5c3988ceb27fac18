using System;

using Renlarex.Dds.Core.Data;
using Renlarex.Dds.NativeInterface.Topics;
using Renlarex.Types.Dynamic;

namespace Renlarex.Dds.Topics
{
    /// <summary>
    /// Allows a user type to be serialized and deserialized using RENLAREX Connext serialization.
    /// </summary>
    /// <typeparam name="T">The type that can be (de)serialized.</typeparam>
    /// <remarks>
    /// If you want to serialize user types without a DomainParticipant or without a
    /// topic type given via an API, you can use <see cref="ISerializer{T}"/>.
    /// </remarks>
    public interface ISerializer<T> : IDisposable
    {
        byte[] Serialize(T sample);
        /// <summary>
        /// The pointer overloads avoid allocating a managed array. The caller must keep the buffer
        /// fixed and at least length bytes long during the call.
        /// </summary>
        unsafe uint Serialize(T sample, byte* buffer, int length);

        T Deserialize(byte[] buffer);
        unsafe T Deserialize(byte* buffer, int length);

        /// <summary>
        /// The max and min sizes take no sample and are fixed per type, while
        /// GetSerializedSampleSize varies with the sample given.
        /// </summary>
        uint GetSerializedSampleMaxSize();
        uint GetSerializedSampleMinSize();
        uint GetSerializedSampleSize(T sample);

        bool IsUnbounded { get; }

        DynamicData ToDynamicData(T sample);

        T FromDynamicData(DynamicData sample);
    }
}
