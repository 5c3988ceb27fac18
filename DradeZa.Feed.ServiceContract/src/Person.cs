using System;
using Omg.Types;
using Renlarex.Types;
using System.Linq;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// Defines the feed for publishing participants. An implicit of a team name 
    /// is a team without membership. A team publisher can publish additional information
    /// about team membership as needed by the publishing system.
    ///
    /// SPTS used to support Athletes with mulitple person in their structure (their career-naw),
    /// and we might simplify that here, i.e. currently you would have to do a snapshot of the athlete
    /// in time.
    /// </summary>
    [StateInfo]
    public class Person : IDataTransportType, ICloneable, IEquatable<Person>
    {
        /// <summary>
        /// A string which globally identifies the durable entity.
        /// </summary>
        [Key]
        [Bound(40)]
        public string PersonId { get; set; } = string.Empty;
        /// <summary>
        /// Source, StfTime and TimeCode are required. The parameterless constructor always creates
        /// them, and the copy constructor copies them without a null check.
        /// </summary>
        public BaseSource Source { get; set; }
        public StfTime StfTime { get; set; }
        public QuamemexTimeCode TimeCode { get; set; }
        /// <summary>
        /// Optional, so it starts null and is compared with Object.Equals. It may be absent on both
        /// sides of an equal pair.
        /// </summary>
        [Optional, Bound(40)]
        public string ParentPersonId { get; set; }
        /// <summary>
        /// Name Formatting
        /// 
        /// family -> familyName
        /// first, middle  -> givenName
        /// maiden -> nobility
        /// matronymic -> matronymic
        /// </summary>
        public BaseName Name { get; set; }
        /// <summary>
        /// Enables representation of the name with multiple lines
        /// and the ability to specify the exact lines to be displayed.
        /// In this way a PageText or an online application can depend
        /// on the publisher to specify the order and which portions
        /// of the name to be displayed.
        /// <p>
        /// In the current world, SPTS typically derives this sequence.
        /// This is based on the schema of qualificationResult.properties (a deprecated object).
        /// Please rely on the shortName and longName for this future implementation.
        /// This is expected to be 1 line (shortname), 2 lines(longname).
        /// </p>
        /// </summary>
        public BaseNamesList FormattedName { get; set; }
        [Bound(10)]
        public string Nationality { get; set; } = string.Empty;
        /// <summary>
        /// Bound to a single character.
        /// </summary>
        [Bound(1)]
        public string GenderId { get; set; } = string.Empty;
        [Optional]
        public BaseDateTime Birthdate { get; set; }
        [Optional]
        public BasePlace Birth { get; set; }
        /// <summary>
        /// Height, Weight and IsCurrent are nullable value types. The copy constructor assigns them
        /// directly because copying a value type copies its content.
        /// </summary>
        [Optional]
        public int? Height { get; set; }
        [Optional]
        public float? Weight { get; set; }
        [Optional]
        public bool? IsCurrent { get; set; }
        [Optional]
        public BasePlace Residence { get; set; }
        /// <summary>
        /// Holds a copy of the name as it appears in the Passport/Government-ID.
        /// </summary>
        public BaseName PassportName { get; set; }
        /// <summary>
        /// Like Name, FormattedName and PassportName, LocalName is always created by the
        /// parameterless constructor. The copy constructor and Equals treat it as present.
        /// </summary>
        public BaseName LocalName { get; set; }
        public PersonHandednessKind Handedness { get; set; }
        public ISequence<BaseExtension> Details { get; }

        /// <summary>
        /// PersonId, Nationality and GenderId start empty. ParentPersonId, Birthdate, Birth,
        /// Residence and the nullable numbers start null.
        /// </summary>
        public Person()
        {
            Source = new BaseSource();
            StfTime = new StfTime();
            TimeCode = new QuamemexTimeCode();
            Name = new BaseName();
            FormattedName = new BaseNamesList();
            PassportName = new BaseName();
            LocalName = new BaseName();
            Handedness = PersonHandednessKind.UNDEFINED;
            Details = new Sequence<BaseExtension>();
        }
        /// <summary>
        /// Stores each argument as given. No member is copied, the Details sequence included.
        /// </summary>
        public Person(BaseSource Source, StfTime StfTime, QuamemexTimeCode TimeCode, string PersonId, string ParentPersonId, BaseName Name, BaseNamesList FormattedName, string Nationality, string GenderId, BaseDateTime Birthdate, BasePlace Birth, int? Height, float? Weight, bool? IsCurrent, BasePlace Residence, BaseName PassportName, BaseName LocalName, PersonHandednessKind Handedness, ISequence<BaseExtension> Details)
        {
            this.Source = Source;
            this.StfTime = StfTime;
            this.TimeCode = TimeCode;
            this.PersonId = PersonId;
            this.ParentPersonId = ParentPersonId;
            this.Name = Name;
            this.FormattedName = FormattedName;
            this.Nationality = Nationality;
            this.GenderId = GenderId;
            this.Birthdate = Birthdate;
            this.Birth = Birth;
            this.Height = Height;
            this.Weight = Weight;
            this.IsCurrent = IsCurrent;
            this.Residence = Residence;
            this.PassportName = PassportName;
            this.LocalName = LocalName;
            this.Handedness = Handedness;
            this.Details = Details;
        }
        /// <summary>
        /// A null source returns early. Only the initialized strings then hold values, all of them
        /// empty.
        /// </summary>
        public Person(Person other)
        {
            if (other == null)
            {
                return;
            }
            Source = new BaseSource(other.Source);
            StfTime = new StfTime(other.StfTime);
            TimeCode = new QuamemexTimeCode(other.TimeCode);
            PersonId = other.PersonId;
            ParentPersonId = other.ParentPersonId;
            Name = new BaseName(other.Name);
            FormattedName = new BaseNamesList(other.FormattedName);
            Nationality = other.Nationality;
            GenderId = other.GenderId;
            // Optional members are copied only when present, so a null in the source stays null in
            // the copy.
            if (other.Birthdate != null)
            {
                Birthdate = new BaseDateTime(other.Birthdate);
            }
            if (other.Birth != null)
            {
                Birth = new BasePlace(other.Birth);
            }
            Height = other.Height;
            Weight = other.Weight;
            IsCurrent = other.IsCurrent;
            if (other.Residence != null)
            {
                Residence = new BasePlace(other.Residence);
            }
            PassportName = new BaseName(other.PassportName);
            LocalName = new BaseName(other.LocalName);
            Handedness = other.Handedness;
            // Details is rebuilt element by element, keeping the source order.
            Details = new Sequence<BaseExtension>(
                other.Details.Select(element => new BaseExtension(element)));
        }
        public object Clone()
        {
            return new Person(this);
        }

        /// <summary>
        /// An absent optional member adds 0 through HashCode.Add. Details adds only its count, so
        /// equal persons still hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            var hash = new HashCode();
            hash.Add(Source);
            hash.Add(StfTime);
            hash.Add(TimeCode);
            hash.Add(PersonId);
            hash.Add(ParentPersonId);
            hash.Add(Name);
            hash.Add(FormattedName);
            hash.Add(Nationality);
            hash.Add(GenderId);
            hash.Add(Birthdate);
            hash.Add(Birth);
            hash.Add(Height);
            hash.Add(Weight);
            hash.Add(IsCurrent);
            hash.Add(Residence);
            hash.Add(PassportName);
            hash.Add(LocalName);
            hash.Add(Handedness);
            hash.Add(Details.Count);
            return hash.ToHashCode();
        }
        public bool Equals(Person other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Weight goes through Object.Equals, which uses float.Equals. Two NaN weights
            // therefore compare equal here, although == on them is false. The optional places and
            // dates also tolerate null on either side.
            return Source.Equals(other.Source)
            && StfTime.Equals(other.StfTime)
            && TimeCode.Equals(other.TimeCode)
            && PersonId.Equals(other.PersonId)
            && Object.Equals(ParentPersonId, other.ParentPersonId)
            && Name.Equals(other.Name)
            && FormattedName.Equals(other.FormattedName)
            && Nationality.Equals(other.Nationality)
            && GenderId.Equals(other.GenderId)
            && Object.Equals(Birthdate, other.Birthdate)
            && Object.Equals(Birth, other.Birth)
            && Object.Equals(Height, other.Height)
            && Object.Equals(Weight, other.Weight)
            && Object.Equals(IsCurrent, other.IsCurrent)
            && Object.Equals(Residence, other.Residence)
            && PassportName.Equals(other.PassportName)
            && LocalName.Equals(other.LocalName)
            && Handedness.Equals(other.Handedness)
            && Details.SequenceEqual(other.Details);
        }
        public override bool Equals(Object obj)
        {
            return Equals(obj as Person);
        }
        public override string ToString()
        {
            return PersonSupport.Instance.ToString(this);
        }
    }

}
