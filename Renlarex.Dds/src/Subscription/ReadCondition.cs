using System;

using Omg.Dds.Core;
using Omg.Dds.Subscription;
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface.Core;
using Renlarex.Dds.NativeInterface.Subscription;

namespace Renlarex.Dds.Subscription
{
    /// <summary>
    /// A specialized type of <see cref="Condition"/> with a <see cref="StateFilter"/> to search
    /// for any <see cref="DataSample"/> that contain <loc ref="ViewState">ViewStates</loc>,
    /// <loc ref="SampleState">SampleStates</loc>, and <loc ref="InstanceState">InstanceStates</loc>
    /// corresponding to the filter.
    /// </summary>
    /// <remarks>
    /// The condition’s <see cref="Trigger_Value"/> becomes <c><see langword="true"/></c> whenever a
    /// data sample’s state matches the filter, and becomes <c><see langword="false"/></c> whenever
    /// the filter stops matching (e.g. samples are taken with <see cref="AnyDataReader.Take">Take()</see>,
    /// or <see cref="SampleState"/> changes).
    /// <para>
    /// The condition doesn’t indicate whether its trigger is due to “new” data sample, since samples’
    /// states can change over time (e.g., when they are “read” or their instances become “not_alive”).
    /// </para>
    /// <para>
    /// Once the condition trigger_value is <c><see langword="true"/></c>, it will remain
    /// <c><see langword="true"/></c> as long as the samples on which the condition is based remain on
    /// the <see cref="DataReader"/>. If the set of samples associated with the <see cref="ReadCondition"/>
    /// is the empty set, the trigger_value is <c><see langword="false"/></c>.
    /// </para>
    /// <para>
    /// After you obtain the samples associated with this condition, if you change any of their states
    /// (e.g., you read or take the samples so the <see cref="SampleState"/> changes) or their instances
    /// are disposed or become alive, the <see cref="Condition.Trigger_Value"/> will return
    /// <c><see langword="false"/></c> if there are no other samples matching the filter.
    /// </para>
    /// <para>
    /// For conceptual information on <see cref="Condition"/> objects, see the “Conditions and
    /// WaitSets” chapter in the Core Libraries User’s Manual and/or the C API
    /// <loc ref="ConceptualConditions">Conditions and WaitSets documentation</loc>.
    /// </para>
    /// <para>
    /// For more information, see the Samples and Instances chapter of the Connext DDS Core
    /// Libraries User’s Manual.
    /// </para>
    /// </remarks>
    /// <seealso cref="Condition"/>
    /// <seealso cref="DataSample"/>
    /// <seealso cref="ViewState"/>
    /// <seealso cref="SampleState"/>
    /// <seealso cref="InstanceState"/>
    /// <seealso cref="DataState"/>
    /// <seealso cref="ReadConditionMask"/>
    /// <seealso cref="DataState.Matches"/>
    public class ReadCondition
        : Condition, IDisposable
    {
        /// <summary>
        /// Lets a derived type create its own native condition and assign it to Native; Native
        /// stays null until it does.
        /// </summary>
        private protected ReadCondition() { }

        internal ReadCondition(AnyDataReader reader, DataState state)
        {
            // Passes the sample, view and instance masks in that order, which StateFilter reads
            // back, along with this managed object.
            Native = NativeReadCondition.CreateReadCondition(
                reader.Native,
                (uint)state.Sample,
                (uint)state.View,
                (uint)state.Instance,
                this);
        }

        /// <summary>
        /// Returns the data reader attached to this condition.
        /// </summary>
        /// <remarks>
        /// Reader is never null, because the condition is created using the
        /// <see cref="AnyDataReader"/> object on which it is attached.
        /// </remarks>
        public AnyDataReader DataReader =>
            NativeEntity.GetManagedEntity<AnyDataReader>(Native.DataReader, true);

        /// <summary>
        /// Returns the states watched by this condition.
        /// </summary>
        /// <remarks>
        /// A data sample belongs to a read condition if the data sample’s <see cref="ViewState"/>,
        /// <see cref="SampleState"/> and <see cref="InstanceState"/> match the read condition’s
        /// corresponding state masks.
        /// </remarks>
        public DataState StateFilter =>
            (DataState)((SampleState)Native.SampleStateMask, (ViewState)Native.ViewStateMask, (InstanceState)Native.InstanceStateMask);

        /// <summary>
        /// Derived types assign this after using the parameterless constructor.
        /// </summary>
        internal NativeReadCondition Native { get; private protected set; }

        /// <summary>
        /// Returns the same object as Native, so disposing through NativeCondition releases this
        /// reader condition.
        /// </summary>
        internal override NativeCondition NativeCondition => Native;

        /// <summary>
        /// Releases the resources used by this <see cref="ReadCondition"/> object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // If a derived type adds a finalizer, this stops it from running after explicit
            // disposal.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Determines if this <see cref="ReadCondition"/> object has been disposed.
        /// </summary>
        public bool Disposed { get; private set; }

        /// <summary>
        /// Releases resources held by a <see cref="ReadCondition"/> object.
        /// </summary>
        /// <param name="freeManagedResources">
        /// If <c><see langword="true"/></c>, releases the native condition held by this object.
        /// Typically, this should always be <c><see langword="true"/></c>.
        /// </param>
        private protected virtual void Dispose(bool freeManagedResources)
        {
            // Makes disposal idempotent, so repeated calls to Dispose release the native condition
            // at most once.
            if (Disposed)
            {
                return;
            }

            // Set before the native release, so a second call returns here even if that release
            // throws.
            Disposed = true;

            // With false, the object is only marked disposed and the native condition is left in
            // place.
            if (freeManagedResources)
            {
                // Goes through the virtual NativeCondition, so a derived override decides which
                // native object is released.
                NativeCondition.Dispose();
            }
        }
    }
}
