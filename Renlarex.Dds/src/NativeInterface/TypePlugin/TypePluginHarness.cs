/*
 * Serializes and deserializes managed samples and their keys to and from CDR byte buffers by
 * driving a native interpreted type plugin. The constructor registers the type's interpreter
 * programs once in a participant-data block, then builds two endpoint-data blocks that point back
 * at it: one for writing and size queries, one for reading. Each operation wraps the caller's
 * buffer in a CdrStream, hands the plugin a native handle for the sample, and releases that handle
 * in a finally block. The native blocks, the optional MD5 buffer and the registered programs live
 * until Dispose, which frees them in dependency order and is also reached from the finalizer.
 */
using Omg.Dds.Core;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Dds.NativeInterface.Core;
using Renlarex.Dds.Topics;
using Renlarex.Types.Dynamic;
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace Renlarex.Dds.NativeInterface.TypePlugin
{
    /// <summary>
    /// The TypePluginHarness class serializes/deserializes samples into CDR buffers using an
    /// InterpretedTypePlugin.
    /// </summary>
    internal class TypePluginHarness<TManaged, TUnmanaged> : ISerializer<TManaged>, IDisposable
        where TManaged : new()
        where TUnmanaged : unmanaged, INativeTopicType<TManaged>
    {
        /// <summary>
        /// Cast once from the ITypePlugin passed to the constructor; every native call goes through
        /// it via the INativeTypePlugin interface.
        /// </summary>
        private readonly InterpretedTypePlugin<TManaged, TUnmanaged> plugin;
        /// <summary>
        /// Stays zero unless the constructor was asked for MD5 support. InstanceToKeyHash checks it
        /// to decide whether key hashing is available, and Dispose zeroes it again after freeing.
        /// </summary>
        private IntPtr md5Buffer = IntPtr.Zero;

        private readonly ushort encapsulationId;
        /// <summary>
        /// Asks the plugin for the maximum size on every read. For example, a maximum of 0x7FFFFBFF
        /// or more reports true, while 1000 reports false.
        /// </summary>
        public bool IsUnbounded => 0x7FFFFBFF <= GetSerializedSampleMaxSize();

        public TypePluginHarness(ITypePlugin typePlugin, ushort encapsulationId)
            : this(typePlugin, encapsulationId, false) { }

        private readonly UniquePtr<PRESTypePluginDefaultParticipantData> participantData =
            UniquePtr<PRESTypePluginDefaultParticipantData>.New();
        private readonly UniquePtr<PRESTypePluginDefaultEndpointData> endpointDataSer =
            UniquePtr<PRESTypePluginDefaultEndpointData>.New();
        private readonly UniquePtr<PRESTypePluginDefaultEndpointData> endpointDataDeser =
            UniquePtr<PRESTypePluginDefaultEndpointData>.New();

        /// <summary>
        /// Obtained once for TManaged; it turns a managed sample into the native pointer the plugin
        /// reads, and each GetHandle below is paired with a ReleaseHandle.
        /// </summary>
        private readonly INativeSampleHandleProvider nativeSampleHandleProvider = NativeSampleSupport.GetNativeSampleHandleProvider<TManaged>();

        /// <summary>
        /// For use only by static type support initializers.
        /// </summary>
        public TypePluginHarness(ITypePlugin typePlugin, ushort encapsulationId, bool supportMd5)
        {
            plugin = (InterpretedTypePlugin<TManaged, TUnmanaged>)typePlugin;
            this.encapsulationId = encapsulationId;
            // Must run first, because each endpoint block stores the participant block's pointer
            // and the programs it registers.
            CreateParticipantData(participantData);
            // Only the serializing endpoint can get the MD5 stream, so key hashing always uses
            // endpointDataSer.
            CreateEndpointData(participantData, endpointDataSer, supportMd5);
            CreateEndpointData(participantData, endpointDataDeser);
            // Runs after endpoint creation because GetSerializedSampleMaxSize itself reads
            // endpointDataSer; only the serializing block records this maximum.
            endpointDataSer.Value._maxSizeSerializedSample = GetSerializedSampleMaxSize();
        }

        public bool DisablesAliasOptimization => plugin.disableAliasOptimization;

        /// <summary>
        /// All size queries below use the serializing endpoint block and the encapsulation id fixed
        /// at construction.
        /// </summary>
        public uint GetSerializedSampleMaxSize() =>
            ((INativeTypePlugin)plugin).GetSerializedSampleMaxSize(
                endpointDataSer.Ptr, RENLAREXBool.True, encapsulationId, 0);

        public uint GetSerializedSampleMinSize() =>
            ((INativeTypePlugin)plugin).GetSerializedSampleMinSize(
                endpointDataSer.Ptr, RENLAREXBool.True, encapsulationId, 0);

        public uint GetSerializedKeyMaxSize() =>
            ((INativeTypePlugin)plugin).GetSerializedKeyMaxSize(
                endpointDataSer.Ptr, RENLAREXBool.True, encapsulationId, 0);

        public uint GetSerializedKeyMaxSizeForKeyhash() =>
            ((INativeTypePlugin)plugin).GetSerializedKeyMaxSizeForKeyhash(
                endpointDataSer.Ptr, encapsulationId, 0);

        /// <summary>
        /// The handle is released even when the native size query throws.
        /// </summary>
        public unsafe uint GetSerializedSampleSize(TManaged sample)
        {
            var handle = nativeSampleHandleProvider.GetHandle(sample);
            try
            {
                return ((INativeTypePlugin)plugin).GetSerializedSampleSize(
                    endpointDataSer.Ptr, RENLAREXBool.True, encapsulationId, 0, handle.samplePtr);
            }
            finally
            {
                nativeSampleHandleProvider.ReleaseHandle(handle);
            }
        }

        public unsafe byte[] Serialize(TManaged sample)
        {
            // The array is sized exactly to this sample, so the returned array's length equals
            // what the plugin computed, and the byte count from the inner call is not needed.
            var buffer = new byte[GetSerializedSampleSize(sample)];
            fixed (byte* p = buffer)
            {
                Serialize(sample, p, buffer.Length);
            }
            return buffer;
        }

        /// <summary>
        /// Serializes a sample into a byte buffer.
        /// </summary>
        /// <param name="sample">The data sample to serialize.</param>
        /// <param name="buffer">The byte-buffer to write to.</param>
        /// <param name="length">The length of the buffer.</param>
        /// <returns>The number of bytes serialized.</returns>
        public unsafe uint Serialize(TManaged sample, byte* buffer, int length)
        {
            var stream = new CdrStream(buffer, length);
            var handle = nativeSampleHandleProvider.GetHandle(sample);

            try
            {
                // CdrStream is a class, so its nativeStream field lives on the heap; fixing it
                // keeps the address the plugin writes through valid for the whole call.
                fixed (void* p = &stream.nativeStream)
                {
                    if (!((INativeTypePlugin)plugin).Serialize(
                            endpointDataSer.Ptr,
                            handle.samplePtr,
                            (IntPtr)p,
                            RENLAREXBool.True,
                            encapsulationId,
                            RENLAREXBool.True,
                            IntPtr.Zero).IsOk())
                    {
                        // A failed native result becomes a DdsException naming the type and buffer
                        // length, for example a 16-byte buffer too small for the sample.
                        throw new DdsException(
                            $"Error serializing data of type {typeof(TManaged).Name} into " +
                            $"a byte buffer of length {length}");
                    }
                }
            }
            finally
            {
                nativeSampleHandleProvider.ReleaseHandle(handle);
            }

            // The stream's position after writing gives the number of bytes used, which can be
            // less than length.
            return (uint)stream.GetCurrentSize();
        }

        public unsafe TManaged Deserialize(byte* buffer, int length)
        {
            var stream = new CdrStream(buffer, length);
            // Requires TManaged to have a public parameterless constructor; the plugin fills this
            // fresh object rather than one supplied by the caller.
            var sample = new TManaged();

            RENLAREXBool sampleValid = RENLAREXBool.False;
            // A normal GCHandle lets native code refer to the managed object; here the address of
            // the handle's IntPtr is passed, while DeserializeKeySample passes the IntPtr itself.
            var samplePinned = GCHandle.Alloc(sample);
            IntPtr samplePtr = GCHandle.ToIntPtr(samplePinned);

            try
            {
                fixed (void* p = &stream.nativeStream)
                {
                    if (!((INativeTypePlugin)plugin).Deserialize(
                            endpointDataDeser.Ptr,
                            (IntPtr)(&samplePtr),
                            ref sampleValid,
                            (IntPtr)p,
                            RENLAREXBool.True,
                            RENLAREXBool.True,
                            IntPtr.Zero).IsOk())
                    {
                        throw new DdsException(
                            $"Error deserializing data of type {typeof(TManaged).Name} " +
                            $"from a byte buffer of length {length}");
                    }
                }

            }
            finally
            {
                // Freeing the handle does not affect the returned object, which stays reachable
                // through the local sample.
                samplePinned.Free();
            }

            return sample;
        }

        public unsafe TManaged Deserialize(byte[] buffer)
        {
            fixed (byte* p = buffer)
            {
                return Deserialize(p, buffer.Length);
            }
        }

        public unsafe byte[] SerializeKey(TManaged keyHolder)
        {
            // The array is sized to the maximum key size, so bytes past the written length stay
            // zero and the returned array can be longer than the serialized key.
            var buffer = new byte[GetSerializedKeyMaxSize()];
            fixed (byte* p = buffer)
            {
                SerializeKey(keyHolder, p, buffer.Length);
            }
            return buffer;
        }

        public unsafe int SerializeKey(TManaged keyHolder, byte* buffer, int length)
        {
            var stream = new CdrStream(buffer, length);
            var handle = nativeSampleHandleProvider.GetHandle(keyHolder);

            try
            {
                fixed (void* p = &stream.nativeStream)
                {
                    ((INativeTypePlugin)plugin).SerializeKey(
                        endpointDataSer.Ptr,
                        handle.samplePtr,
                        (IntPtr)p,
                        RENLAREXBool.True,
                        encapsulationId,
                        RENLAREXBool.True,
                        IntPtr.Zero).CheckResult();
                }
            }
            finally
            {
                nativeSampleHandleProvider.ReleaseHandle(handle);
            }

            // Reports only the bytes actually written by the key serialization.
            return (int)stream.GetCurrentSize();
        }

        public unsafe TManaged DeserializeKeySample(byte[] buffer)
        {
            fixed (byte* p = buffer)
            {
                return DeserializeKeySample(p, buffer.Length);
            }
        }

        public unsafe TManaged DeserializeKeySample(byte* buffer, int length)
        {
            var stream = new CdrStream(buffer, length);
            var sample = new TManaged();
            // Same handle scheme as Deserialize, but the plugin reads keys only into the new
            // sample through endpointDataDeser.
            var samplePinned = GCHandle.Alloc(sample);
            IntPtr samplePtr = GCHandle.ToIntPtr(samplePinned);

            try
            {
                fixed (void* p = &stream.nativeStream)
                {
                    ((INativeTypePlugin)plugin).DeserializeKeySample(
                        endpointDataDeser.Ptr,
                        samplePtr,
                        (IntPtr)p,
                        RENLAREXBool.True,
                        RENLAREXBool.True,
                        IntPtr.Zero).CheckResult();
                }
            }
            finally
            {
                samplePinned.Free();
            }

            return sample;
        }

        public unsafe byte[] InstanceToKeyHash(TManaged keyHolder)
        {
            // Key hashing needs the MD5 stream set up in CreateEndpointData; that happens only for
            // the three-argument constructor with supportMd5 true, and never after Dispose.
            if (md5Buffer == IntPtr.Zero)
            {
                throw new InvalidOperationException(
                    "This Serializer was created without MD5 support");
            }

            // The hash struct lives on the stack, so its address can be taken without fixed; its
            // value bytes are copied out into a managed array before returning.
            var hash = default(MIGRtpsKeyHash);
            var hashPtr = &hash;

            var handle = nativeSampleHandleProvider.GetHandle(keyHolder);
            try
            {
                ((INativeTypePlugin)plugin).InstanceToKeyHash(
                    endpointDataSer.Ptr,
                    (IntPtr)hashPtr,
                    handle.samplePtr,
                    encapsulationId).CheckResult();
            }
            finally
            {
                nativeSampleHandleProvider.ReleaseHandle(handle);
            }

            return hash.value.ToArray();
        }

        /// <summary>
        /// Any key kind other than the no-key kind counts as keyed.
        /// </summary>
        public bool IsKeyed => (PRESTypePluginKeyKind)((INativeTypePlugin)plugin).GetKeyKind() != PRESTypePluginKeyKind.PRES_TYPEPLUGIN_NO_KEY;

        /// <summary>
        /// Round-trips through CDR: the sample is serialized and then loaded into DynamicData of
        /// the plugin's dynamic type. FromDynamicData below does the reverse, so both depend on the
        /// two views sharing one type.
        /// </summary>
        public DynamicData ToDynamicData(TManaged sample)
        {
            var data = new DynamicData(plugin.DynamicType);
            data.FromCdrBuffer(Serialize(sample));
            return data;
        }

        public TManaged FromDynamicData(DynamicData sample)
        {
            return Deserialize(sample.ToCdrBuffer());
        }

        private void CreateParticipantData(UniquePtr<PRESTypePluginDefaultParticipantData> participantData)
        {
            // The plugin fills the program-generation property, which is then used to register the
            // interpreter programs for the dynamic type's native typecode.
            plugin.InitializeProgramProperty(out RTIXCdrInterpreterProgramsGenProperty programProperty);

            // The returned programs pointer is kept in the participant block so
            // DestroyParticipantData can remove the same entry later.
            participantData.Value.programs = DDS_TypeCodeFactory.assert_programs_in_global_list(
                DDS_TypeCodeFactory.get_instance(),
                plugin.DynamicType.Native.Handle,
                in programProperty,
                127).CheckResult();
        }

        private void CreateEndpointData(
            UniquePtr<PRESTypePluginDefaultParticipantData> participantData,
            UniquePtr<PRESTypePluginDefaultEndpointData> endpointData,
            bool allocateMd5Buffer = false)
        {
            // Starts from a context with all pointers cleared, copies it into the endpoint block,
            // then points the copy's endpointPluginData back at that same block.
            RTIXCdrTypePluginProgramContextExt.Initialize(out RTIXCdrTypePluginProgramContext programContext);

            endpointData.Value._assignabilityProperty.acceptUnknownEnumValue = RTIXCdrBoolean.False;
            endpointData.Value._assignabilityProperty.acceptUnknownUnionDiscriminator = '\u0001';
            endpointData.Value._participantData = participantData.Ptr;
            endpointData.Value.programContext = programContext;
            endpointData.Value.programContext.endpointPluginData = endpointData.Ptr;
            endpointData.Value.programContext.endpointPluginQos = IntPtr.Zero;
            // This per-endpoint managed data is freed by DestroyEndpointData during Dispose.
            endpointData.Value._dotnetPluginData = InterpretedTypePlugin<TManaged, TUnmanaged>.DotnetEndpointData.Create();

            if (allocateMd5Buffer)
            {
                // Sixteen bytes, the size of an MD5 digest; the endpoint's _md5Stream writes into
                // this natively allocated buffer.
                md5Buffer =
                    GlobalFunctions.DDS_String_alloc(16).CheckResult();
                CdrStream.Set(ref endpointData.Value._md5Stream, md5Buffer, 16);
                endpointData.Value._md5Stream._needByteSwap = 1;
            }
        }

        private void DestroyParticipantData(UniquePtr<PRESTypePluginDefaultParticipantData> participantData)
        {
            // Removing only when non-zero and then zeroing the pointer keeps a second call from
            // removing the programs twice.
            if (participantData.Value.programs != IntPtr.Zero)
            {
                DDS_TypeCodeFactory.remove_programs_from_global_list(
                    DDS_TypeCodeFactory.get_instance(),
                    participantData.Value.programs);
                participantData.Value.programs = IntPtr.Zero;
            }
        }

        private static void DestroyEndpointData(UniquePtr<PRESTypePluginDefaultEndpointData> endpointData)
        {
            InterpretedTypePlugin<TManaged, TUnmanaged>.DotnetEndpointData.Free(endpointData.Ptr);
        }

        /// <summary>
        /// The finalizer reuses Dispose, so native memory is released even if the caller never
        /// disposes.
        /// </summary>
        ~TypePluginHarness()
        {
            Dispose();
        }

        public void Dispose()
        {
            // A zero participant-data pointer is taken to mean cleanup already happened, so the
            // rest is skipped.
            if (participantData.Ptr == IntPtr.Zero)
            {
                return;
            }

            if (md5Buffer != IntPtr.Zero)
            {
                GlobalFunctions.DDS_String_free(md5Buffer);
                md5Buffer = IntPtr.Zero;
            }

            // The endpoint blocks point at the participant block, so they are torn down before it,
            // and all native contents are released before the UniquePtr wrappers free their
            // memory.
            DestroyEndpointData(endpointDataSer);
            DestroyEndpointData(endpointDataDeser);
            DestroyParticipantData(participantData);

            participantData.Dispose();
            endpointDataSer.Dispose();
            endpointDataDeser.Dispose();

            // Once resources are freed, the finalizer no longer needs to run.
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Gives the program-context struct a fully defined starting state before CreateEndpointData
    /// fills in the endpoint-specific pointers.
    /// </summary>
    internal static class RTIXCdrTypePluginProgramContextExt
    {
        /// <summary>
        /// Assigns every field so the out parameter is fully written; all pointer fields start at
        /// zero.
        /// </summary>
        internal static void Initialize(out RTIXCdrTypePluginProgramContext p)
        {
            p.programData = IntPtr.Zero;
            p.endpointPluginData = IntPtr.Zero;
            p.endpointPluginQos = IntPtr.Zero;
            p.logAllErrorsButExpectedSpaceErrors = RTIXCdrBoolean.True;
            p.expectedSpaceError = RTIXCdrBoolean.True;
            p.program = IntPtr.Zero;
            p.typeCode = IntPtr.Zero;
            p.encapsulationId = 1;
            p.onlyKey = RTIXCdrBoolean.False;
            p.overflow = 0;
            p.xcdrStream = IntPtr.Zero;
            p.inBaseClass = RTIXCdrBoolean.False;
            p.useXcdr1ExtendedId = RTIXCdrBoolean.False;
            p.annotations = IntPtr.Zero;
            p.parentVisitedNode = IntPtr.Zero;
        }
    }

    internal partial class CdrStream
    {
        /// <summary>
        /// A field rather than a local so callers can pin the owning CdrStream and pass this
        /// field's address to native code.
        /// </summary>
        internal RENLAREXCdrStream nativeStream;
        public unsafe CdrStream(byte* buffer, int length)
        {
            // The struct is zeroed and initialized natively, then Set replaces its buffer fields
            // with the caller's buffer.
            nativeStream = default;
            RENLAREXCdrStream_init(ref nativeStream);
            Set(ref nativeStream, (IntPtr)buffer, length);
        }

        /// <summary>
        /// Reading and writing start at the beginning of the buffer because the relative buffer and
        /// current position both equal it. Clearing the bit buffer, dirty flag, user data and
        /// XTypes state keeps nothing left over from an earlier use, and the MD5 stream in
        /// CreateEndpointData is reset the same way.
        /// </summary>
        public static void Set(ref RENLAREXCdrStream stream, IntPtr buffer, int length)
        {
            stream._buffer = buffer;
            stream._relativeBuffer = stream._buffer;
            stream._bufferLength = length;
            stream._currentPosition = stream._buffer;
            stream._bitBuffer = 0;
            stream._bitBufferLength = 0;
            stream._dirty = RENLAREXBool.False;
            stream._userData = IntPtr.Zero;
            stream._xTypesState.skipListEndId = RENLAREXBool.False;
            stream._xTypesState.useExtendedId = RENLAREXBool.False;
            stream._xTypesState.unassignable = RENLAREXBool.False;
        }

        /// <summary>
        /// The native initializer from the nddscore library, called with the Cdecl convention and
        /// given the stream by reference.
        /// </summary>
        [DllImport("nddscore", CallingConvention = CallingConvention.Cdecl)]
        private static extern void RENLAREXCdrStream_init(ref RENLAREXCdrStream me);
    }
}
