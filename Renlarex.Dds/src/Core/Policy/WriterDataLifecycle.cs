using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using System;
using Omg.Dds.Core;
using Omg.Dds.Core.Policy;
using Renlarex.Dds.Publication;

namespace Renlarex.Dds.Core.Policy
{
public partial class WriterDataLifecycleBuilder
{
    /// <summary>
    /// Starts false in a builder from the parameterless constructor, while the property
    /// documentation gives true as the default; start from Default.With(...) to keep that.
    /// </summary>
    public bool AutodisposeUnregisteredInstances {get;set;}
    public Duration AutopurgeUnregisteredInstancesDelay {get;set;}
    public Duration AutopurgeDisposedInstancesDelay {get;set;}
    public WriterDataLifecycleBuilder()
    {}
}

/// <summary>
/// Controls the behavior of the DataWriter with regard to the lifecycle
/// of the data instances it manages.
/// </summary>
[Changeable(ChangeableWhen.AnyTime)]
public sealed class WriterDataLifecycle
    : IEquatable<WriterDataLifecycle>
{

    /// <summary>
    /// Specifies whether or not the DataWriter will automatically dispose
    /// an instance each time it is <see cref="IDataWriter{T}.Unregister{TCheckedInstanceHandle}(T, TCheckedInstanceHandle)"/>ed.
    ///
    /// True indicates that the DataWriter will dispose the instance automatically
    /// as part of the unregister-instance operation. False indicates otherwise.
    /// Whether or not to enable automatic disposition depends on the
    /// application during run-time. In RENLAREX Connext, you enable automatic
    /// disposition by default and change autodispose to false only if
    /// the application controls it and has a good reason to manually
    /// dispose the instances.
    /// </summary>
    /// For best performance as well as consistent behavior across different
    /// edge cases, AutodisposeUnregisteredInstances should always be set to true.
    /// If users would like the unregister to clear the stored sample from RENLAREX
    /// Routing Service durable samples, dispose should be called on that instance.
    ///
    /// Default: true
    public bool AutodisposeUnregisteredInstances { get;}

    /// <summary>
    /// The time after an instance is unregistered to automatically purge
    /// an instance. This setting for this policy in a DataReader will
    /// be used when all subscribers have called DataReader::take on
    /// the sample containing the unregister action (or read calls if batching
    /// is enabled).
    /// </summary>
    public Duration AutopurgeUnregisteredInstancesDelay { get;}

    /// <summary>
    /// The time after an instance is disposed to automatically purge an
    /// instance. This setting will be used either in a DataWriter when 
    /// IDataWriter.DisposeInstance() is called or in a DataReader when
    /// all subscribers have called DataReader.Take() on the sample containing
    /// the dispose action (or DataReader.Read() if batching is enabled).
    /// </summary>
    public Duration AutopurgeDisposedInstancesDelay { get;}

    /// <summary>
    /// Gets the default <see cref="WriterDataLifecycle"/>.
    ///
    /// This policy is mutable; it can be changed after a call to 
    /// <see cref="IDataWriter.SetQos(DataWriterQos)"/>.
    /// </summary>
    public static WriterDataLifecycle Default
    {
        // Delegates to the data writer QoS default on each read.
        get => DataWriterQos.Default.WriterDataLifecycle;
    }

    internal WriterDataLifecycle(WriterDataLifecycleBuilder data)
    {
        AutodisposeUnregisteredInstances = data.AutodisposeUnregisteredInstances;
        AutopurgeUnregisteredInstancesDelay = data.AutopurgeUnregisteredInstancesDelay;
        AutopurgeDisposedInstancesDelay = data.AutopurgeDisposedInstancesDelay;
    }

    internal WriterDataLifecycle(
        ref DDS_WriterDataLifecycleQosPolicy native)
    {
        AutodisposeUnregisteredInstances = GlobalHelpers.FromNative(native.autodispose_unregistered_instances);
        // Both delays are converted by GlobalHelpers from their native fields; the flag above goes
        // through GlobalHelpers too.
        AutopurgeUnregisteredInstancesDelay = GlobalHelpers.FromNative(native.autopurge_unregistered_instances_delay);
        AutopurgeDisposedInstancesDelay = GlobalHelpers.FromNative(native.autopurge_disposed_instances_delay);
    }

    /// <summary>
    /// Returns a modified copy of this QosPolicy by applying a
    /// build action. For example:
    /// <code>
    /// var copyThenModified = original.With(builder => builder.Member = member);
    /// </code>
    /// </summary>
    /// <param name="build">
    /// An action that will be applied to a builder object used to construct
    /// the copy.
    /// </param>
    public WriterDataLifecycle With(
        Action<WriterDataLifecycleBuilder> build)
    {
        // Seeded from this instance; only what the action sets changes, and this instance stays as
        // it was.
        var builder = new WriterDataLifecycleBuilder(this);
        build(builder);
        return builder.Build();
    }

    internal void ToNative(ref DDS_WriterDataLifecycleQosPolicy native)
    {
        // The flag is assigned from a returned value, while each delay is written into its native
        // field through a ref.
        native.autodispose_unregistered_instances = GlobalHelpers.ToNative(AutodisposeUnregisteredInstances);
        GlobalHelpers.ToNative(AutopurgeUnregisteredInstancesDelay, ref native.autopurge_unregistered_instances_delay);
        GlobalHelpers.ToNative(AutopurgeDisposedInstancesDelay, ref native.autopurge_disposed_instances_delay);
    }

    /// <summary/>
    public override int GetHashCode()
    {
        var hash = new HashCode();
        // The two delays contribute Duration.GetHashCode, which has to agree with the
        // Duration.Equals used in Equals below for equal policies to hash alike.
        hash.Add(AutodisposeUnregisteredInstances);
        hash.Add(AutopurgeUnregisteredInstancesDelay);
        hash.Add(AutopurgeDisposedInstancesDelay);
        return hash.ToHashCode();
    }

    /// <summary/>
    public override bool Equals(object other) => Equals(other as WriterDataLifecycle);

    /// <summary/>
    public bool Equals(WriterDataLifecycle other)
    {
        if (other == null) return false;
        if (ReferenceEquals(this, other)) return true;
        // The delays are compared with Duration.Equals, so equality of this policy follows that
        // type's rule for durations.
        return AutodisposeUnregisteredInstances == other.AutodisposeUnregisteredInstances
            && AutopurgeUnregisteredInstancesDelay.Equals(other.AutopurgeUnregisteredInstancesDelay)
            && AutopurgeDisposedInstancesDelay.Equals(other.AutopurgeDisposedInstancesDelay);
    }
}
}
