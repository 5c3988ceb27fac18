namespace DradeZa.Feed.ServiceContract
{
    using System;
    using System.Linq;

    using Omg.Types;
    using Renlarex.Types;
    using ServiceContract;
    using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

    /// <summary>
    /// The actions information.
    /// Use this kind of "Extension" to publish schedule of the sport event.
    /// Use the <see cref="Source.Key"/> for the publication that contains schedule as extension.
    /// Use the <see cref="BaseAction.ActionId"/>, e.g. ActionId="20201120TEN00108", to identify singular occurences
    /// <para>Topic: 3624275</para>
    /// <para>Contains "Source.SportEventId" starting, e.g. "TMG_A105120"</para>
    /// <para>Domain Id: 24 (depends on Feed or link; see Metadata table)</para>
    /// <para>Domain Name: VE_Feed (Olympic, Cycling, Move for New integration structure) or VE_Radar or MFS_Feed or a VE_Link_ domain</para>
    /// </summary>
    [StateInfoAttribute]
    public class Action : IDataTransportType, ICloneable, IEquatable<Action>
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
        /// Start time of sport event.
        /// </summary>
        public QuamemexTimeCode TimeCode { get; set; }

        /// <summary>
        /// The event tree node identifier corresponding to the calculations in this instance
        /// <para>The event tree node the beat info refers to.</para>
        /// <para>Each display needs to know the node its building (represent) or follow (update/schedule) to subscribe to the right information BeatInfo.TreeNodeId must be equal to the node wanted.</para>
        /// <para>E.g. Athletics 3000m Steeplechase, Men</para>
        /// <para>Row UID: 36930323 Row Position: 13 Row Parent UID: 174778047</para>
        /// </summary>
        [Key]
        [Bound(80)]
        public string TournamentNodeId { get; set; } = String.Empty;

        /// <summary>
        /// The actions
        /// </summary>
        public ISequence<BaseAction> Actions { get; }

        /// <summary>
        /// Creates a new <see cref="Action"/> instance.
        /// </summary>
        public Action()
        {
            this.Source = new BaseSource();
            this.StfTime = new StfTime();
            this.TimeCode = new QuamemexTimeCode();
            // Actions has no setter, so a constructor is the only place to give it a sequence.
            // Callers fill this one rather than replace it.
            this.Actions = new Sequence<BaseAction>();
        }

        /// <summary>
        /// Creates a new <see cref="Action"/> instance.
        /// </summary>
        public Action(BaseSource Source, StfTime StfTime, QuamemexTimeCode TimeCode, string TournamentNodeId, ISequence<BaseAction> Actions)
        {
            this.Source = Source;
            this.StfTime = StfTime;
            this.TimeCode = TimeCode;
            this.TournamentNodeId = TournamentNodeId;
            // The caller's sequence is kept, not copied, so adding to it afterwards also changes
            // this instance.
            this.Actions = Actions;
        }

        /// <summary>
        /// Creates a new <see cref="Action"/> instance.
        /// </summary>
        public Action(Action other)
        {
            // Copying from null leaves every member null, including Actions and TournamentNodeId.
            if (other == null)
            {
                return;
            }
            this.Source = new BaseSource(other.Source);
            this.StfTime = new StfTime(other.StfTime);
            this.TimeCode = new QuamemexTimeCode(other.TimeCode);
            this.TournamentNodeId = other.TournamentNodeId;
            // Each element is copied through the BaseAction copy constructor in the same order, so
            // the clone owns its own actions.
            this.Actions = new Sequence<BaseAction>(other.Actions.Select(element => new BaseAction(element)));
        }

        /// <summary>
        /// Clones the current <see cref="Action"/> instance.
        /// </summary>
        public object Clone()
        {
            return new Action(this);
        }

        /// <summary>
        /// Returns the hashcode for the current <see cref="Action"/> instance.
        /// </summary>

        public override int GetHashCode()
        {
            var hash = new HashCode();
            hash.Add(this.Source);
            hash.Add(this.StfTime);
            hash.Add(this.TimeCode);
            hash.Add(this.TournamentNodeId);
            // Only the number of actions enters the hash. Equal instances still hash alike because
            // SequenceEqual needs equal counts. Instances with the same count but different
            // actions collide.
            hash.Add(this.Actions.Count);
            return hash.ToHashCode();
        }

        /// <summary>
        /// Returns whether the given <see cref="Action"/> instance is equal to the current <see cref="Action"/> instance.
        /// </summary>
        public bool Equals(Action other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // TournamentNodeId is called directly, so it must not be null. Its initializer gives
            // an empty string.
            return this.Source.Equals(other.Source) &&
                   this.StfTime.Equals(other.StfTime) &&
                   this.TimeCode.Equals(other.TimeCode) &&
                   this.TournamentNodeId.Equals(other.TournamentNodeId) &&
                   this.Actions.SequenceEqual(other.Actions);
        }

        /// <summary>
        /// Returns whether the given <see cref="object"/> instance is equal to the current <see cref="Action"/> instance.
        /// </summary>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as Action);
        }

        /// <summary>
        /// Returns the string representation of the current <see cref="Action"/> instance.
        /// </summary>
        public override string ToString()
        {
            return ActionSupport.Instance.ToString(this);
        }
    }
}
