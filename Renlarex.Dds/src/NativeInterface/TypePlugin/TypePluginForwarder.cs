/*
 * Builds a native type-plugin table whose function pointers route calls from native code into an
 * INativeTypePlugin, and registers that table with a domain participant. The constructor fills the
 * table in two steps. It first stores an unmanaged ANSI copy of the type name, then
 * CreateDelegates binds every delegate field to the target's methods and writes the matching
 * function pointers. When a type support is supplied, it also exposes create/destroy data pointers
 * and builds an RTIXCdrTypePlugin with init/finalize pointers, linking it to the type code.
 * RegisterType and UnregisterType pass the table or name to the participant. Dispose releases the
 * unmanaged name and plugin info.
 */
namespace Renlarex.Dds.NativeInterface.TypePlugin
{
    using global::System;
    using Renlarex.Dds.NativeInterface.Helpers;
    using Renlarex.Dds.NativeInterface.Generated;
    using global::System.Runtime.InteropServices;

    /**
     * Class that Forwards calls from native code to INativeTypePlugin
     */
    internal class TypePluginForwarder : IDisposable
    {
        /// <summary>
        /// Table handed to register_type. Its name, language kind and type code are set in the
        /// constructor, and its function pointers are set in CreateDelegates.
        /// </summary>
        private PRESTypePlugin nativeTypePlugin;
        /// <summary>
        /// Set only when a type support is passed to the constructor. It owns the unmanaged
        /// RTIXCdrTypePlugin whose pointer is given to the type code.
        /// </summary>
        private readonly UniquePtr<RTIXCdrTypePlugin> nativeTypePluginInfo;
        private readonly INativeTypePlugin targetTypePlugin;
        private readonly string typeName;

        /// <summary>
        /// These delegate fields keep each delegate reachable for the life of this object. A
        /// pointer from Marshal.GetFunctionPointerForDelegate stays callable only while its
        /// delegate is not collected. Dropping or reassigning a field without updating the table
        /// would leave native code with a stale pointer.
        /// </summary>
        private OnParticipantAttachedCallback onParticipantAttachedDelegate;
        private OnParticipantDetachedCallback onParticipantDetachedDelegate;
        private OnEndpointAttachedCallback onEndpointAttachedDelegate;
        private OnEndpointDetachedCallback onEndpointDetachedDelegate;
        private CopySampleFunction copySampleDelegate;
        private CreateSampleFunction createSampleDelegate;
        private DestroySampleFunction destroySampleDelegate;
        private FinalizeOptionalMembersFunction finalizeOptionalMembersDelegate;
        private GetDeserializedSampleMaxSizeFunction getDeserializedSampleMaxSizeDelegate;
        private InstanceToKeyHashFunction instanceToKeyHashDelegate;
        private SerializedSampleToKeyHashFunction serializedSampleToKeyHashDelegate;
        private SerializeFunction serializeDelegate;
        private DeserializeFunction deserializeDelegate;
        private SerializeKeyFunction serializeKeyDelegate;
        private DeserializeKeySampleFunction deserializeKeySampleDelegate;
        private DeserializeKeyFunction deserializeKeyDelegate;
        private GetSampleFunction getSampleDelegate;
        private ReturnSampleFunction returnSampleDelegate;
        private GetSerializedSampleMaxSizeFunction getSerializedSampleMaxSizeDelegate;
        private GetSerializedSampleMinSizeFunction getSerializedSampleMinSizeDelegate;
        private GetSerializedSampleSizeFunction getSerializedSampleSizeDelegate;
        private GetSerializedKeyMaxSizeFunction getSerializedKeyMaxSizeDelegate;
        private GetKeyKindFunction getKeyKindDelegate;
        private GetBufferFunction getBufferDelegate;
        private ReturnBufferFunction returnBufferDelegate;
        /// <summary>
        /// These four are assigned only in the constructor's type-support branch and stay null
        /// otherwise.
        /// </summary>
        private readonly CreateDataFunction createDataDelegate;
        private readonly DestroyDataFunction destroyDataDelegate;
        private readonly InitializeUnmanagedDataFunction initializeUnmanagedDataDelegate;
        private readonly DestroyUnmanagedDataFunction destroyUnmanagedDataDelegate;

        /// <summary>
        /// Builds the forwarder without a type support. The data function pointers stay
        /// IntPtr.Zero, TypeCode stays null and nativeTypePluginInfo is never created.
        /// </summary>
        internal TypePluginForwarder(INativeTypePlugin targetTypePlugin, string name)
            : this(targetTypePlugin, null, null, name) { }

        /// <summary>
        /// Zero unless a type support was supplied, in which case it points at the delegate stored
        /// in createDataDelegate.
        /// </summary>
        internal IntPtr NativeCreateDataFunction { get; } = IntPtr.Zero;
        internal IntPtr NativeDestroyDataFunction { get; } = IntPtr.Zero;

        /// <summary>
        /// The order matters here. The name and language kind go into the table first, then
        /// CreateDelegates fills all callback pointers, and only then are the optional type-support
        /// pointers and type code attached.
        /// </summary>
        internal TypePluginForwarder(INativeTypePlugin targetTypePlugin,
                                     INativeTypeSupport targetTypeSupport,
                                     NativeTypeCode typeCode,
                                     string name)
        {
            this.targetTypePlugin = targetTypePlugin;
            this.typeName = name;

            this.nativeTypePlugin = new PRESTypePlugin();
            this.nativeTypePlugin.languageKind =
                PRESTypePluginLanguageKind.PRES_TYPEPLUGIN_NON_DDS_TYPE;
            // The name is copied into unmanaged ANSI memory that the table points at. It is freed
            // only in Dispose, so it must outlive every native use of the table.
            this.nativeTypePlugin.endpointTypeName =
                Marshal.StringToHGlobalAnsi(name);
            // Must run before registration, since it writes every forwarding pointer that
            // register_type will see in the table.
            CreateDelegates();
            if (targetTypeSupport != null)
            {
                // The method groups are stored in readonly fields before taking their pointers, so
                // NativeCreateDataFunction and NativeDestroyDataFunction remain valid as long as
                // this object lives.
                this.createDataDelegate = targetTypeSupport.CreateData;
                this.destroyDataDelegate = targetTypeSupport.DestroyData;
                NativeCreateDataFunction =
                    Marshal.GetFunctionPointerForDelegate(createDataDelegate);
                NativeDestroyDataFunction =
                    Marshal.GetFunctionPointerForDelegate(destroyDataDelegate);
                initializeUnmanagedDataDelegate = targetTypeSupport.InitializeUnmanagedData;
                destroyUnmanagedDataDelegate = targetTypeSupport.DestroyUnmanagedData;

                // Allocates the unmanaged plugin info and stores the type support's initialize and
                // destroy callbacks as its sample init/finalize pointers.
                this.nativeTypePluginInfo = UniquePtr<RTIXCdrTypePlugin>.New();
                nativeTypePluginInfo.Value.initializeSampleFnc =
                    Marshal.GetFunctionPointerForDelegate(
                        initializeUnmanagedDataDelegate);
                nativeTypePluginInfo.Value.finalizeSampleFnc =
                    Marshal.GetFunctionPointerForDelegate(
                        destroyUnmanagedDataDelegate);

                // This links the type code in both directions: the table records the type code's
                // native handle, and the type code receives the pointer to the plugin info
                // allocated above.
                this.TypeCode = typeCode;
                this.nativeTypePlugin.typeCode =
                    typeCode.Handle.Ptr;
                typeCode.SetTypePlugin(nativeTypePluginInfo.Ptr);
            }

        }

        /// <summary>
        /// The finalizer releases only the plugin info. The unmanaged name string is released by
        /// Dispose alone.
        /// </summary>
        ~TypePluginForwarder()
        {
            nativeTypePluginInfo.Dispose();
        }

        internal NativeTypeCode TypeCode { get; }

        /// <summary>
        /// Exposes the raw pointer CreateDelegates stored in the table, which forwards to
        /// targetTypePlugin.GetSerializedSampleMaxSize. It is zero only if read before
        /// CreateDelegates runs.
        /// </summary>
        internal IntPtr NativeGetSerializedSampleMaxSize
        {
            get
            {
                return nativeTypePlugin.getSerializedSampleMaxSizeFnc;
            }
        }

        /// <summary>
        /// Same pattern as above, forwarding to targetTypePlugin.GetSerializedSampleSize.
        /// </summary>
        internal IntPtr NativeGetSerializedSampleSize
        {
            get
            {
                return nativeTypePlugin.getSerializedSampleSizeFnc;
            }
        }

        /// <summary>
        /// A null name falls back to the constructor's name, so RegisterType(p, null) registers
        /// under typeName. The CString lives only for the call, and the table is passed by readonly
        /// reference. The return code goes to ReturnCode.CheckResult.
        /// </summary>
        internal void RegisterType(
            DDS_DomainParticipant participant, string name)
        {
            using (var cStrTypeName = (CString)(name ?? typeName))
            {
                ReturnCode.CheckResult(
                    DDS_DomainParticipant.register_type(
                        participant,
                        (IntPtr)cStrTypeName,
                        in this.nativeTypePlugin,
                        IntPtr.Zero));
            }
        }

        /// <summary>
        /// Uses the same null-to-typeName fallback as RegisterType. Unregistering therefore needs
        /// the same name argument, or null on both, to match the earlier registration.
        /// </summary>
        internal void UnregisterType(
            DDS_DomainParticipant participant, string name)
        {
            using (var cStrTypeName = (CString)(name ?? typeName))
            {
                ReturnCode.CheckResult(
                    DDS_DomainParticipant.unregister_type(
                        participant, (IntPtr)cStrTypeName));
            }
        }

        /// <summary>
        /// For each of the 25 forwarded operations, this first stores a delegate bound to
        /// targetTypePlugin in its field, then writes that field's function pointer into the
        /// matching table slot. The delegate types declared below fix the native signatures, so
        /// each target method must match them.
        /// </summary>
        private void CreateDelegates()
        {
            onParticipantAttachedDelegate = targetTypePlugin.OnParticipantAttached;
            onParticipantDetachedDelegate = targetTypePlugin.OnParticipantDetached;
            onEndpointAttachedDelegate = targetTypePlugin.OnEndpointAttached;
            onEndpointDetachedDelegate = targetTypePlugin.OnEndpointDetached;
            copySampleDelegate = targetTypePlugin.CopySample;
            createSampleDelegate = targetTypePlugin.CreateSample;
            destroySampleDelegate = targetTypePlugin.DestroySample;
            finalizeOptionalMembersDelegate = targetTypePlugin.FinalizeOptionalMembers;
            getDeserializedSampleMaxSizeDelegate =
                targetTypePlugin.GetDeserializedSampleMaxSize;
            instanceToKeyHashDelegate = targetTypePlugin.InstanceToKeyHash;
            serializedSampleToKeyHashDelegate =
                targetTypePlugin.SerializedSampleToKeyHash;
            serializeDelegate = targetTypePlugin.Serialize;
            deserializeDelegate = targetTypePlugin.Deserialize;
            serializeKeyDelegate = targetTypePlugin.SerializeKey;
            deserializeKeySampleDelegate = targetTypePlugin.DeserializeKeySample;
            deserializeKeyDelegate = targetTypePlugin.DeserializeKey;
            getSampleDelegate = targetTypePlugin.GetSample;
            returnSampleDelegate = targetTypePlugin.ReturnSample;
            getSerializedSampleMaxSizeDelegate =
                targetTypePlugin.GetSerializedSampleMaxSize;
            getSerializedSampleMinSizeDelegate =
                targetTypePlugin.GetSerializedSampleMinSize;
            getSerializedSampleSizeDelegate =
                targetTypePlugin.GetSerializedSampleSize;
            getSerializedKeyMaxSizeDelegate =
                targetTypePlugin.GetSerializedKeyMaxSize;
            getKeyKindDelegate = targetTypePlugin.GetKeyKind;
            getBufferDelegate = targetTypePlugin.GetBuffer;
            returnBufferDelegate = targetTypePlugin.ReturnBuffer;

            // Each pointer is taken from the field assigned above rather than from a fresh
            // delegate, so the object that native code calls is the one this instance keeps alive.
            this.nativeTypePlugin.onParticipantAttached =
                Marshal.GetFunctionPointerForDelegate(onParticipantAttachedDelegate);
            this.nativeTypePlugin.onParticipantDetached =
                Marshal.GetFunctionPointerForDelegate(
                    onParticipantDetachedDelegate);
            this.nativeTypePlugin.onEndpointAttached =
                Marshal.GetFunctionPointerForDelegate(onEndpointAttachedDelegate);
            this.nativeTypePlugin.onEndpointDetached =
                Marshal.GetFunctionPointerForDelegate(
                    onEndpointDetachedDelegate);
            this.nativeTypePlugin.copySampleFnc =
                Marshal.GetFunctionPointerForDelegate(copySampleDelegate);
            this.nativeTypePlugin.createSampleFnc =
                Marshal.GetFunctionPointerForDelegate(createSampleDelegate);
            this.nativeTypePlugin.destroySampleFnc =
                Marshal.GetFunctionPointerForDelegate(destroySampleDelegate);
            this.nativeTypePlugin.finalizeOptionalMembersFnc =
                Marshal.GetFunctionPointerForDelegate(
                    finalizeOptionalMembersDelegate);
            this.nativeTypePlugin.getDeserializedSampleMaxSizeFnc =
                Marshal.GetFunctionPointerForDelegate(
                    getDeserializedSampleMaxSizeDelegate);
            this.nativeTypePlugin.instanceToKeyHashFnc =
                Marshal.GetFunctionPointerForDelegate(instanceToKeyHashDelegate);
            this.nativeTypePlugin.serializedSampleToKeyHashFnc =
                Marshal.GetFunctionPointerForDelegate(
                    serializedSampleToKeyHashDelegate);
            this.nativeTypePlugin.serializeFnc =
                Marshal.GetFunctionPointerForDelegate(serializeDelegate);
            this.nativeTypePlugin.deserializeFnc =
                Marshal.GetFunctionPointerForDelegate(deserializeDelegate);
            this.nativeTypePlugin.serializeKeyFnc =
                Marshal.GetFunctionPointerForDelegate(serializeKeyDelegate);
            this.nativeTypePlugin.deserializeKeySampleFnc =
                Marshal.GetFunctionPointerForDelegate(
                    deserializeKeySampleDelegate);
            this.nativeTypePlugin.deserializeKeyFnc =
                Marshal.GetFunctionPointerForDelegate(deserializeKeyDelegate);
            this.nativeTypePlugin.getSampleFnc =
                Marshal.GetFunctionPointerForDelegate(getSampleDelegate);
            this.nativeTypePlugin.returnSampleFnc =
                Marshal.GetFunctionPointerForDelegate(returnSampleDelegate);
            this.nativeTypePlugin.getSerializedSampleMaxSizeFnc =
                Marshal.GetFunctionPointerForDelegate(
                    getSerializedSampleMaxSizeDelegate);
            this.nativeTypePlugin.getSerializedSampleMinSizeFnc =
                Marshal.GetFunctionPointerForDelegate(
                    getSerializedSampleMinSizeDelegate);
            this.nativeTypePlugin.getSerializedSampleSizeFnc =
                Marshal.GetFunctionPointerForDelegate(
                    getSerializedSampleSizeDelegate);
            this.nativeTypePlugin.getSerializedKeyMaxSizeFnc =
                Marshal.GetFunctionPointerForDelegate(
                    getSerializedKeyMaxSizeDelegate);
            this.nativeTypePlugin.getKeyKindFnc =
                Marshal.GetFunctionPointerForDelegate(getKeyKindDelegate);
            this.nativeTypePlugin.getBuffer =
                Marshal.GetFunctionPointerForDelegate(getBufferDelegate);
            this.nativeTypePlugin.returnBuffer =
                Marshal.GetFunctionPointerForDelegate(returnBufferDelegate);

            // These five conversion slots are set explicitly to null pointers, so native code
            // receives no function for them from this forwarder.
            this.nativeTypePlugin.instanceToKeyFnc = IntPtr.Zero;
            this.nativeTypePlugin.keyToInstanceFnc = IntPtr.Zero;
            this.nativeTypePlugin.getKeyFnc = IntPtr.Zero;
            this.nativeTypePlugin.returnKeyFnc = IntPtr.Zero;
            this.nativeTypePlugin.serializedKeyToKeyHashFnc = IntPtr.Zero;
        }

        /// <summary>
        /// Releases the plugin info and the unmanaged type name. After this, the table's
        /// endpointTypeName points at freed memory, so RegisterType must not be called afterwards.
        /// </summary>
        public void Dispose()
        {
            nativeTypePluginInfo.Dispose();
            global::System.Runtime.InteropServices.Marshal.FreeHGlobal(nativeTypePlugin.endpointTypeName);
        }

        /// <summary>
        /// Every delegate type below is marked Cdecl, so its marshalled pointer uses the C calling
        /// convention. Parameter order and types must match the native slot it is stored in.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate RENLAREXBool CopySampleFunction(
            IntPtr endpointData,
            IntPtr dst,
            IntPtr src);

        /// <summary>
        /// Takes no arguments and returns the new object as a raw pointer; exposed through
        /// NativeCreateDataFunction.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate IntPtr CreateDataFunction();

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate IntPtr CreateSampleFunction(
            IntPtr endpointData);

        /// <summary>
        /// dropSample is passed by ref, so the managed callee can write the flag back into native
        /// memory. The other inputs are raw pointers or RENLAREXBool flags.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate RENLAREXBool DeserializeFunction(
            IntPtr endpointData,
            IntPtr sample,
            ref RENLAREXBool dropSample,
            IntPtr stream,
            RENLAREXBool deserializeEncapsulation,
            RENLAREXBool deserializeSample,
            IntPtr endpointPluginQos);

        /// <summary>
        /// Unlike DeserializeFunction, the drop flag here arrives as a raw IntPtr rather than a
        /// ref, so the callee must handle the pointer itself.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate RENLAREXBool DeserializeKeyFunction(
            IntPtr endpointData,
            IntPtr key,
            IntPtr dropKey,
            IntPtr stream,
            RENLAREXBool deserializeEncapsulation,
            RENLAREXBool deserializeKey,
            IntPtr endpointPluginQos);

        /// <summary>
        /// Has the same shape as DeserializeKeyFunction but without a drop-flag parameter.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate RENLAREXBool DeserializeKeySampleFunction(
            IntPtr endpointData,
            IntPtr key,
            IntPtr stream,
            RENLAREXBool deserializeEncapsulation,
            RENLAREXBool deserializeKey,
            IntPtr endpointPluginQos);

        /// <summary>
        /// Paired with CreateDataFunction and exposed through NativeDestroyDataFunction; it
        /// receives the object to release.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void DestroyDataFunction(IntPtr sample);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void DestroySampleFunction(
            IntPtr endpointData,
            IntPtr sample);

        /// <summary>
        /// Stored as finalizeSampleFnc in the plugin info and returns a RENLAREXBool, unlike
        /// DestroyDataFunction, which returns nothing.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate RENLAREXBool DestroyUnmanagedDataFunction(IntPtr sample);


        /// <summary>
        /// deletePointers is forwarded unchanged to targetTypePlugin.FinalizeOptionalMembers.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void FinalizeOptionalMembersFunction(
            IntPtr endpointData,
            IntPtr sample,
            RENLAREXBool deletePointers);

        /// <summary>
        /// The encapsulation id is a ushort, matching the size and serialize signatures; userData
        /// is passed through as a raw pointer.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate RENLAREXBool GetBufferFunction(
            IntPtr endpointData,
            IntPtr buffer,
            ushort encapsulationId,
            IntPtr userData);

        /// <summary>
        /// Takes only the endpoint data and returns the size as an unsigned 32-bit value.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate uint GetDeserializedSampleMaxSizeFunction(
            IntPtr endpointData);

        /// <summary>
        /// The only forwarded callback with no parameters; it returns a PRESTypePluginKeyKind value
        /// directly.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate PRESTypePluginKeyKind GetKeyKindFunction();

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate IntPtr GetSampleFunction(
            IntPtr endpointData,
            IntPtr handle);

        /// <summary>
        /// The three size functions from here share the leading parameters endpointData,
        /// includeEncapsulation, encapsulationId and size, and each returns uint.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate uint GetSerializedKeyMaxSizeFunction(
            IntPtr endpointData,
            RENLAREXBool includeEncapsulation,
            ushort encapsulationId,
            uint size);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate uint GetSerializedSampleMaxSizeFunction(
            IntPtr endpointData,
            RENLAREXBool includeEncapsulation,
            ushort encapsulationId,
            uint size);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate uint GetSerializedSampleMinSizeFunction(
            IntPtr endpointData,
            RENLAREXBool includeEncapsulation,
            ushort encapsulationId,
            uint size);
        /// <summary>
        /// Adds a trailing sample pointer to the shared size parameters, so the computed size can
        /// depend on the actual sample.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate uint GetSerializedSampleSizeFunction(
            IntPtr endpointData,
            RENLAREXBool includeEncapsulation,
            ushort encapsulationId,
            uint size,
            IntPtr sample);

        /// <summary>
        /// Stored as initializeSampleFnc in the plugin info; both allocation flags arrive as
        /// RENLAREXBool values.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate RENLAREXBool InitializeUnmanagedDataFunction(
            IntPtr sample,
            RENLAREXBool allocatePointers,
            RENLAREXBool allocateMemory);

        /// <summary>
        /// Takes the target key-hash buffer and the sample as raw pointers along with the
        /// encapsulation id.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate RENLAREXBool InstanceToKeyHashFunction(
            IntPtr endpointData,
            IntPtr keyHash,
            IntPtr sample,
            ushort encapsulationId);

        /// <summary>
        /// The returned pointer is handed back to native code as the result of the
        /// endpoint-attached callback.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate IntPtr OnEndpointAttachedCallback(
            IntPtr participantData,
            IntPtr endpointInfo,
            RENLAREXBool topLevelRegistration,
            IntPtr containerPluginContext);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void OnEndpointDetachedCallback(IntPtr endpointData);

        /// <summary>
        /// Also receives the type code as a raw pointer alongside the registration and participant
        /// info.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate IntPtr OnParticipantAttachedCallback(
            IntPtr registrationData,
            IntPtr participantInfo,
            RENLAREXBool topLevelRegistration,
            IntPtr containerPluginContext,
            IntPtr typeCode);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void OnParticipantDetachedCallback(
            IntPtr participantData);

        /// <summary>
        /// Counterpart of GetBufferFunction, receiving the same endpoint data and encapsulation id.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void ReturnBufferFunction(
            IntPtr endpointData,
            IntPtr bufer,
            ushort encapsulationId);

        /// <summary>
        /// Counterpart of GetSampleFunction; the handle parameter is passed through as a raw
        /// pointer.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void ReturnSampleFunction(
            IntPtr endpointData,
            IntPtr sample,
            IntPtr handle);

        /// <summary>
        /// Combines the encapsulation id with separate flags for writing the encapsulation and
        /// writing the sample body.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate RENLAREXBool SerializeFunction(
            IntPtr endpoint_plugin_data,
            IntPtr sample,
            IntPtr stream,
            RENLAREXBool serializeEncapsulation,
            ushort encapsulationId,
            RENLAREXBool serializeSample,
            IntPtr endpointPluginQos);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate RENLAREXBool SerializeKeyFunction(
            IntPtr endpointData,
            IntPtr key,
            IntPtr stream,
            RENLAREXBool serializeEncapsulation,
            ushort encapsulationId,
            RENLAREXBool serializeKey,
            IntPtr endpointPluginQos);

        /// <summary>
        /// Reads from a serialization stream into the keyHash buffer, both passed as raw pointers.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate RENLAREXBool SerializedSampleToKeyHashFunction(
            IntPtr endpointData,
            IntPtr stream,
            IntPtr keyHash,
            RENLAREXBool deserializeEncapsulation,
            IntPtr endpointPluginQos);
    }
}
