/*
 * Bridges managed samples of TManaged to a native interpreted CDR type plugin, whose callbacks
 * arrive through a TypePluginForwarder as the explicit INativeTypePlugin and INativeTypeSupport
 * methods. Samples cross the boundary as GCHandle IntPtrs created by CreateData and freed by
 * DestroyData. Serializing callbacks copy the managed sample into the endpoint's reusable
 * TUnmanaged intermediateSample with ToNative, pin it and pass its address to an interpreted*
 * routine; deserializing callbacks fill that buffer natively and copy it back with FromNative.
 * Attaching a participant builds interpreter programs kept in a global list until detach. Every
 * callback catches exceptions, logs them and returns False, zero or IntPtr.Zero, so none escapes
 * into the native caller.
 */
using System;
using System.Runtime.InteropServices;
using Renlarex.Dds.Domain;
using Renlarex.Dds.NativeInterface.Core;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Dds.Topics;
using Renlarex.Types.Dynamic;
using static Renlarex.Dds.NativeInterface.Generated.DDS_TypeCodeFactory;
using static Renlarex.Dds.NativeInterface.Generated.PRESTypePlugin;
using static Renlarex.Dds.NativeInterface.Generated.PRESTypePluginDefaultEndpointData;
using static Renlarex.Dds.NativeInterface.Generated.PRESTypePluginDefaultParticipantData;
using static Renlarex.Dds.NativeInterface.Generated.PRESTypePluginKeyKind;

namespace Renlarex.Dds.NativeInterface.TypePlugin
{
    /// <summary>
    /// Common base class for interpreted type plugins.
    /// </summary>
    /// <typeparam name="TManaged">Managed data structure that is handled by this type plugin.</typeparam>
    /// <typeparam name="TUnmanaged">
    /// Unmanaged data structure associated with TManaged, which is also specified by this type plugin.
    /// </typeparam>
    public abstract partial class InterpretedTypePlugin<TManaged, TUnmanaged>
        : ITypePlugin, IDisposable, INativeTypePlugin, INativeTypeSupport
        where TManaged : new()
        where TUnmanaged : unmanaged, INativeTopicType<TManaged>
    {
        /// <summary>
        /// Reported by the max-size queries in place of the interpreter's result whenever the
        /// interpreter raises its flag, e.g. an overflow in GetSerializedKeyMaxSize turns any
        /// computed value into 2147482623.
        /// </summary>
        private const int RENLAREX_CDR_MAX_SERIALIZED_SIZE = 2147482623;

        private readonly string typeName;

        // The TypePluginForwarder takes the INativeTypePlugin it is given, and forward
        // the native calls to it without modification.
        private readonly TypePluginForwarder forwarder;

        /// <summary>
        /// Fixed at construction from isKeyed: USER_KEY for keyed types, NO_KEY otherwise, and
        /// handed back unchanged by GetKeyKind.
        /// </summary>
        private readonly PRESTypePluginKeyKind keyKind;

        /// <summary>
        /// True when some array in the type tree has an element that is an alias of another array;
        /// InitializeProgramProperty reads it to turn resolveAlias off.
        /// </summary>
        internal readonly bool disableAliasOptimization;

        /// <summary>
        /// Initialize members backing a new instance of this class given the specified data.
        /// </summary>
        /// <param name="name">The name of the type in question</param>
        /// <param name="isKeyed">Whether or not the type has a key or not as a boolean.</param>
        /// <param name="type">The related DynamicType instance passed in.</param>
        protected InterpretedTypePlugin(string name, bool isKeyed, DynamicType type)
        {
            this.DynamicType = type;
            this.typeName = name;
            this.keyKind = (isKeyed) ? PRES_TYPEPLUGIN_USER_KEY : PRES_TYPEPLUGIN_NO_KEY;
            // The plugin is passed twice, once as the native type plugin and once as the type
            // support, so every native callback lands on the explicit interface members below;
            // type.Native is read here, so a null type fails at this point.
            this.forwarder = new TypePluginForwarder(this, this, type.Native, name);

            // Original issue: since XCDR doesn't support bound arrays of unbounded types, when an
            // array of a struct is passed in the native code generates an internal unbounded alias.
            // The Ifc refers to this alias anywhere the original is used, and some operations like
            // TCF serialization then break.
            // Solution: To prevent that, we set the type code option below to prevent that
            // alias from being generated; instead the base type remains unaliased.

            this.disableAliasOptimization = Renlarex.Types.Dynamic.DynamicType.FindRecursive(type, null, t =>
            {
                // Example: an array whose element is a typedef of an array matches, while an array
                // of structs or an alias of an array outside any array does not; one match
                // anywhere makes FindRecursive return non-null.
                return t is ArrayType at && at.ContentType is AliasType alt && alt.RelatedType is ArrayType;
            }) != null;
        }

        public DynamicType DynamicType { get; }

        /// <inheritdoc/>
        public void RegisterType(Renlarex.Dds.Domain.DomainParticipant participant, string typeName)
        {
            // Registration is done entirely by the forwarder against the participant's native
            // handle; the participant must already have a native entity.
            this.forwarder.RegisterType(participant.Native.Handle, typeName);
        }

        internal void UnregisterType(Renlarex.Dds.Domain.DomainParticipant participant, string typeName)
        {
            // Mirrors RegisterType with the same participant and name used at registration.
            this.forwarder.UnregisterType(participant.Native.Handle, typeName);
        }

        /// <summary>
        /// Helper method ensuring that out setting stays consistent.
        /// </summary>
        /// <param name="programProperty">Structure to be populated with desired settings</param>
        internal void InitializeProgramProperty(
            out RTIXCdrInterpreterProgramsGenProperty programProperty)
        {
            // Starts from the shared defaults so every field of the out struct is assigned;
            // afterwards only resolveAlias may differ between types.
            RTIXCdrInterpreterProgramsGenPropertyExt.Initialize(out programProperty);

            if (disableAliasOptimization)
            {
                programProperty.resolveAlias = RTIXCdrBoolean.False;
            }
        }


        // INativeTypePlugin implementation

        unsafe IntPtr INativeTypePlugin.OnParticipantAttached(
            IntPtr registrationData,
            IntPtr participantInfo,
            Renlarex.Dds.NativeInterface.Helpers.RENLAREXBool topLevelRegistration,
            IntPtr containerPluginContext,
            IntPtr typeCode)
        {
            // Declared outside the try so the catch can release participant data that was created
            // before a later step threw.
            IntPtr participant = IntPtr.Zero;

            try
            {
                // If Create or any later step throws, control reaches the catch with whatever
                // value participant holds by then, possibly still IntPtr.Zero.
                participant = PRESTypePluginDefaultParticipantDataExt.Create(participantInfo);
                Renlarex.Dds.NativeInterface.Helpers.ReturnCode.CheckResult(participant);

                // Uses the same settings path as every other caller, so the programs honour
                // disableAliasOptimization.
                InitializeProgramProperty(out RTIXCdrInterpreterProgramsGenProperty programProperty);

                PRESTypePluginDefaultParticipantData* pPart =
                    (PRESTypePluginDefaultParticipantData*)participant;
                // The programs are built from the forwarder's type code and stored in the
                // participant data, which is where DeleteParticipantData finds them to remove them
                // from the global list again.
                pPart->programs = Renlarex.Dds.NativeInterface.Helpers.ReturnCode.CheckResult(
                    assert_programs_in_global_list(
                        get_instance(),
                        this.forwarder.TypeCode.Handle,
                        in programProperty,
                        127));

                return participant;
            }
            catch (Exception e)
            {
                // Removes any programs already stored and deletes the partial data; a null pointer
                // is ignored, so a failure inside Create is harmless here.
                InterpretedTypePlugin<TManaged, TUnmanaged>.DeleteParticipantData(participant);
                Renlarex.NativeInterface.Config.Log.Error(e, "An exception was thrown");
                // A null result reports the failed attach to the native caller in place of an
                // exception.
                return IntPtr.Zero;
            }
        }

        void INativeTypePlugin.OnParticipantDetached(IntPtr participantData)
        {
            // Releases the programs and participant data built in OnParticipantAttached.
            InterpretedTypePlugin<TManaged, TUnmanaged>.DeleteParticipantData(participantData);
        }

        void INativeTypePlugin.OnEndpointDetached(IntPtr endpointData)
        {
            // Frees both the managed endpoint helper and the native endpoint data.
            InterpretedTypePlugin<TManaged, TUnmanaged>.DeleteEndpointData(endpointData);
        }

        RENLAREXBool INativeTypePlugin.CopySample(IntPtr endpointData, IntPtr dst, IntPtr src)
        {
            // always return False as per PRESTypePluginDefaultEndpointData.c
            return RENLAREXBool.False;
        }

        IntPtr INativeTypePlugin.CreateSample(IntPtr endpointData)
        {
            return PRESTypePluginDefaultEndpointData.createSample(endpointData);
        }

        void INativeTypePlugin.DestroySample(IntPtr endpointData, IntPtr sample)
        {
            PRESTypePluginDefaultEndpointData.deleteSample(endpointData, sample);
        }

        void INativeTypePlugin.FinalizeOptionalMembers(IntPtr endpointData, IntPtr sample,
            RENLAREXBool deletePointers)
        {
            // No-op
        }

        uint INativeTypePlugin.GetDeserializedSampleMaxSize(IntPtr endpointData)
        {
            // always return zero as per PRESTypePluginDefaultEndpointData.c
            return 0U;
        }

        unsafe RENLAREXBool INativeTypePlugin.InstanceToKeyHash(IntPtr endpointData, IntPtr keyHash,
            IntPtr sample, ushort encapsulationId)
        {
            try
            {
                // The native side passes the GCHandle IntPtr made by CreateData, so the handle's
                // target is the managed sample itself.
                GCHandle managedSampleHandle = GCHandle.FromIntPtr(sample);
                TManaged managedSample = (TManaged)managedSampleHandle.Target;

                DotnetEndpointData epd = DotnetEndpointData.GetData(endpointData);
                // Only key fields are converted, since the key hash is derived from the key alone;
                // the same intermediate buffer is overwritten by every call on this endpoint.
                epd.intermediateSample.ToNative(managedSample, keysOnly: true);
                // intermediateSample lives inside a managed object the GC may move, so it is
                // pinned, and its address stays valid only within this block.
                fixed (TUnmanaged* unmanagedPtr = &epd.intermediateSample)
                {
                    return interpretedInstanceToKeyHash(endpointData, keyHash,
                        (IntPtr)unmanagedPtr, encapsulationId);
                }
            }
            catch (Exception e)
            {
                Renlarex.NativeInterface.Config.Log.Error(e, "An exception was thrown");
                return RENLAREXBool.False;
            }
        }

        unsafe RENLAREXBool INativeTypePlugin.SerializedSampleToKeyHash(IntPtr endpointData,
            IntPtr stream, IntPtr keyHash, RENLAREXBool deserializeEncapsulation,
            IntPtr endpointPluginQos)
        {
            try
            {
                // No managed sample is involved: the key is decoded from the stream into the
                // intermediate buffer and hashed straight from there.
                DotnetEndpointData epd = DotnetEndpointData.GetData(endpointData);
                fixed (TUnmanaged* unmanagedPtr = &epd.intermediateSample)
                {
                    ReturnCode.CheckResult(interpretedSerializedSampleToKey(endpointData,
                        (IntPtr)unmanagedPtr, stream, deserializeEncapsulation, RENLAREXBool.True,
                        endpointPluginQos));

                    // The hash call needs an encapsulation id and this callback receives none, so
                    // it is taken from the stream's encapsulation kind after the key has been
                    // read.
                    RENLAREXCdrStream* cdrStream = (RENLAREXCdrStream*)stream;
                    ReturnCode.CheckResult(interpretedInstanceToKeyHash(endpointData,
                        keyHash, (IntPtr)unmanagedPtr, cdrStream->_encapsulationKind));
                }

                // Reached only after both native steps have gone through CheckResult; any
                // exception on the way is turned into False by the catch.
                return RENLAREXBool.True;
            }
            catch (Exception e)
            {
                Renlarex.NativeInterface.Config.Log.Error(e, "An exception was thrown");
                return RENLAREXBool.False;
            }
        }

        unsafe RENLAREXBool INativeTypePlugin.Serialize(IntPtr endpointData, IntPtr sample,
            IntPtr stream, RENLAREXBool serializeEncapsulation, ushort encapsulationId,
            RENLAREXBool serializeSample, IntPtr endpointPluginQos)
        {
            try
            {
                // With no sample body requested, the managed handle is never resolved and the
                // native routine receives IntPtr.Zero as the sample.
                if (serializeSample == RENLAREXBool.False)
                {
                    return interpretedSerialize(
                        endpointData,
                        IntPtr.Zero,
                        stream,
                        serializeEncapsulation,
                        encapsulationId,
                        serializeSample,
                        endpointPluginQos);
                }

                GCHandle managedSampleHandle = GCHandle.FromIntPtr(sample);
                TManaged managedSample = (TManaged)managedSampleHandle.Target;

                DotnetEndpointData epd = DotnetEndpointData.GetData(endpointData);
                // The full sample is converted here, unlike the key paths which pass keysOnly:
                // true.
                epd.intermediateSample.ToNative(managedSample, keysOnly: false);
                fixed (TUnmanaged* unmanagedPtr = &epd.intermediateSample)
                {
                    return interpretedSerialize(
                        endpointData,
                        (IntPtr)unmanagedPtr,
                        stream,
                        serializeEncapsulation,
                        encapsulationId,
                        serializeSample,
                        endpointPluginQos);
                }
            }
            catch (Exception e)
            {
                Renlarex.NativeInterface.Config.Log.Error(e, "An exception was thrown");
                return RENLAREXBool.False;
            }
        }

        unsafe RENLAREXBool INativeTypePlugin.SerializeKey(IntPtr endpointData, IntPtr key,
            IntPtr stream, RENLAREXBool serializeEncapsulation, ushort encapsulationId,
            RENLAREXBool serializeKey, IntPtr endpointPluginQos)
        {
            try
            {
                // The key argument is a handle to a whole TManaged object, of which only the key
                // fields are copied out.
                GCHandle managedSampleHandle = GCHandle.FromIntPtr(key);
                TManaged managedSample = (TManaged)managedSampleHandle.Target;

                DotnetEndpointData epd = DotnetEndpointData.GetData(endpointData);
                epd.intermediateSample.ToNative(managedSample, keysOnly: true);
                fixed (TUnmanaged* unmanagedPtr = &epd.intermediateSample)
                {
                    return interpretedSerializeKey(
                        endpointData,
                        (IntPtr)unmanagedPtr,
                        stream,
                        serializeEncapsulation,
                        encapsulationId,
                        serializeKey,
                        endpointPluginQos);
                }
            }
            catch (Exception e)
            {
                Renlarex.NativeInterface.Config.Log.Error(e, "An exception was thrown");
                return RENLAREXBool.False;
            }
        }

        unsafe RENLAREXBool INativeTypePlugin.DeserializeKeySample(IntPtr endpointData,
            IntPtr key, IntPtr stream, RENLAREXBool deserializeEncapsulation,
            RENLAREXBool deserializeKey, IntPtr endpointPluginQos)
        {
            try
            {
                DotnetEndpointData epd = DotnetEndpointData.GetData(endpointData);

                fixed (TUnmanaged* unmanagedPtr = &epd.intermediateSample)
                {
                    // The native routine first decodes the key into the pinned intermediate
                    // buffer; the managed object is touched only after that succeeds.
                    var result =
                        interpretedDeserializeKey(
                            endpointData, (IntPtr)unmanagedPtr,
                            stream, deserializeEncapsulation,
                            deserializeKey, endpointPluginQos);

                    if (result == RENLAREXBool.False)
                    {
                        // On a native failure the method returns before the key handle is
                        // resolved, so the managed key object is left as it was.
                        return RENLAREXBool.False;
                    }
                }

                GCHandle managedSampleHandle = GCHandle.FromIntPtr(key);
                TManaged managedSample = (TManaged)managedSampleHandle.Target;
                // Copies the decoded key fields back into the managed object behind the key
                // handle.
                epd.intermediateSample.FromNative(managedSample, keysOnly: true);
                return RENLAREXBool.True;
            }
            catch (Exception e)
            {
                Renlarex.NativeInterface.Config.Log.Error(e, "An exception was thrown");
                return RENLAREXBool.False;
            }
        }

        unsafe RENLAREXBool INativeTypePlugin.DeserializeKey(IntPtr endpointData,
            IntPtr keyPtrPtr, IntPtr dropKey, IntPtr stream,
            RENLAREXBool deserializeEncapsulation,
            RENLAREXBool deserializeKey, IntPtr endpointPluginQos)
        {
            try
            {
                DotnetEndpointData epd = DotnetEndpointData.GetData(endpointData);

                fixed (TUnmanaged* unmanagedPtr = &epd.intermediateSample)
                {
                    var result =
                        interpretedDeserializeKey(
                            endpointData, (IntPtr)unmanagedPtr,
                            stream, deserializeEncapsulation,
                            deserializeKey, endpointPluginQos);

                    if (result == RENLAREXBool.False)
                    {
                        return RENLAREXBool.False;
                    }
                }

                // Unlike DeserializeKeySample, this callback gets a pointer to the handle, so the
                // handle IntPtr is read from that location first.
                GCHandle managedSampleHandle =
                    GCHandle.FromIntPtr(Marshal.PtrToStructure<IntPtr>(keyPtrPtr));
                TManaged managedSample = (TManaged)managedSampleHandle.Target;
                epd.intermediateSample.FromNative(managedSample, keysOnly: true);
                return RENLAREXBool.True;
            }
            catch (Exception e)
            {
                Renlarex.NativeInterface.Config.Log.Error(e, "An exception was thrown");
                return RENLAREXBool.False;
            }
        }

        IntPtr INativeTypePlugin.GetSample(IntPtr endpointData, IntPtr handle)
        {
            // Sample loans and returns go straight to the default endpoint data implementation.
            return PRESTypePluginDefaultEndpointData.getSample(endpointData, handle);
        }

        void INativeTypePlugin.ReturnSample(IntPtr endpointData, IntPtr sample, IntPtr handle)
        {
            PRESTypePluginDefaultEndpointData.returnSample(endpointData, sample, handle);
        }

        uint INativeTypePlugin.GetSerializedSampleMaxSize(IntPtr endpointData,
            RENLAREXBool includeEncapsulation, ushort encapsulationId, uint currentAlignment)
        {
            // The interpreter sets this flag when no finite maximum applies; in that case
            // 2147482623 is returned rather than the computed value.
            RENLAREXBool unused = RENLAREXBool.False;
            uint result = interpretedGetSerializedSampleMaxSize(endpointData, ref unused,
                includeEncapsulation, encapsulationId, currentAlignment);

            if (unused == RENLAREXBool.True)
            {
                result = RENLAREX_CDR_MAX_SERIALIZED_SIZE;
            }

            return result;
        }

        uint INativeTypePlugin.GetSerializedSampleMinSize(IntPtr endpointData,
            RENLAREXBool includeEncapsulation, ushort encapsulationId, uint currentAlignment)
        {
            // Passed straight through: no flag is involved here, so the interpreter's value is
            // returned unchanged.
            return interpretedGetSerializedSampleMinSize(endpointData, includeEncapsulation,
                encapsulationId, currentAlignment);
        }

        unsafe uint INativeTypePlugin.GetSerializedSampleSize(IntPtr endpointData,
            RENLAREXBool includeEncapsulation, ushort encapsulationId, uint currentAlignment,
            IntPtr sample)
        {
            try
            {
                GCHandle managedSampleHandle = GCHandle.FromIntPtr(sample);
                TManaged managedSample = (TManaged)managedSampleHandle.Target;

                DotnetEndpointData epd = DotnetEndpointData.GetData(endpointData);
                // The size is measured on the native copy, so the whole managed sample is
                // converted first, just as in Serialize.
                epd.intermediateSample.ToNative(managedSample, keysOnly: false);
                fixed (TUnmanaged* unmanagedPtr = &epd.intermediateSample)
                {
                    return interpretedGetSerializedSampleSize(endpointData,
                        includeEncapsulation, encapsulationId, currentAlignment,
                        (IntPtr)unmanagedPtr);
                }
            }
            catch (Exception e)
            {
                Renlarex.NativeInterface.Config.Log.Error(e, "An exception was thrown");
                // Zero is the failure value here because this callback returns a size, not a
                // boolean.
                return 0U;
            }
        }

        uint INativeTypePlugin.GetSerializedKeyMaxSize(IntPtr endpointData,
            RENLAREXBool includeEncapsulation, ushort encapsulationId, uint currentAlignment)
        {
            RENLAREXBool isOverflow = RENLAREXBool.False;
            // Same overflow handling as the sample maximum: a raised flag replaces the result with
            // the constant.
            uint result = interpretedGetSerializedKeyMaxSize(
                endpointData, ref isOverflow, includeEncapsulation,
                encapsulationId, currentAlignment);

            if (isOverflow == RENLAREXBool.True)
            {
                result = RENLAREX_CDR_MAX_SERIALIZED_SIZE;
            }

            return result;
        }

        uint INativeTypePlugin.GetSerializedKeyMaxSizeForKeyhash(IntPtr endpointData,
            ushort encapsulationId, uint currentAlignment)
        {
            RENLAREXBool isOverflow = RENLAREXBool.False;
            // Same flag pattern applied to the key size used for key hashing.
            uint result = interpretedGetSerializedKeyMaxSizeForKeyhash(endpointData,
                ref isOverflow, encapsulationId, currentAlignment);

            if (isOverflow == RENLAREXBool.True)
            {
                result = RENLAREX_CDR_MAX_SERIALIZED_SIZE;
            }

            return result;
        }

        PRESTypePluginKeyKind INativeTypePlugin.GetKeyKind()
        {
            return this.keyKind;
        }

        RENLAREXBool INativeTypePlugin.GetBuffer(IntPtr endpointData, IntPtr buffer,
            ushort encapsulationId, IntPtr userData)
        {
            // Buffer management is left to the default endpoint data.
            return PRESTypePluginDefaultEndpointData.getBuffer(endpointData, buffer,
                encapsulationId, userData);
        }

        void INativeTypePlugin.ReturnBuffer(IntPtr endpointData, IntPtr buffer,
            ushort encapsulationId)
        {
            PRESTypePluginDefaultEndpointData.returnBuffer(endpointData, buffer,
                encapsulationId);
        }
        
        // INativeTypeSupport implementation

        IntPtr INativeTypeSupport.CreateData()
        {
            try
            {
                // Each sample handed to the native side is a normal GCHandle to a fresh TManaged,
                // the form the callbacks above expect; it stays alive until DestroyData frees it.
                return (IntPtr)GCHandle.Alloc(Activator.CreateInstance<TManaged>());
            }
            catch (Exception e)
            {
                Renlarex.NativeInterface.Config.Log.Error(e, "An exception was thrown");
                return IntPtr.Zero;
            }
        }

        void INativeTypeSupport.DestroyData(IntPtr sample)
        {
            try
            {
                // A null sample is ignored, so destroying a sample whose creation failed does
                // nothing.
                if (sample == IntPtr.Zero)
                {
                    return;
                }
                GCHandle handle = GCHandle.FromIntPtr(sample);
                handle.Free();
            }
            catch (Exception e)
            {
                Renlarex.NativeInterface.Config.Log.Error(e, "An exception was thrown");
            }
        }

        RENLAREXBool INativeTypeSupport.InitializeUnmanagedData(IntPtr samplePtr, RENLAREXBool allocatePointers, RENLAREXBool allocateMemory)
        {
            try
            {
                // The native memory at samplePtr is treated as a TUnmanaged in place, and the two
                // native flags become booleans for Initialize.
                Ref<TUnmanaged>.PtrToRef(samplePtr).Initialize(
                    allocatePointers == RENLAREXBool.True, allocateMemory == RENLAREXBool.True);
                return RENLAREXBool.True;
            }
            catch(Exception e)
            {
                Renlarex.NativeInterface.Config.Log.Error(e, "An exception was thrown");
                return RENLAREXBool.False;
            }
        }

        RENLAREXBool INativeTypeSupport.DestroyUnmanagedData(IntPtr samplePtr)
        {
            try
            {
                // optionalsOnly: false releases every member's memory, not only the optional ones.
                Ref<TUnmanaged>.PtrToRef(samplePtr).Destroy(optionalsOnly: false);
                return RENLAREXBool.True;
            }
            catch (Exception e)
            {
                Renlarex.NativeInterface.Config.Log.Error(e, "An exception was thrown");
                return RENLAREXBool.False;
            }
        }

        // Helpers

        private static unsafe void DeleteParticipantData(IntPtr participantData)
        {
            // Tolerates null so the attach failure path can call it whether or not Create
            // succeeded.
            if (participantData == IntPtr.Zero)
            {
                return;
            }

            PRESTypePluginDefaultParticipantData *pPart =
                (PRESTypePluginDefaultParticipantData*)participantData;
            // Programs are removed from the global list and cleared before the data is deleted;
            // data whose programs were never assigned skips this step.
            if (pPart->programs != IntPtr.Zero)
            {
                remove_programs_from_global_list(get_instance(), pPart->programs);
                pPart->programs = IntPtr.Zero;
            }

            PRESTypePluginDefaultParticipantData.delete(participantData);
        }

        private static void DeleteEndpointData(IntPtr edPtr)
        {
            // DotnetEndpointData.Free runs first because it finds its handle through edPtr, which
            // is no longer usable once delete releases the native endpoint data.
            if (edPtr != IntPtr.Zero)
            {
                DotnetEndpointData.Free(edPtr);
                PRESTypePluginDefaultEndpointData.delete(edPtr);
            }
        }

        /// <inheritdoc/>
        public void Dispose()
        {
            // Only the forwarder holds anything to release; the null-conditional tolerates a
            // forwarder that was never set.
            this.forwarder?.Dispose();
        }

        /// <summary>
        /// Handle to the DotNetData structure.
        /// </summary>
        ///
        /// <remarks>
        /// The purpose of this class is simply to ensure the struct is always used
        /// properly.
        /// </remarks>
        internal sealed partial class DotnetEndpointData
        {
            // Constructor (private)
            private DotnetEndpointData()
            {
                // Pointers and memory are allocated up front so the buffer can be filled by
                // ToNative or pinned on the first callback.
                this.intermediateSample.Initialize(true, true);
            }

            internal static IntPtr Create()
            {
                // The normal GCHandle keeps the helper alive until Free; the returned IntPtr is
                // the value GetPtr later yields.
                return (IntPtr)GCHandle.Alloc(new DotnetEndpointData());
            }

            internal static void Free(IntPtr pluginEpd)
            {
                // Taken by ref so clearing it below also clears the stored slot, which makes a
                // second Free return early.
                ref IntPtr ptr = ref DotnetEndpointData.GetPtr(pluginEpd);

                if (ptr == IntPtr.Zero)
                {
                    // already freed
                    return;
                }

                // The slot is cleared before Free and Destroy run, so if either throws, a later
                // call will not attempt to free the same handle again.
                GCHandle handle = GCHandle.FromIntPtr(ptr);
                
                // always mark as null before freeing is attempted
                ptr = IntPtr.Zero;

                // Free the unmanaged pointers
                DotnetEndpointData dnEpd = (DotnetEndpointData)handle.Target;
                // Target is read into dnEpd before the handle is freed, so the object stays
                // reachable for Destroy on the next line.
                handle.Free();
                dnEpd.intermediateSample.Destroy(optionalsOnly: false);
            }

            internal static DotnetEndpointData GetData(IntPtr pluginEpd)
            {
                // There is no null check: after Free the stored pointer is IntPtr.Zero and
                // GCHandle.FromIntPtr throws, which the calling callbacks catch and log.
                return (DotnetEndpointData)GCHandle.FromIntPtr(
                    DotnetEndpointData.GetPtr(pluginEpd)).Target;
            }

            // Marked as "internal" so it is visible across the plugin assembly.
            internal TUnmanaged intermediateSample;
        }
    }

    /// <summary>
    /// Holds the one default configuration for interpreter program generation shared by every
    /// interpreted plugin.
    /// </summary>
    internal static class RTIXCdrInterpreterProgramsGenPropertyExt
    {
        /// <summary>
        /// Every field is assigned, as the out parameter requires; program generation is turned on
        /// for both encapsulation versions, both byte orders, and both full and key-only samples.
        /// </summary>
        internal static void Initialize(out RTIXCdrInterpreterProgramsGenProperty p)
        {
            p.generateV1Encapsulation = RTIXCdrBoolean.True;
            p.generateV2Encapsulation = RTIXCdrBoolean.True;
            p.generateLittleEndian = RTIXCdrBoolean.True;
            p.generateBigEndian = RTIXCdrBoolean.True;
            p.generateWithAllFields = RTIXCdrBoolean.True;
            p.generateWithOnlyKeyFields = RTIXCdrBoolean.True;
            // The default resolves aliases; InterpretedTypePlugin.InitializeProgramProperty turns
            // this off for types whose arrays hold aliases of arrays.
            p.resolveAlias = RTIXCdrBoolean.True;
            p.optimizeEnum = RTIXCdrBoolean.True;
            p.inlineStruct = RTIXCdrBoolean.True;
            p.inlineSequence = RTIXCdrBoolean.True;
            p.forceDependentPrograms = RTIXCdrBoolean.False;
            p.disableMustUnderstandOnSentinel = RTIXCdrBoolean.False;
            p.serializeSentinelOnBase = RTIXCdrBoolean.False;
            // Matches the platform's pointer size, e.g. 8 in a 64-bit process and 4 in a 32-bit
            // one.
            p.externalReferenceSize = (ushort)IntPtr.Size;
            p.getExternalRefPointerFcn = IntPtr.Zero;
            p.unboundedSize = int.MaxValue;
        }
    }
}
