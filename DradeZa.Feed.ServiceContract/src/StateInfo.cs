namespace DradeZa.Feed.ServiceContract
{
    using System;

    using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

    /// <summary>
    /// The state information
    /// <para>Topic: 3850470</para>
    /// <para>Publish: typically at start and event (event does not generate actions) relevant changes</para>
    /// <para>Publication order: before Actions</para>
    /// <para>Contains "Source.SportEventId" starting, e.g. "TMG_A105120"</para>
    /// <para>Domain Id: 24 (depends on Feed or link; see Metadata table)</para>
    /// <para>Domain Name: VE_Feed (Olympic, Cycling, Move for New integration structure) or VE_Radar or MFS_Feed or a VE_Link_ domain</para>
    /// </summary>
    public class StateInfo : IDataTransportType, ICloneable, IEquatable<StateInfo>
    {
        /// <summary>
        /// The source information for this publication (variables and properties)
        /// </summary>
        public BaseSource Source { get; set; }

        /// <summary>
        /// The overall time information
        /// </summary>
        public StfTime StfTime { get; set; }

        /// <summary>
        /// Used to measure time differences between messages, commonly started at zero.
        /// Start time of sport event
        /// </summary>
        public QuamemexTimeCode TimeCode { get; set; }

        /// <summary>
        /// Creates a new <see cref="StateInfo"/> instance.
        /// </summary>
        public StateInfo()
        {
            // All three members start non-null because Equals dereferences each of them without a
            // check.
            this.Source = new BaseSource();
            this.StfTime = new StfTime();
            this.TimeCode = new QuamemexTimeCode();
        }

        /// <summary>
        /// Creates a new <see cref="StateInfo"/> instance.
        /// </summary>
        public StateInfo(BaseSource Source, StfTime StfTime, QuamemexTimeCode TimeCode)
        {
            // References are stored as given, so the caller's objects stay shared. Null arguments
            // make Equals throw later.
            this.Source = Source;
            this.StfTime = StfTime;
            this.TimeCode = TimeCode;
        }

        /// <summary>
        /// Creates a new <see cref="StateInfo"/> instance.
        /// </summary>
        public StateInfo(StateInfo other)
        {
            // Copying from null returns early and leaves all three members null.
            if (other == null)
            {
                return;
            }
            // Each member goes through its own copy constructor, so the copy and the original can
            // be changed independently.
            this.Source = new BaseSource(other.Source);
            this.StfTime = new StfTime(other.StfTime);
            this.TimeCode = new QuamemexTimeCode(other.TimeCode);
        }

        /// <summary>
        /// Clones the current <see cref="StateInfo"/> instance.
        /// </summary>
        public object Clone()
        {
            return new StateInfo(this);
        }

        /// <summary>
        /// Returns the hashcode for the current <see cref="StateInfo"/> instance.
        /// </summary>

        public override int GetHashCode()
        {
            // The hash takes the same three members as Equals, so equal instances hash alike. The
            // value varies between processes.
            var hash = new HashCode();
            hash.Add(this.Source);
            hash.Add(this.StfTime);
            hash.Add(this.TimeCode);
            return hash.ToHashCode();
        }

        /// <summary>
        /// Returns whether the given <see cref="StateInfo"/> instance is equal to the current <see cref="StateInfo"/> instance.
        /// </summary>
        public bool Equals(StateInfo other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Evaluation short-circuits left to right, so a mismatch in Source skips the later
            // comparisons.
            return this.Source.Equals(other.Source) &&
                   this.StfTime.Equals(other.StfTime) &&
                   this.TimeCode.Equals(other.TimeCode);
        }

        /// <summary>
        /// Returns whether the given <see cref="object"/> instance is equal to the current <see cref="StateInfo"/> instance.
        /// </summary>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as StateInfo);
        }

        /// <summary>
        /// Returns the string representation of the current <see cref="StateInfo"/> instance.
        /// </summary>
        public override string ToString()
        {
            return StateInfoSupport.Instance.ToString(this);
        }
    }
}
