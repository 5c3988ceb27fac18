namespace DradeZa.Feed.ServiceContract
{
    using System;

    using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

    /// <summary>
    /// The service information
    /// <para>Topic: 1066419</para>
    /// <para>Publish: typically once at sport and service level (sport event not needed), and then only whenever data changes</para>
    /// <para>Publication order: before StateInfo and Actions</para>
    /// <para>Must contain DisplayVersion and LayoutVersion, Sponsors, Language, ...</para>
    /// <para>Contains "Source.SportEventId" starting, e.g. "TMG_A105120"</para>
    /// <para>Restrictions: design restrictions defined by Motorsport, e.g. LayoutVersion, tree size etc., define QoS to size, e.g. 256k</para>
    /// <para>Domain Id: 24 (depends on Feed or link; see Metadata table)</para>
    /// <para>Domain Name: VE_Feed (Olympic, Cycling, Move for New integration structure) or VE_Radar or MFS_Feed or a VE_Link_ domain</para>
    /// </summary>
    public class Service : IDataTransportType, ICloneable, IEquatable<Service>
    {
        /// <summary>
        /// The source information for this publication (variables and properties)
        /// </summary>
        public BaseSource Source { get; set; }

        /// <summary>
        /// Creates a new <see cref="Service"/> instance.
        /// </summary>
        public Service()
        {
            // Source starts non-null because Equals calls Source.Equals without a null check.
            // GetHashCode would accept a null Source.
            this.Source = new BaseSource();
        }

        /// <summary>
        /// Creates a new <see cref="Service"/> instance.
        /// </summary>
        public Service(BaseSource Source)
        {
            // Keeps the caller's reference, so later changes to that BaseSource show up here. A
            // null argument makes Equals throw.
            this.Source = Source;
        }

        /// <summary>
        /// Creates a new <see cref="Service"/> instance.
        /// </summary>
        public Service(Service other)
        {
            // Copying from null returns early and leaves Source null, unlike the parameterless
            // constructor.
            if (other == null)
            {
                return;
            }
            // Copies through the BaseSource copy constructor, so the new instance does not share
            // Source with other.
            this.Source = new BaseSource(other.Source);
        }

        /// <summary>
        /// Clones the current <see cref="Service"/> instance.
        /// </summary>
        public object Clone()
        {
            return new Service(this);
        }

        /// <summary>
        /// Returns the hashcode for the current <see cref="Service"/> instance.
        /// </summary>

        public override int GetHashCode()
        {
            // HashCode is seeded per process, so the value differs between runs and must not be
            // stored or published on the bus.
            var hash = new HashCode();
            hash.Add(this.Source);
            return hash.ToHashCode();
        }

        /// <summary>
        /// Returns whether the given <see cref="Service"/> instance is equal to the current <see cref="Service"/> instance.
        /// </summary>
        public bool Equals(Service other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Equality rests on Source alone, which is also the only field fed to the hash.
            return this.Source.Equals(other.Source);
        }

        /// <summary>
        /// Returns whether the given <see cref="object"/> instance is equal to the current <see cref="Service"/> instance.
        /// </summary>
        public override bool Equals(object obj)
        {
            // A null or non-Service argument becomes null here and yields false. Derived types
            // still pass the cast.
            return this.Equals(obj as Service);
        }

        /// <summary>
        /// Returns the string representation of the current <see cref="Service"/> instance.
        /// </summary>
        public override string ToString()
        {
            return ServiceSupport.Instance.ToString(this);
        }
    }
}
