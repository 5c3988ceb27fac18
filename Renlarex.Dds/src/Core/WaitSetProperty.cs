using System;
using Omg.Dds.Core;
using Renlarex.Dds.NativeInterface.Generated;
using NativeStruct = Renlarex.Dds.NativeInterface.Generated.DDS_WaitSetProperty_t;

// ReSharper disable InconsistentNaming

namespace Renlarex.Dds.Core
{
    /// <summary>
    /// Specifies global settings of the WaitSet when it is in synchronous mode.
    /// </summary>
    public sealed class WaitSetProperty : IEquatable<WaitSetProperty>
    {
        /// <summary>
        /// The builder is mutable, so this class stays immutable only because it never hands this
        /// instance out. The constructors and With each work on a builder of their own or on a
        /// clone.
        /// </summary>
        private readonly WaitSetPropertyBuilder data;

        /// <summary>
        /// Creates a wait-set property from maximum event count and delay.
        /// </summary>
        /// <param name="maxEventCount">
        /// Specifies the maximum number of Condition objects that can trigger
        /// per call to <seealso cref="Renlarex.Dds.Infrastructure.WaitSet.Dispatch" />
        /// or <seealso cref="Renlarex.Dds.Infrastructure.WaitSet.Wait" />.
        /// </param>
        /// <param name="maxEventDelay">
        /// Specifies the maximum time that the WaitSet will spend waiting to
        /// accumulate events before waking up.
        /// </param>
        public WaitSetProperty(int maxEventCount, Duration maxEventDelay) {
            // There is no range check: any count, including zero or negative, is stored as given.
            this.data = new WaitSetPropertyBuilder {
                MaxEventCount = maxEventCount,
                MaxEventDelay = maxEventDelay
            };
        }

        /// <summary>Indicates the maximum number of triggered Condition objects
        /// that a synchronous WaitSet will accumulate before returning from a
        /// <c>dispatch</c> or <c>wait</c> call. See
        /// <a href="xref:Renlarex.Dds.Core.WaitSetProperty">WaitSetProperty</a> for more
        /// information.
        /// </summary>
        /// <seealso cref="Renlarex.Dds.Core.WaitSetProperty">WaitSetProperty</seealso>
        public int MaxEventCount {
            get { return this.data.MaxEventCount; }
        }

        /// <summary>
        /// The maximum time that a synchronous WaitSet will wait to accumulate
        /// events before waking up.
        /// </summary>
        public Duration MaxEventDelay
        {
            get { return this.data.MaxEventDelay; }
        }

        /// <summary>
        /// Gets a property struct with default values.
        /// </summary>
        public static WaitSetProperty Default { get; } = CreateDefault();

        private static WaitSetProperty CreateDefault() {
            // Per the MaxEventCount description, a count of 1 makes the WaitSet return at the
            // first triggered condition, so the infinite delay does not hold a call back.
            return new WaitSetProperty(
                1, // Max event count
                Duration.Infinite);
        }

        internal WaitSetProperty(WaitSetPropertyBuilder data) {
            // The caller keeps its builder and may change it later; cloning keeps those changes
            // out of this instance.
            this.data = data.Clone();
        }

        internal WaitSetProperty(ref NativeStruct native) {
            this.data = new WaitSetPropertyBuilder {
                MaxEventCount = native.max_event_count,
                MaxEventDelay = NativeInterface.Helpers.GlobalHelpers.FromNative(native.max_event_delay)
            };
        }

        /// <summary>
        /// Creates a copy of this object based on an action that modifies its
        /// member variables.
        /// </summary>
        /// <param name="build">
        /// An action that can modify a builder that is initialized to contain the
        /// same data as this object.
        /// </param>
        /// <returns>A modified copy of this object.</returns>
        public WaitSetProperty With(Action<WaitSetPropertyBuilder> build) {
            // Clone before running the action, so it edits a copy and never this instance's stored
            // builder.
            WaitSetPropertyBuilder data = this.data.Clone();
            build(data);
            return data.Build();
        }

        internal void ToNative(ref NativeStruct native) {
            native.max_event_count = this.MaxEventCount;
            
            // The duration is written through ref into the nested field, so the rest of native is
            // left as the caller set it.
            NativeInterface.Helpers.GlobalHelpers.ToNative(MaxEventDelay, ref native.max_event_delay);
        }

        /// <summary>
        /// <para>Calculates the hash code of this object.</para>
        /// 
        /// <para>Equal objects will have the same hash code, which is calculated
        /// from all the member variables of the object.</para>
        /// </summary>
        /// <returns>The hash code of this object.</returns>
        public override int GetHashCode()
        {
            // Use the same fields as Equals, and keep the two in step.
            HashCode code = new HashCode();
            code.Add(this.MaxEventCount);
            code.Add(this.MaxEventDelay);
            return code.ToHashCode();
        }

        /// <summary>
        /// Test if this object is equal to another object.
        /// </summary>
        /// <param name="other">The other object.</param>
        /// <returns>True if they are equal, false if they are not.</returns>
        public override bool Equals( object other ) {
            return this.Equals( other as WaitSetProperty );
        }

        /// <summary>
        /// Test if this object is equal to another
        /// <c>WaitSetProperty</c> object.
        /// </summary>
        /// <param name="other">The other object.</param>
        /// <returns>True if they are equal, false if they are not.</returns>
        public bool Equals( WaitSetProperty other ) {
            // No == operator is declared on this class, so this is a reference check.
            if (other == null) {
                return false;
            } else if (ReferenceEquals(this, other)) {
                return true;
            } else {
                // Duration is compared with Equals, matching how it is hashed.
                return this.MaxEventCount == other.MaxEventCount &&
                    this.MaxEventDelay.Equals( other.MaxEventDelay );
            }
        }
    }
}
