namespace DradeZa.Feed.ServiceContract
{

    using System;

    using Omg.Types;

    using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

    /// <summary>
    /// BaseActor is a component of a Team (see BaseTeam) or a Group par of an event (see TeamGroup).
    /// </summary>
    public class BaseActor : IDataTransportType,
    System.ICloneable, System.IEquatable<BaseActor>
    {

        /// <summary>
        /// Team or Group path.
        /// Encoded bas 10.
        /// </summary>
        [Key]
        [Bound(40L)]
        public string TeamId { get; set; } = string.Empty;

        /// <summary>
        /// Actor Participant Identifier.
        /// Encoded bas 10.
        /// </summary>
        [Key]
        [Bound(40L)]
        public string ParticipantId { get; set; } = string.Empty;

        /// <summary>
        /// Team or equivalent group Role performed by this participant.
        /// </summary>
        [Bound(20)]
        public string Role { get; set; } = string.Empty;

        /// <summary>
        /// Display order.
        /// </summary>
        public int Order { get; set; }


        /// <summary>
        /// Keeps the empty-string defaults, so Equals and GetHashCode can run on a new instance
        /// before any field is set.
        /// </summary>
        public BaseActor() { }

        public BaseActor(
        string TeamId, 
        string ParticipantId, 
        string Role, 
        int Order
        )
        {
            this.TeamId = TeamId;
            this.ParticipantId = ParticipantId;
            this.Role = Role;
            this.Order = Order;
        }

        /// <summary>
        /// A null source leaves the defaults: empty strings and Order 0. Strings are shared with
        /// the source, which is harmless because they are immutable.
        /// </summary>
        public BaseActor(BaseActor other)
        {
            if (other == null) {
                return;
            }
            TeamId = other.TeamId;
            ParticipantId = other.ParticipantId;
            Role = other.Role;
            Order = other.Order;
        }

        public object Clone()
        {
            return new BaseActor(this);
        }

        /// <summary>
        /// Hashes the same four fields that Equals compares, so equal actors always hash alike.
        /// Role and Order count as well, even though only TeamId and ParticipantId are keys.
        /// </summary>
        public override int GetHashCode()
        {
            System.HashCode hashCode = new System.HashCode();
            hashCode.Add(TeamId);
            hashCode.Add(ParticipantId);
            hashCode.Add(Role);
            hashCode.Add(Order);
            return hashCode.ToHashCode();
        }

        public bool Equals(BaseActor other)
        {
            if (other == null) {
                return false;
            }
            if (ReferenceEquals(this, other)) {
                return true;
            }
            // string.Equals is ordinal and case-sensitive. TeamId, ParticipantId and Role must be
            // non-null on this instance. Those of other may be null, and then compare unequal.
            if (TeamId.Equals(other.TeamId)) {
                if (ParticipantId.Equals(other.ParticipantId)) {
                    if (Role.Equals(other.Role)) {
                        return Order.Equals(other.Order);
                    }
                }
            }
            return false;
        }

        public override bool Equals(object obj) {
            return Equals(obj as BaseActor);
        }

        public override string ToString() {
            return BaseActorSupport.Instance.ToString(this);
        }
    } // class BaseActor
} // namespace DradeZa.Feed.ServiceContract
