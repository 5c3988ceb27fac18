/*
 * Declares the managed contract a type plugin implements for native callbacks, plus a flag set of
 * CDR type-program kinds. The parameter names lay out the layers. OnParticipantAttached returns a
 * handle of the kind OnEndpointAttached takes as participantData, and each layer has its own
 * detach call. Every other member except GetKeyKind takes endpoint data first. Samples, keys,
 * streams and buffers pass only as raw IntPtr handles, and most operations report their outcome as
 * RENLAREXBool rather than by exception.
 */
#define TYPEPLUGIN_ENABLED
#define C_TYPEPLUGIN

using System;

using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.Cdr;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.NativeInterface.TypePlugin
{
    internal interface INativeTypePlugin
    {
        IntPtr OnParticipantAttached(IntPtr registrationData,
            IntPtr participantInfo,
            RENLAREXBool topLevelRegistration,
            IntPtr containerPluginContext,
            IntPtr typeCode);

        void OnParticipantDetached(IntPtr participantData);

        IntPtr OnEndpointAttached(IntPtr participantData,
            IntPtr endpointInfo,
            RENLAREXBool topLevelRegistration,
            IntPtr containerPluginContext);

        void OnEndpointDetached(IntPtr endpointData);

        /// <summary>
        /// The destination handle comes before the source, so swapping them overwrites the sample
        /// meant to be read.
        /// </summary>
        RENLAREXBool CopySample(IntPtr endpointData, IntPtr dst, IntPtr src);

        IntPtr CreateSample(IntPtr endpointData);

        void DestroySample(IntPtr endpointData, IntPtr sample);

        void FinalizeOptionalMembers(IntPtr endpointData, IntPtr sample, RENLAREXBool deletePointers);

        uint GetDeserializedSampleMaxSize(IntPtr endpointData);

        RENLAREXBool InstanceToKeyHash(IntPtr endpointData,
            IntPtr keyHash,
            IntPtr sample,
            ushort encapsulationId);

        RENLAREXBool SerializedSampleToKeyHash(IntPtr endpointData,
            IntPtr stream,
            IntPtr keyHash,
            RENLAREXBool deserializeEncapsulation,
            IntPtr endpointPluginQos);

        RENLAREXBool Serialize(IntPtr endpoint_plugin_data,
            IntPtr sample,
            IntPtr stream,
            RENLAREXBool serializeEncapsulation,
            ushort encapsulationId,
            RENLAREXBool serializeSample,
            IntPtr endpointPluginQos);

        /// <summary>
        /// dropSample is the only by-ref parameter in the interface, so an implementation can write
        /// a value back to the caller here; DeserializeKey instead receives dropKey as a plain
        /// IntPtr.
        /// </summary>
        RENLAREXBool Deserialize(IntPtr endpointData,
            IntPtr sample,
            ref RENLAREXBool dropSample,
            IntPtr stream,
            RENLAREXBool deserializeEncapsulation,
            RENLAREXBool deserializeSample,
            IntPtr endpointPluginQos);

        RENLAREXBool SerializeKey(IntPtr endpointData,
            IntPtr key,
            IntPtr stream,
            RENLAREXBool serializeEncapsulation,
            ushort encapsulationId,
            RENLAREXBool serializeKey,
            IntPtr endpointPluginQos);

        RENLAREXBool DeserializeKeySample(IntPtr endpointData,
            IntPtr key,
            IntPtr stream,
            RENLAREXBool deserializeEncapsulation,
            RENLAREXBool deserializeKey,
            IntPtr endpointPluginQos);

        RENLAREXBool DeserializeKey(IntPtr endpointData,
            IntPtr key,
            IntPtr dropKey,
            IntPtr stream,
            RENLAREXBool deserializeEncapsulation,
            RENLAREXBool deserializeKey,
            IntPtr endpointPluginQos);

        /// <summary>
        /// GetSample and ReturnSample are matched through the same handle argument, so a sample
        /// obtained here is handed back with that handle.
        /// </summary>
        IntPtr GetSample(IntPtr endpointData, IntPtr handle);

        void ReturnSample(IntPtr endpointData, IntPtr sample, IntPtr handle);

        /// <summary>
        /// Each size query returns a uint and takes currentAlignment, so the result depends on
        /// where in the stream the data would start; of the size queries, only
        /// GetSerializedSampleSize also needs an actual sample.
        /// </summary>
        uint GetSerializedSampleMaxSize(IntPtr endpointData,
            RENLAREXBool includeEncapsulation,
            ushort encapsulationId,
            uint currentAlignment);

        uint GetSerializedSampleMinSize(IntPtr endpointData,
            RENLAREXBool includeEncapsulation,
            ushort encapsulationId,
            uint currentAlignment);

        uint GetSerializedSampleSize(IntPtr endpointData,
            RENLAREXBool includeEncapsulation,
            ushort encapsulationId,
            uint currentAlignment,
            IntPtr sample);

        uint GetSerializedKeyMaxSize(IntPtr endpointData,
            RENLAREXBool includeEncapsulation,
            ushort encapsulationId,
            uint currentAlignment);

        uint GetSerializedKeyMaxSizeForKeyhash(IntPtr endpointData,
            ushort encapsulationId,
            uint currentAlignment);

        /// <summary>
        /// Takes no endpoint data, so the key kind is fixed per plugin rather than per endpoint.
        /// </summary>
        PRESTypePluginKeyKind GetKeyKind();

        RENLAREXBool GetBuffer(IntPtr endpointData,
            IntPtr buffer,
            ushort encapsulationId,
            IntPtr userData);

        void ReturnBuffer(IntPtr endpointData, IntPtr buffer, ushort encapsulationId);
    }

    /// <summary>
    /// Marked Flags with one distinct bit per value, so kinds combine by bitwise OR.
    /// </summary>
    [Flags]
    internal enum RTIXCdrTypeProgramKind : int
    {
        SER = 0x0001,
        DESER = 0x0002,
        SKIP = 0x0004,
        GET_SER_SIZE = 0x0008,
        GET_MAX_SER_SIZE = 0x0010,
        GET_MIN_SER_SIZE = 0x0020,
        SER_TO_KEY = 0x0040,
        INITIALIZE_SAMPLE = 0x0080,
        ALLOCATED_SAMPLE = 0x0100,
        /// <summary>
        /// ORs the seven bits from SER through SER_TO_KEY: 0x01+0x02+0x04+0x08+0x10+0x20+0x40 gives
        /// 0x7F, leaving out INITIALIZE_SAMPLE and ALLOCATED_SAMPLE.
        /// </summary>
        TYPEPLUGIN = SER | DESER | SKIP | GET_SER_SIZE | GET_MAX_SER_SIZE | GET_MIN_SER_SIZE | SER_TO_KEY,
    }
}
