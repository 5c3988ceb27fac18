// Missing piece of the vendored DDS library: the endpoint-attach and sample-deserialize
// callbacks of InterpretedTypePlugin, and the slot of the endpoint data that holds the managed
// per-endpoint state. They follow the participant-attach and key-deserialize callbacks of
// Interpreted.cs.
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using static Renlarex.Dds.NativeInterface.Generated.PRESTypePlugin;

namespace Renlarex.Dds.NativeInterface.TypePlugin
{
    public abstract partial class InterpretedTypePlugin<TManaged, TUnmanaged>
    {
        IntPtr INativeTypePlugin.OnEndpointAttached(
            IntPtr participantData,
            IntPtr endpointInfo,
            RENLAREXBool topLevelRegistration,
            IntPtr containerPluginContext)
        {
            IntPtr endpointData = IntPtr.Zero;

            try
            {
                // Samples are created through the type support, so no sample functions are given
                // to the default endpoint data.
                endpointData = ReturnCode.CheckResult(PRESTypePluginDefaultEndpointDataExt.Create(
                    participantData,
                    endpointInfo,
                    IntPtr.Zero,
                    IntPtr.Zero,
                    IntPtr.Zero,
                    IntPtr.Zero));

                // The managed per-endpoint state is released again in OnEndpointDetached.
                DotnetEndpointData.GetPtr(endpointData) = DotnetEndpointData.Create();
                return endpointData;
            }
            catch (Exception e)
            {
                // No exception may cross back into native code.
                InterpretedTypePlugin<TManaged, TUnmanaged>.DeleteEndpointData(endpointData);
                Renlarex.NativeInterface.Config.Log.Error(e, "An exception was thrown");
                return IntPtr.Zero;
            }
        }

        unsafe RENLAREXBool INativeTypePlugin.Deserialize(IntPtr endpointData,
            IntPtr sample, ref RENLAREXBool dropSample, IntPtr stream,
            RENLAREXBool deserializeEncapsulation, RENLAREXBool deserializeSample,
            IntPtr endpointPluginQos)
        {
            try
            {
                DotnetEndpointData epd = DotnetEndpointData.GetData(endpointData);

                fixed (TUnmanaged* unmanagedPtr = &epd.intermediateSample)
                {
                    var result = interpretedDeserialize(
                        endpointData, (IntPtr)unmanagedPtr,
                        stream, deserializeEncapsulation,
                        deserializeSample, endpointPluginQos);

                    // On failure the managed sample is left untouched.
                    if (result == RENLAREXBool.False)
                    {
                        return RENLAREXBool.False;
                    }
                }

                // Only the encapsulation header was read; there is no body to copy out.
                if (deserializeSample == RENLAREXBool.False)
                {
                    return RENLAREXBool.True;
                }

                GCHandle managedSampleHandle = GCHandle.FromIntPtr(sample);
                TManaged managedSample = (TManaged)managedSampleHandle.Target;
                epd.intermediateSample.FromNative(managedSample, false);
                return RENLAREXBool.True;
            }
            catch (Exception e)
            {
                Renlarex.NativeInterface.Config.Log.Error(e, "An exception was thrown");
                return RENLAREXBool.False;
            }
        }

        internal sealed partial class DotnetEndpointData
        {
            /// <summary>
            /// The slot of the native endpoint data that holds the GCHandle of this object.
            /// </summary>
            internal static unsafe ref IntPtr GetPtr(IntPtr pluginEpd)
            {
                return ref Unsafe.AsRef<PRESTypePluginDefaultEndpointData>((void*)pluginEpd)._dotnetPluginData;
            }
        }
    }
}
