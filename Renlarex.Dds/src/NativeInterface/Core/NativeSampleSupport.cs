/*
 * Picks, by sample type T, two matching strategies: one turns a managed sample into a native
 * pointer, and one turns that pointer back into a managed object. DynamicData passes its own
 * native pointer directly. A string is wrapped in StringTopicType and reached through a GCHandle.
 * Any other type is reached through a GCHandle to the object itself. Built-in topic types convert
 * native data through the ToManaged functions and reject the managed-to-native direction.
 */
namespace Renlarex.Dds.NativeInterface.Core
{
using System;
using System.Runtime.InteropServices;
using Renlarex.Dds.Core;
using Renlarex.Dds.Domain;
using Renlarex.Dds.Typed;
using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Dds.NativeInterface.Typed;
using Renlarex.Dds.Topics;
using Renlarex.Types.Builtin;
using Renlarex.Types.Dynamic;

/// <summary>
/// The pointer given to native code is the GCHandle itself, not the object's address. The default
/// delegate in GetManagedSampleProvider decodes it with GCHandle.FromIntPtr. Each handle from
/// GetHandle must go through ReleaseHandle once so it is freed.
/// </summary>
internal class DefaultSampleHandleProvider : INativeSampleHandleProvider
{
    public NativeSampleHandle GetHandle(object sample)
    {
        var result = new NativeSampleHandle();
        result.gcHandle = GCHandle.Alloc(sample);
        result.samplePtr = (IntPtr)result.gcHandle;
        return result;
    }

    public void ReleaseHandle(NativeSampleHandle handle)
    {
        handle.gcHandle.Free();
    }
}

internal class StringSampleHandleProvider : INativeSampleHandleProvider
{
    public NativeSampleHandle GetHandle(object sample)
    {
        var result = new NativeSampleHandle();
        // Casts the string to StringTopicType and allocates the handle to that wrapper. The
        // matching delegate casts the target back to string.
        result.gcHandle = GCHandle.Alloc((StringTopicType) ((string) sample));
        result.samplePtr = (IntPtr)result.gcHandle;
        return result;
    }

    public void ReleaseHandle(NativeSampleHandle handle)
    {
        handle.gcHandle.Free();
    }
}

internal class DynamicDataSampleHandleProvider : INativeSampleHandleProvider
{
    public NativeSampleHandle GetHandle(object sample)
    {
        var result = new NativeSampleHandle();
        // No GCHandle is allocated here: the pointer is the DynamicData's existing native handle.
        // That is why ReleaseHandle has nothing to free.
        result.samplePtr = (((DynamicData)(sample)).Native.Handle.Ptr);
        return result;
    }

    public void ReleaseHandle(NativeSampleHandle a)
    {
        // Nothing to do
    }
}

internal class BuiltinTopicSampleHandleProvider<T> : INativeSampleHandleProvider
{
    public NativeSampleHandle GetHandle(object sample)
    {
        // Every call throws, naming T in the message, so built-in topic samples can't be turned
        // into native handles.
        throw new NotSupportedException("The built-in DataReader<" + typeof(T).Name + "> doesn't support this operation");
    }

    public void ReleaseHandle(NativeSampleHandle a)
    {
        // Nothing to do
    }
}

/// <summary>
/// Provides support for Sample objects, in particular for conversion native samples
/// to managed ones.
/// </summary>
internal static partial class NativeSampleSupport
{
    /// <summary>
    /// The checks compare exact types. Any T other than DynamicData or string falls to the GCHandle
    /// default. Use this together with GetManagedSampleProvider for the same T, because each handle
    /// format is decoded only by its matching delegate.
    /// </summary>
    internal static INativeSampleHandleProvider GetNativeSampleHandleProvider<T>()
    {
        if (typeof(T) == typeof(DynamicData))
        {
            return new DynamicDataSampleHandleProvider();
        }

        if (typeof(T) == typeof(string))
        {
            return new StringSampleHandleProvider();
        }

        return new DefaultSampleHandleProvider();
    }

    internal static ManagedSampleProvider GetManagedSampleProvider<T>()
    {
        if (typeof(T) == typeof(DynamicData))
        {
            return new ManagedSampleProvider(
                delegate(IntPtr nativeSample) {
                    return new DynamicData(nativeSample);
                });
        }

        if (typeof(T) == typeof(string))
        {
            return new ManagedSampleProvider(
                delegate(IntPtr nativeSample) {
                    GCHandle gcHandle = GCHandle.FromIntPtr(nativeSample);
                    return (string) ((StringTopicType) gcHandle.Target);
                });
        }

        // Returns the handle's target as an object without freeing the handle. Freeing is left to
        // ReleaseHandle.
        return new ManagedSampleProvider(
            delegate(IntPtr nativeSample) {
                GCHandle gcHandle = GCHandle.FromIntPtr(nativeSample);
                return gcHandle.Target;
            });
    }

    internal static INativeSampleHandleProvider
    GetBuiltinTopicNativeSampleHandleProvider<T>()
    {
        return new BuiltinTopicSampleHandleProvider<T>();
    }

    /// <summary>
    /// Only four built-in topic data types are accepted. Any other T throws
    /// InvalidOperationException when the provider is requested, before any sample is converted.
    /// </summary>
    internal static ManagedSampleProvider GetBuiltinTopicManagedSampleProvider<T>()
    {
        if (typeof(T) == typeof(SubscriptionBuiltinTopicData))
        {
            return new ManagedSampleProvider(
                nativeSample => ToManagedSubscriptionData(nativeSample));
        }

        if (typeof(T) == typeof(PublicationBuiltinTopicData))
        {
            return new ManagedSampleProvider(
                nativeSample => ToManagedPublicationData(nativeSample));
        }

        if (typeof(T) == typeof(TopicBuiltinTopicData))
        {
            return new ManagedSampleProvider(
                nativeSample => ToManagedTopicData(nativeSample));
        }

        if (typeof(T) == typeof(ParticipantBuiltinTopicData))
        {
            return new ManagedSampleProvider(
                nativeSample => ToManagedParticipantData(nativeSample));
        }

        throw new InvalidOperationException(String.Format(
            "Expected a built-in topic-type, but received type {0}", typeof(T)));
    }
}
} // End namespace
