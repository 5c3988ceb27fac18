namespace DradeZa.Feed.ServiceContract
{
    using System;
    using System.Linq;

    using Omg.Types;
    using Renlarex.Types;
    using ServiceContract;
    using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

    /// <summary>
    /// The alert information
    /// <para>Topic: 2899268</para>
    /// <para>Contains "Source.SportEventId" starting, e.g. "TMG_A105120"</para>
    /// <para>Domain Id: 24 (depends on Feed or link; see Metadata table)</para>
    /// <para>Domain Name: VE_Feed (Olympic, Cycling, Move for New integration structure) or VE_Radar or MFS_Feed or a VE_Link_ domain</para>
    /// </summary>
    [StateInfoAttribute]
    public class Alert : IDataTransportType, ICloneable, IEquatable<Alert>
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
        /// Alert instance unique identifier
        /// </summary>
        [Key]
        [Bound(20)]
        public string AlertId { get; set; } = String.Empty;

        /// <summary>
        /// A valid alert must consists of paire of BaseDateTime containing "TimeZone" and loclal date as well as time 
        /// </summary>
        [Optional]
        public BaseDateTime ValidFrom { get; set; }

        /// <summary>
        /// A valid alert must consists of paire of BaseDateTime containing "TimeZone" and loclal date as well as time 
        /// </summary>
        [Optional]
        public BaseDateTime ValidTo { get; set; }

        /// <summary>
        /// Type of information being reported
        /// </summary>
        public AlertTypeKind Type { get; set; }

        /// <summary>
        /// The Place regarding Type of information, e.g. "Heat", "Final"
        /// </summary>
        [Bound(80)]
        public string Place { get; set; } = String.Empty;

        /// <summary>
        /// The Description regarding Type of information, e.g. "Heat" + "1" = "Heat 1", "Final" + " A" = "Final A"
        /// </summary>
        [Bound(1000)]
        public string Description { get; set; } = String.Empty;

        /// <summary>
        /// Code for classification
        /// <para>Value: "STARTLIST"</para>
        /// <para>Value: "RESULTS_OF_"</para>
        /// <para>Value: "RECORD"</para>
        /// <para>Value: "INTERMEDIATE_"</para>
        /// <para>Value: "MEDIA_"</para>
        /// <para>Value: "SLALOM_1_STARTLIST"</para>
        /// <para>Value: "SLALOM_2_STARTLIST"</para>
        /// </summary>
        [Bound(16)]
        public string AlertCode { get; set; } = String.Empty;

        /// <summary>
        /// The event tree node identifier corresponding to the calculations in this instance
        /// <para>The event tree node the beat info refers to.</para>
        /// <para>Each display needs to know the node its building (represent) or follow (update/schedule) to subscribe to the right information BeatInfo.TreeNodeId must be equal to the node wanted.</para>
        /// <para>E.g. Athletics 3000m Steeplechase, Men</para>
        /// <para>Row UID: 36930323 Row Position: 13 Row Parent UID: 174778047</para>
        /// </summary>
        [Bound(80)]
        public string TournamentNodeId { get; set; } = String.Empty;

        /// <summary>
        /// The details for a generally usable Alert.<para>E.g. ID = (see constants) ALERT_TYPE, Value = UNDEFINED|INFO|ERROR|WELCOME|WARNING</para>
        /// </summary>
        public ISequence<BaseExtension> Details { get; }

        /// <summary>
        /// Creates a new <see cref="Alert"/> instance.
        /// </summary>
        public Alert()
        {
            this.Source = new BaseSource();
            this.StfTime = new StfTime();
            this.TimeCode = new QuamemexTimeCode();
            // Type starts at UNDEFINED explicitly. ValidFrom and ValidTo are optional and stay
            // null until set.
            this.Type = AlertTypeKind.UNDEFINED;
            this.Details = new Sequence<BaseExtension>();
        }

        /// <summary>
        /// Creates a new <see cref="Alert"/> instance.
        /// </summary>
        public Alert(BaseSource Source, StfTime StfTime, QuamemexTimeCode TimeCode, string AlertId, BaseDateTime ValidFrom, BaseDateTime ValidTo, AlertTypeKind Type, string Place, string Description, string AlertCode, string TournamentNodeId, ISequence<BaseExtension> Details)
        {
            // All arguments are stored as given, and Details keeps the caller's sequence. AlertId,
            // Place, Description, AlertCode and TournamentNodeId must not be null, because Equals
            // calls them directly.
            this.Source = Source;
            this.StfTime = StfTime;
            this.TimeCode = TimeCode;
            this.AlertId = AlertId;
            this.ValidFrom = ValidFrom;
            this.ValidTo = ValidTo;
            this.Type = Type;
            this.Place = Place;
            this.Description = Description;
            this.AlertCode = AlertCode;
            this.TournamentNodeId = TournamentNodeId;
            this.Details = Details;
        }

        /// <summary>
        /// Creates a new <see cref="Alert"/> instance.
        /// </summary>
        public Alert(Alert other)
        {
            if (other == null)
            {
                // Copying from null leaves every member null, including Details and the strings
                // that normally start empty.
                return;
            }
            this.Source = new BaseSource(other.Source);
            this.StfTime = new StfTime(other.StfTime);
            this.TimeCode = new QuamemexTimeCode(other.TimeCode);
            this.AlertId = other.AlertId;
            // Optional members are copied only when present, so a missing value stays null rather
            // than becoming an empty BaseDateTime.
            if (other.ValidFrom != null)
            {
                this.ValidFrom = new BaseDateTime(other.ValidFrom);
            }
            if (other.ValidTo != null)
            {
                this.ValidTo = new BaseDateTime(other.ValidTo);
            }
            this.Type = other.Type;
            // Strings are immutable, so sharing them with other does not tie the two instances
            // together.
            this.Place = other.Place;
            this.Description = other.Description;
            this.AlertCode = other.AlertCode;
            this.TournamentNodeId = other.TournamentNodeId;
            // Details is rebuilt from copies of each BaseExtension in the same order.
            this.Details = new Sequence<BaseExtension>(other.Details.Select(element => new BaseExtension(element)));
        }

        /// <summary>
        /// Clones the current <see cref="Alert"/> instance.
        /// </summary>
        public object Clone()
        {
            return new Alert(this);
        }

        /// <summary>
        /// Returns the hashcode for the current <see cref="Alert"/> instance.
        /// </summary>

        public override int GetHashCode()
        {
            var hash = new HashCode();
            hash.Add(this.Source);
            hash.Add(this.StfTime);
            hash.Add(this.TimeCode);
            hash.Add(this.AlertId);
            // HashCode.Add accepts null, so the optional dates need no check here.
            hash.Add(this.ValidFrom);
            hash.Add(this.ValidTo);
            hash.Add(this.Type);
            hash.Add(this.Place);
            hash.Add(this.Description);
            hash.Add(this.AlertCode);
            hash.Add(this.TournamentNodeId);
            // Only the count of Details is hashed, which stays consistent with SequenceEqual
            // requiring equal counts.
            hash.Add(this.Details.Count);
            return hash.ToHashCode();
        }

        /// <summary>
        /// Returns whether the given <see cref="Alert"/> instance is equal to the current <see cref="Alert"/> instance.
        /// </summary>
        public bool Equals(Alert other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Required members use instance Equals and so must be non-null. The optional dates use
            // Object.Equals, where two nulls are equal and a single null gives false without
            // throwing.
            return this.Source.Equals(other.Source) &&
                   this.StfTime.Equals(other.StfTime) &&
                   this.TimeCode.Equals(other.TimeCode) &&
                   this.AlertId.Equals(other.AlertId) &&
                   Object.Equals(this.ValidFrom, other.ValidFrom) &&
                   Object.Equals(this.ValidTo, other.ValidTo) &&
                   this.Type.Equals(other.Type) &&
                   this.Place.Equals(other.Place) &&
                   this.Description.Equals(other.Description) &&
                   this.AlertCode.Equals(other.AlertCode) &&
                   this.TournamentNodeId.Equals(other.TournamentNodeId) &&
                   this.Details.SequenceEqual(other.Details);
        }

        /// <summary>
        /// Returns whether the given <see cref="object"/> instance is equal to the current <see cref="Alert"/> instance.
        /// </summary>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as Alert);
        }

        /// <summary>
        /// Returns the string representation of the current <see cref="Alert"/> instance.
        /// </summary>
        public override string ToString()
        {
            return AlertSupport.Instance.ToString(this);
        }
    }
}
