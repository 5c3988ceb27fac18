namespace DradeZa.Feed.ServiceContract
{
    using System;
    using System.Linq;

    using Omg.Types;
    using Renlarex.Types;
    using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

    /// <summary>
    /// The base of an action.
    /// </summary>
    /// <status>defined</status>
    public class BaseAction : IDataTransportType, ICloneable, IEquatable<BaseAction>
    {
        /// <summary>
        /// A second message contain the result of the action in form of Scores.
        /// </summary>
        [Key]
        [Bound(36)]
        public string ActionId { get; set; } = String.Empty;

        /// <summary>
        /// A second message contain the result of the action in form of Scores.
        /// </summary>
        [Optional]
        [Bound(36)]
        public string RelatedActionId { get; set; }

        /// <summary>
        /// e.g. the wining of the Polymchythm must be always after Polymchythm.
        /// </summary>
        public int Order { get; set; }

        /// <summary>
        /// The actors who acts in domain.
        /// </summary>
        public ISequence<BaseActor> Actors { get; }

        /// <summary>
        /// e.g. "SPORT_FEI_ACTION_STATUS" | "Subject_MediaEvent"
        /// </summary>
        [Bound(20)]
        public string Category { get; set; } = String.Empty;

        /// <summary>
        /// e.g. "3"
        /// Id is unique.
        /// </summary>
        [Bound(20)]
        public string Type { get; set; } = String.Empty;

        /// <summary>
        /// e.g. "P" | "PG" | "PA"
        /// </summary>
        [Bound(20)]
        public string SubType { get; set; } = String.Empty;

        /// <summary>
        /// Human readable info, e.g. "(4/4) (S) With jump off scoring".
        /// </summary>
        [Optional]
        [Bound(200)]
        public string ActionDesc { get; set; }

        /// <summary>
        /// Human readable info, e.g. "Hit, no jump off required".
        /// Can be empty e.g. a race in progress.
        /// </summary>
        [Optional]
        [Bound(200)]
        public string Comment { get; set; }

        /// <summary>
        /// e.g. "STATUS_QUALIFIED".
        /// </summary>
        [Optional]
        [Bound(20)]
        public string Result { get; set; }

        /// <summary>
        /// The outcome of an action.
        /// </summary>
        [Optional]
        public BaseScore Score { get; set; }

        /// <summary>
        /// The outcome of an action.
        /// </summary>
        [Optional]
        public BaseScore ShootOut { get; set; }

        /// <summary>
        /// Leads only if game running and during break between sets.
        /// No info: actions matchStatus in active state.
        /// </summary>
        [Optional]
        public BaseScore Lead { get; set; }

        /// <summary>
        /// The course position of the competitor.
        /// </summary>
        [Optional]
        public BaseLocation Location { get; set; }

        /// <summary>
        /// Speed of the track on the track running or skiing incl. unit, e.g. 60kmh.
        /// </summary>
        [Optional]
        [Bound(10)]
        public string Speed { get; set; }

        /// <summary>
        /// Race situation between rally drivers.
        /// </summary>
        [Optional]
        public BaseRally Rally { get; set; }

        /// <summary>
        /// Defining a specific moment of an event specifying the date and time when it occurs.
        /// </summary>
        [Optional]
        public BaseDateTime TimeStamp { get; set; }

        /// <summary>
        /// Transmit the direct video feed from end of the second depending on the remaining game time.
        /// Possible to change in future to INT.
        ///
        /// Current representation:
        ///  * Soccer 45:00
        ///  * Tennis 999:99
        ///  * Ice Hockey SlowClockDirectionDown 20:00
        /// </summary>
        [Optional]
        [Bound(10)]
        public string GameTime { get; set; }

        /// <summary>
        /// All specific domain property in the context of an event e.g. Creator, Owner, Status, BallInfo.
        /// Determine which details have the actions ExtensionType enum language.
        /// </summary>
        public ISequence<BaseExtension> Details { get; }

        /// <summary>
        /// Creates a new <see cref="BaseAction"/> instance.
        /// </summary>
        public BaseAction()
        {
            // Only the two sequences need creating here, since their properties have no setter.
            // Required strings use initializers, and the optional members stay null.
            this.Actors = new Sequence<BaseActor>();
            this.Details = new Sequence<BaseExtension>();
        }

        /// <summary>
        /// Creates a new <see cref="BaseAction"/> instance.
        /// </summary>
        public BaseAction(string ActionId, string RelatedActionId, int Order, ISequence<BaseActor> Actors, string Category, string Type, string SubType, string ActionDesc, string Comment, string Result, BaseScore Score, BaseScore ShootOut, BaseScore Lead, BaseLocation Location, string Speed, BaseRally Rally, BaseDateTime TimeStamp, string GameTime, ISequence<BaseExtension> Details)
        {
            // References are stored as given, so Actors and Details stay shared with the caller.
            // ActionId, Category, Type and SubType must not be null for Equals.
            this.ActionId = ActionId;
            this.RelatedActionId = RelatedActionId;
            this.Order = Order;
            this.Actors = Actors;
            this.Category = Category;
            this.Type = Type;
            this.SubType = SubType;
            this.ActionDesc = ActionDesc;
            this.Comment = Comment;
            this.Result = Result;
            this.Score = Score;
            this.ShootOut = ShootOut;
            this.Lead = Lead;
            this.Location = Location;
            this.Speed = Speed;
            this.Rally = Rally;
            this.TimeStamp = TimeStamp;
            this.GameTime = GameTime;
            this.Details = Details;
        }

        /// <summary>
        /// Creates a new <see cref="BaseAction"/> instance.
        /// </summary>
        public BaseAction(BaseAction other)
        {
            if (other == null)
            {
                // Copying from null leaves every member null, including Actors and Details.
                return;
            }
            this.ActionId = other.ActionId;
            this.RelatedActionId = other.RelatedActionId;
            this.Order = other.Order;
            // Each actor is copied through the BaseActor copy constructor in the same order, so
            // the clone owns its actors.
            this.Actors = new Sequence<BaseActor>(other.Actors.Select(element => new BaseActor(element)));
            this.Category = other.Category;
            this.Type = other.Type;
            this.SubType = other.SubType;
            this.ActionDesc = other.ActionDesc;
            this.Comment = other.Comment;
            this.Result = other.Result;
            // Each optional composite is copied only when present, so a missing Score, ShootOut,
            // Lead, Location, Rally or TimeStamp stays null.
            if (other.Score != null)
            {
                this.Score = new BaseScore(other.Score);
            }
            if (other.ShootOut != null)
            {
                this.ShootOut = new BaseScore(other.ShootOut);
            }
            if (other.Lead != null)
            {
                this.Lead = new BaseScore(other.Lead);
            }
            if (other.Location != null)
            {
                this.Location = new BaseLocation(other.Location);
            }
            // Speed and GameTime are immutable strings, so assignment is a full copy.
            this.Speed = other.Speed;
            if (other.Rally != null)
            {
                this.Rally = new BaseRally(other.Rally);
            }
            if (other.TimeStamp != null)
            {
                this.TimeStamp = new BaseDateTime(other.TimeStamp);
            }
            this.GameTime = other.GameTime;
            this.Details = new Sequence<BaseExtension>(other.Details.Select(element => new BaseExtension(element)));
        }

        /// <summary>
        /// Clones the current <see cref="BaseAction"/> instance.
        /// </summary>
        public object Clone()
        {
            return new BaseAction(this);
        }

        /// <summary>
        /// Returns the hashcode for the current <see cref="BaseAction"/> instance.
        /// </summary>

        public override int GetHashCode()
        {
            var hash = new HashCode();
            hash.Add(this.ActionId);
            hash.Add(this.RelatedActionId);
            hash.Add(this.Order);
            // Only the count of Actors is hashed, which stays consistent with SequenceEqual
            // needing equal lengths.
            hash.Add(this.Actors.Count);
            hash.Add(this.Category);
            hash.Add(this.Type);
            hash.Add(this.SubType);
            hash.Add(this.ActionDesc);
            hash.Add(this.Comment);
            hash.Add(this.Result);
            // HashCode.Add accepts null, so the optional members need no checks.
            hash.Add(this.Score);
            hash.Add(this.ShootOut);
            hash.Add(this.Lead);
            hash.Add(this.Location);
            hash.Add(this.Speed);
            hash.Add(this.Rally);
            hash.Add(this.TimeStamp);
            hash.Add(this.GameTime);
            hash.Add(this.Details.Count);
            return hash.ToHashCode();
        }

        /// <summary>
        /// Returns whether the given <see cref="BaseAction"/> instance is equal to the current <see cref="BaseAction"/> instance.
        /// </summary>
        public bool Equals(BaseAction other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Required strings use instance Equals and must be non-null. Optional members use
            // Object.Equals, where two nulls are equal. Order is compared too, so an action
            // differing only in Order is unequal.
            return this.ActionId.Equals(other.ActionId) &&
                   Object.Equals(this.RelatedActionId, other.RelatedActionId) &&
                   this.Order.Equals(other.Order) &&
                   this.Actors.SequenceEqual(other.Actors) &&
                   this.Category.Equals(other.Category) &&
                   this.Type.Equals(other.Type) &&
                   this.SubType.Equals(other.SubType) &&
                   Object.Equals(this.ActionDesc, other.ActionDesc) &&
                   Object.Equals(this.Comment, other.Comment) &&
                   Object.Equals(this.Result, other.Result) &&
                   Object.Equals(this.Score, other.Score) &&
                   Object.Equals(this.ShootOut, other.ShootOut) &&
                   Object.Equals(this.Lead, other.Lead) &&
                   Object.Equals(this.Location, other.Location) &&
                   Object.Equals(this.Speed, other.Speed) &&
                   Object.Equals(this.Rally, other.Rally) &&
                   Object.Equals(this.TimeStamp, other.TimeStamp) &&
                   Object.Equals(this.GameTime, other.GameTime) &&
                   this.Details.SequenceEqual(other.Details);
        }

        /// <summary>
        /// Returns whether the given <see cref="object"/> instance is equal to the current <see cref="BaseAction"/> instance.
        /// </summary>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as BaseAction);
        }

        /// <summary>
        /// Returns the string representation of the current <see cref="BaseAction"/> instance.
        /// </summary>
        public override string ToString()
        {
            return BaseActionSupport.Instance.ToString(this);
        }
    }
}
