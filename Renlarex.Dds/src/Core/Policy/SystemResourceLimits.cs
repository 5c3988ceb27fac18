using System;

namespace Renlarex.Dds.Core.Policy
{
    using native = Renlarex.Dds.NativeInterface.Generated;

    /// <summary>
    /// Compares by value, so two instances with equal limits are interchangeable. Neither
    /// constructor checks that the initial count is at most the maximum; both values are stored as
    /// given. For example, max 512 with initial 1024 is accepted here.
    /// </summary>
    public sealed class SystemResourceLimits : IEquatable<SystemResourceLimits>
    {
        /// <summary>
        /// Maximum number of objects per thread.
        /// </summary>
        /// <remarks>
        /// This is the maximum number of objects that may be created, across all
        /// DomainParticipants in the same process, by utilizing a single thread.
        /// If this policy's <see cref="InitialObjectsPerThread" /> setting is
        /// larger than this value, the effective value for initial objects per
        /// thead will be the same value as this setting.
        /// This setting has the following values:
        /// <list type="bullet">
        ///  <item>
        ///   <term>0</term>
        ///   <description>Indicates that there is no maximum</description>
        ///  </item>
        ///  <item>
        ///   <term>(-1)</term>
        ///   <description> (LENGTH_UNLIMITED) has the same effect as 0</description>
        ///  </item>
        /// </list>
        /// </remarks>
        public int MaxObjectsPerThread { get; }

        /// <summary>
        /// Initial number of relative-name objects per thread.
        /// </summary>
        /// <remarks>
        /// Memory for objects containing relative names (Topics, Built-in
        /// DataReader/DataWriters, Content Filtered Topics, etc.) is pre-allocated
        /// by the DomainParticipant when it is enabled.  The number 
        /// corresponds to the number of objects that will be allocated by each
        /// thread accessing the DomainParticipant.
        /// The value of this setting must be less than or equal to the current
        /// MaxObjectsPerThread setting.
        /// This setting has the following values:
        /// <list type="bullet">
        ///  <item>
        ///   <term>-1
        ///   </term>
        ///   <description> (LENGTH_UNLIMITED): This indicates an
        /// initial thread length that will begin with the amount of memory required
        /// by default for each thread.  The DomainParticipant will allocate more 
        /// memory as needed for each thread up to max_objects_per_thread (if set to
        /// a non-zero value) per thread.</description>
        ///  </item>
        /// </list>
        /// </remarks>
        public int InitialObjectsPerThread { get; }

        /// <summary>
        /// Creates a new instance with specified settings.
        /// </summary>
        /// <param name="maxObjectsPerThread"><see cref="MaxObjectsPerThread" /></param>
        public SystemResourceLimits(int maxObjectsPerThread)
        {
            // Only the maximum is supplied, so the initial count takes 1024, the same initial
            // value that Default uses.
            this.MaxObjectsPerThread = maxObjectsPerThread;
            this.InitialObjectsPerThread = 1024;
        }

        /// <summary>
        /// Creates a new instance with specified settings.
        /// </summary>
        /// <param name="maxObjectsPerThread"><see cref="MaxObjectsPerThread" /></param>
        /// <param name="initialObjectsPerThread"><see cref="InitialObjectsPerThread" /></param>
        public SystemResourceLimits(int maxObjectsPerThread, int initialObjectsPerThread)
        {
            // The two values are kept independent. A zero or -1 maximum is stored unchanged rather
            // than being turned into a large number.
            this.MaxObjectsPerThread = maxObjectsPerThread;
            this.InitialObjectsPerThread = initialObjectsPerThread;
        }

        /// <summary>
        /// Builder snapshot: copies the builder's current values, so later edits to the builder do
        /// not reach this instance.
        /// </summary>
        internal SystemResourceLimits(SystemResourceLimitsBuilder data)
        {
            this.MaxObjectsPerThread = data.MaxObjectsPerThread;
            this.InitialObjectsPerThread = data.InitialObjectsPerThread;
        }

        /// <summary>
        /// Reads both limits straight from the native policy with no range checks, so unlimited
        /// markers such as 0 or -1 come back as they were sent.
        /// </summary>
        internal SystemResourceLimits(ref native::DDS_SystemResourceLimitsQosPolicy native)
        {
            this.MaxObjectsPerThread = native.max_objects_per_thread;
            this.InitialObjectsPerThread = native.initial_objects_per_thread;
        }

        /// <summary>
        /// The default value of this policy.
        /// </summary>
        public static SystemResourceLimits Default { get; } =
            new SystemResourceLimits(261120, 1024);

        /// <summary>
        /// The builder starts from this instance's values, so any setting the delegate leaves alone
        /// keeps its current value. This instance is never modified. A null delegate throws when
        /// invoked.
        /// </summary>
        public SystemResourceLimits With(Action<SystemResourceLimitsBuilder> build)
        {
            var builder = new SystemResourceLimitsBuilder(this);
            build(builder);
            return builder.Build();
        }

        /// <summary>
        /// Writes the limits back without adjusting them, so a round trip through the native layer
        /// keeps both numbers exactly.
        /// </summary>
        internal void ToNative(ref native::DDS_SystemResourceLimitsQosPolicy native)
        {
            native.max_objects_per_thread = MaxObjectsPerThread;
            native.initial_objects_per_thread = InitialObjectsPerThread;
        }

        /// <inheritdoc />
        public override bool Equals(object other) => Equals(other as SystemResourceLimits);

        /// <inheritdoc />
        public override int GetHashCode()
        {
            var hashCode = new System.HashCode();
            hashCode.Add(MaxObjectsPerThread);
            hashCode.Add(InitialObjectsPerThread);
            return hashCode.ToHashCode();
        }

        /// <inheritdoc />
        public bool Equals(SystemResourceLimits other)
        {
            // Comparing with null, or with a different type through Equals(object), yields false.
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;

            if (MaxObjectsPerThread != other.MaxObjectsPerThread) return false;
            return MaxObjectsPerThread == other.MaxObjectsPerThread
                && InitialObjectsPerThread == other.InitialObjectsPerThread;
        }
    }
}
