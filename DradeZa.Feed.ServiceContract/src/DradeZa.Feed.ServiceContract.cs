/*
 * Defines the records carried on a data and message bus: a venue location, a weather report, and
 * reference records for water condition, weather condition and wind direction. Every record
 * carries a source, an StfTime and a QuamemexTimeCode header. Each type follows the same pattern.
 * A parameterless constructor allocates nested objects and empty sequences. A field-wise
 * constructor stores the given references. A copy constructor rebuilds nested objects and
 * sequences element by element, and Clone is built on it. Equality compares every property in
 * turn, hashing folds in scalar members but only the counts of sequences, and ToString is handed
 * to a per-type Support singleton.
 */
using Omg.Types;
using System;
using System.Linq;

namespace DradeZa.Feed.ServiceContract
{
    [global::DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.DataServices.StateInfo()]
    public partial class VenueLocation : global::DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType, System.ICloneable , System.IEquatable<VenueLocation>
    {
        /// <summary>
        /// Key of a venue location record, with a bound of 40 on the string. It starts as an empty
        /// string rather than null, so Equals can call VenueLocationId.Equals directly on an
        /// instance built by the parameterless constructor.
        /// </summary>
        [global::Omg.Types.Key()]
        [global::Omg.Types.Bound(40)]
        public  string VenueLocationId { get; set; } = string.Empty;
        /// <summary>
        /// Source, StfTime, TimeCode and Name are objects that the parameterless constructor
        /// allocates and the field-wise constructor takes as given. The copy constructor passes
        /// each one to its own type's copy constructor.
        /// </summary>
        public  BaseSource Source { get; set; }
        public  StfTime StfTime { get; set; }
        public  QuamemexTimeCode TimeCode { get; set; }
        public  BaseFormattedName Name { get; set; }
        /// <summary>
        /// The optional flags are nullable, with null meaning absent. Equals compares them through
        /// Object.Equals, so two nulls match and a null on either side does not throw.
        /// </summary>
        [global::Omg.Types.Optional()]
        public  bool? IsCompetition { get; set; }
        [global::Omg.Types.Optional()]
        public  bool? IsOutdoor { get; set; }
        public  VenueLocationTypeKind Type { get; set; }
        public  VenueLocationTimeZoneKind TimeZone { get; set; }
        /// <summary>
        /// Details has only a getter, so only a constructor can assign it. Callers change the
        /// extensions through the sequence itself, not by replacing it.
        /// </summary>
        public  ISequence<BaseExtension> Details { get; }
        
        
        /// <summary>
        /// Gives every reference member a fresh empty instance, so Equals, GetHashCode and the copy
        /// constructor can dereference them. The optional flags stay null.
        /// </summary>
        public VenueLocation()
        {
            Source = new BaseSource();
            StfTime = new StfTime();
            TimeCode = new QuamemexTimeCode();
            Name = new BaseFormattedName();
            // Both enum members are set explicitly to UNDEFINED instead of keeping the enum's
            // default value.
            Type = VenueLocationTypeKind.UNDEFINED;
            TimeZone = VenueLocationTimeZoneKind.UNDEFINED;
            Details = new global::Renlarex.Types.Sequence<BaseExtension>();
        }
        
        /// <summary>
        /// Stores each argument as is, including Details and the nested objects, so the new record
        /// shares them with the caller and a change through either reference is seen by both.
        /// Parameter names equal the property names, which is why every assignment needs the this.
        /// qualifier.
        /// </summary>
        public VenueLocation(BaseSource Source,StfTime StfTime,QuamemexTimeCode TimeCode,string VenueLocationId,BaseFormattedName Name,bool? IsCompetition,bool? IsOutdoor,VenueLocationTypeKind Type,VenueLocationTimeZoneKind TimeZone,ISequence<BaseExtension> Details)
        {
            this.Source = Source;
            this.StfTime = StfTime;
            this.TimeCode = TimeCode;
            this.VenueLocationId = VenueLocationId;
            this.Name = Name;
            this.IsCompetition = IsCompetition;
            this.IsOutdoor = IsOutdoor;
            this.Type = Type;
            this.TimeZone = TimeZone;
            this.Details = Details;
        }
        
        /// <summary>
        /// Copy constructor: nested objects go through their own copy constructors, and Details is
        /// rebuilt with a new BaseExtension per element. Strings, flags and enums are assigned
        /// directly.
        /// </summary>
        public VenueLocation(VenueLocation other)
        {
            // With a null source the constructor returns at once. VenueLocationId keeps its
            // empty-string initializer, while Source, StfTime, TimeCode, Name and Details stay
            // null, unlike after the parameterless constructor.
            if (other == null) {
                return;
            }
            Source = new BaseSource(other.Source);
            StfTime = new StfTime(other.StfTime);
            TimeCode = new QuamemexTimeCode(other.TimeCode);
            VenueLocationId = other.VenueLocationId;
            Name = new BaseFormattedName(other.Name);
            IsCompetition = other.IsCompetition;
            IsOutdoor = other.IsOutdoor;
            Type = other.Type;
            TimeZone = other.TimeZone;
            // Each extension is copied through BaseExtension's copy constructor, keeping the
            // original element order that SequenceEqual relies on.
            Details = new global::Renlarex.Types.Sequence<BaseExtension>(other.Details.Select((element) => new BaseExtension(element)));
        }
        
        /// <summary>
        /// Returns the copy-constructor result typed as object, as ICloneable requires, so callers
        /// cast it back to VenueLocation.
        /// </summary>
        public object Clone()
        {
            return new VenueLocation(this);
        }
        
        /// <summary>
        /// Hashes the same members Equals compares, but only the Count of Details, so extension
        /// contents never affect the hash. For example, two locations that each hold one extension,
        /// and differ only in that extension, hash alike while Equals returns false. HashCode.Add
        /// counts a null member as 0.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = new System.HashCode();
            hashCode.Add(Source);
            hashCode.Add(StfTime);
            hashCode.Add(TimeCode);
            hashCode.Add(VenueLocationId);
            hashCode.Add(Name);
            hashCode.Add(IsCompetition);
            hashCode.Add(IsOutdoor);
            hashCode.Add(Type);
            hashCode.Add(TimeZone);
            hashCode.Add(Details.Count);
            return hashCode.ToHashCode();
        }
        
        /// <summary>
        /// Null gives false and the same instance gives true at once. Otherwise members are
        /// compared in turn, and the first mismatch ends the &amp;&amp; chain.
        /// </summary>
        public bool Equals(VenueLocation other)
        {
            if (other == null) {
                return false;
            }
            if (ReferenceEquals(this, other)) {
                return true;
            }

            // Nested objects and the required string are compared by calling Equals on this
            // instance's member. The nullable flags go through Object.Equals. Details must hold
            // equal elements in the same order.
            return
                Source.Equals(other.Source) &&
                StfTime.Equals(other.StfTime) &&
                TimeCode.Equals(other.TimeCode) &&
                VenueLocationId.Equals(other.VenueLocationId) &&
                Name.Equals(other.Name) &&
                System.Object.Equals(IsCompetition,other.IsCompetition) &&
                System.Object.Equals(IsOutdoor,other.IsOutdoor) &&
                Type.Equals(other.Type) &&
                TimeZone.Equals(other.TimeZone) &&
                Details.SequenceEqual(other.Details);
        }
        
        /// <summary>
        /// The as cast yields null for an argument of another type, so the typed overload then
        /// returns false.
        /// </summary>
        public override bool Equals(object obj) {
            return Equals(obj as VenueLocation);
        }
        
        /// <summary>
        /// Formatting is delegated to the VenueLocationSupport.Instance singleton. This class holds
        /// no formatting logic of its own.
        /// </summary>
        public override string ToString()
        {
            return VenueLocationSupport.Instance.ToString(this);
        }
        
    } // End of class 'VenueLocation'
    public partial class QuamemexTimeCode : global::DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType, System.ICloneable , System.IEquatable<QuamemexTimeCode>
    {
        /// <summary>
        /// Time code value held as TimeCode by every other record here. Unlike them, it has no
        /// StateInfo attribute and no Key member.
        /// </summary>
        public  int TimeCodeSegmentCount { get; set; }
        public  uint Resolution { get; set; }
        public  uint FrameRate { get; set; }
        public  long CreationTimeUTC { get; set; }
        /// <summary>
        /// Both vendor strings have a bound of 20 and start empty, so Equals can call Equals on
        /// them directly.
        /// </summary>
        [global::Omg.Types.Bound(20)]
        public  string VendorTimeCode { get; set; } = string.Empty;
        [global::Omg.Types.Bound(20)]
        public  string VendorKey { get; set; } = string.Empty;
        public  bool IsValid { get; set; }
        
        
        /// <summary>
        /// Sets nothing, so every member keeps its declared default: zeros, empty vendor strings
        /// and IsValid false.
        /// </summary>
        public QuamemexTimeCode()
        {
        }
        
        /// <summary>
        /// Stores the seven values as given. A null vendor string passed here replaces the
        /// empty-string default.
        /// </summary>
        public QuamemexTimeCode(int TimeCodeSegmentCount,uint Resolution,uint FrameRate,long CreationTimeUTC,string VendorTimeCode,string VendorKey,bool IsValid)
        {
            this.TimeCodeSegmentCount = TimeCodeSegmentCount;
            this.Resolution = Resolution;
            this.FrameRate = FrameRate;
            this.CreationTimeUTC = CreationTimeUTC;
            this.VendorTimeCode = VendorTimeCode;
            this.VendorKey = VendorKey;
            this.IsValid = IsValid;
        }
        
        /// <summary>
        /// Every member is a value or an immutable string, so plain assignment already gives an
        /// independent copy. A null source leaves the declared defaults, which makes the result
        /// equal to a new QuamemexTimeCode().
        /// </summary>
        public QuamemexTimeCode(QuamemexTimeCode other)
        {
            if (other == null) {
                return;
            }
            TimeCodeSegmentCount = other.TimeCodeSegmentCount;
            Resolution = other.Resolution;
            FrameRate = other.FrameRate;
            CreationTimeUTC = other.CreationTimeUTC;
            VendorTimeCode = other.VendorTimeCode;
            VendorKey = other.VendorKey;
            IsValid = other.IsValid;
        }
        
        public object Clone()
        {
            return new QuamemexTimeCode(this);
        }
        
        /// <summary>
        /// All seven members enter the hash, the same set that Equals compares, because this type
        /// has no sequences.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = new System.HashCode();
            hashCode.Add(TimeCodeSegmentCount);
            hashCode.Add(Resolution);
            hashCode.Add(FrameRate);
            hashCode.Add(CreationTimeUTC);
            hashCode.Add(VendorTimeCode);
            hashCode.Add(VendorKey);
            hashCode.Add(IsValid);
            return hashCode.ToHashCode();
        }
        
        public bool Equals(QuamemexTimeCode other)
        {
            if (other == null) {
                return false;
            }
            if (ReferenceEquals(this, other)) {
                return true;
            }

            // The strings are compared with String.Equals(string), which is ordinal and
            // case-sensitive, so "ab" and "AB" differ.
            return
                TimeCodeSegmentCount.Equals(other.TimeCodeSegmentCount) &&
                Resolution.Equals(other.Resolution) &&
                FrameRate.Equals(other.FrameRate) &&
                CreationTimeUTC.Equals(other.CreationTimeUTC) &&
                VendorTimeCode.Equals(other.VendorTimeCode) &&
                VendorKey.Equals(other.VendorKey) &&
                IsValid.Equals(other.IsValid);
        }
        
        /// <summary>
        /// An argument of another type becomes null through the as cast, so the result is false.
        /// </summary>
        public override bool Equals(object obj) {
            return Equals(obj as QuamemexTimeCode);
        }
        
        /// <summary>
        /// Formatting is delegated to the QuamemexTimeCodeSupport singleton.
        /// </summary>
        public override string ToString()
        {
            return QuamemexTimeCodeSupport.Instance.ToString(this);
        }
        
    } // End of class 'QuamemexTimeCode'
    
    
    [global::DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.DataServices.StateInfo()]
    public partial class WaterCondition : global::DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType, System.ICloneable , System.IEquatable<WaterCondition>
    {
        /// <summary>
        /// Reference record keyed by WaterConditionId, with a bound of 20 on the key. Weather has
        /// an optional member of the same name and bound.
        /// </summary>
        [global::Omg.Types.Key()]
        [global::Omg.Types.Bound(20)]
        public  string WaterConditionId { get; set; } = string.Empty;
        public  BaseSource Source { get; set; }
        public  StfTime StfTime { get; set; }
        public  QuamemexTimeCode TimeCode { get; set; }
        [global::Omg.Types.Bound(80)]
        public  string Description { get; set; } = string.Empty;
        
        
        /// <summary>
        /// Only the three header objects are allocated here. Both strings already start empty
        /// through their initializers.
        /// </summary>
        public WaterCondition()
        {
            Source = new BaseSource();
            StfTime = new StfTime();
            TimeCode = new QuamemexTimeCode();
        }
        
        /// <summary>
        /// Argument order is Id then Description, shared by WindDirection but reversed in
        /// WeatherCondition. Both are strings, so a swapped call still compiles.
        /// </summary>
        public WaterCondition(BaseSource Source,StfTime StfTime,QuamemexTimeCode TimeCode,string WaterConditionId,string Description)
        {
            this.Source = Source;
            this.StfTime = StfTime;
            this.TimeCode = TimeCode;
            this.WaterConditionId = WaterConditionId;
            this.Description = Description;
        }
        
        /// <summary>
        /// A null source leaves the three headers null and both strings empty. Otherwise the
        /// headers are copied through their own copy constructors and the strings are assigned
        /// directly.
        /// </summary>
        public WaterCondition(WaterCondition other)
        {
            if (other == null) {
                return;
            }
            Source = new BaseSource(other.Source);
            StfTime = new StfTime(other.StfTime);
            TimeCode = new QuamemexTimeCode(other.TimeCode);
            WaterConditionId = other.WaterConditionId;
            Description = other.Description;
        }
        
        public object Clone()
        {
            return new WaterCondition(this);
        }
        
        /// <summary>
        /// There are no sequences here, so every member enters the hash in full.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = new System.HashCode();
            hashCode.Add(Source);
            hashCode.Add(StfTime);
            hashCode.Add(TimeCode);
            hashCode.Add(WaterConditionId);
            hashCode.Add(Description);
            return hashCode.ToHashCode();
        }
        
        public bool Equals(WaterCondition other)
        {
            if (other == null) {
                return false;
            }
            if (ReferenceEquals(this, other)) {
                return true;
            }

            // Compares headers first, then the key and Description. All five must be non-null on
            // this side, because Equals is called on them directly.
            return
                Source.Equals(other.Source) &&
                StfTime.Equals(other.StfTime) &&
                TimeCode.Equals(other.TimeCode) &&
                WaterConditionId.Equals(other.WaterConditionId) &&
                Description.Equals(other.Description);
        }
        
        /// <summary>
        /// A non-WaterCondition argument becomes null through the cast and compares unequal.
        /// </summary>
        public override bool Equals(object obj) {
            return Equals(obj as WaterCondition);
        }
        
        public override string ToString()
        {
            // Formatting is delegated to the WaterConditionSupport singleton.
            return WaterConditionSupport.Instance.ToString(this);
        }
        
    } // End of class 'WaterCondition'
    [global::DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.DataServices.StateInfo()]
    public partial class Weather : global::DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType, System.ICloneable , System.IEquatable<Weather>
    {
        /// <summary>
        /// A weather report is identified by three Key members together: VenueLocationId,
        /// DateTimeId and ReportTypeId. VenueLocationId has the same name and bound of 40 as the
        /// VenueLocation key.
        /// </summary>
        [global::Omg.Types.Key()]
        [global::Omg.Types.Bound(40)]
        public  string VenueLocationId { get; set; } = string.Empty;
        public  BaseSource Source { get; set; }
        public  StfTime StfTime { get; set; }
        public  QuamemexTimeCode TimeCode { get; set; }
        /// <summary>
        /// DateTimeId is a nested object. The parameterless constructor allocates it, and the copy
        /// constructor copies it through BaseMeasurementDateTime's copy constructor.
        /// </summary>
        [global::Omg.Types.Key()]
        public  BaseMeasurementDateTime DateTimeId { get; set; }
        /// <summary>
        /// Forecasts and the other five sequences are get-only, so only constructors set them.
        /// Equals compares their contents in order, but the hash uses only their counts.
        /// </summary>
        public  ISequence<BaseCodeDescription> Forecasts { get; }
        /// <summary>
        /// Object.Equals boxes both sides, so two null humidities match, and float's Equals treats
        /// two NaN values as equal too.
        /// </summary>
        [global::Omg.Types.Optional()]
        public  float? Humidity { get; set; }
        /// <summary>
        /// WeatherConditionId and WindDirectionId are required and start empty. WaterConditionId
        /// and SnowIceConditionId are optional and start null, which is why Equals uses
        /// Object.Equals for those two only.
        /// </summary>
        [global::Omg.Types.Bound(20)]
        public  string WeatherConditionId { get; set; } = string.Empty;
        public  ISequence<BaseUnitValue> Precipitations { get; }
        /// <summary>
        /// Optional enum: null means no precipitation type was given, and the parameterless
        /// constructor leaves it null.
        /// </summary>
        [global::Omg.Types.Optional()]
        public  WeatherPrecipitationTypeKind? PrecipitationType { get; set; }
        [global::Omg.Types.Optional()]
        [global::Omg.Types.Bound(20)]
        public  string WaterConditionId { get; set; }
        public  ISequence<BaseUnitValue> Pressures { get; }
        [global::Omg.Types.Key()]
        public  WeatherReportTypeIdKind ReportTypeId { get; set; }
        [global::Omg.Types.Optional()]
        [global::Omg.Types.Bound(20)]
        public  string SnowIceConditionId { get; set; }
        public  ISequence<BaseTemperature> Temperatures { get; }
        public  ISequence<BaseExtension> WindSpeeds { get; }
        [global::Omg.Types.Bound(20)]
        public  string WindDirectionId { get; set; } = string.Empty;
        public  ISequence<BaseExtension> Details { get; }
        
        
        /// <summary>
        /// Allocates the headers, DateTimeId and all six sequences empty, and sets ReportTypeId to
        /// UNDEFINED. Humidity, PrecipitationType and the two optional identifiers stay null.
        /// </summary>
        public Weather()
        {
            Source = new BaseSource();
            StfTime = new StfTime();
            TimeCode = new QuamemexTimeCode();
            DateTimeId = new BaseMeasurementDateTime();
            Forecasts = new global::Renlarex.Types.Sequence<BaseCodeDescription>();
            Precipitations = new global::Renlarex.Types.Sequence<BaseUnitValue>();
            Pressures = new global::Renlarex.Types.Sequence<BaseUnitValue>();
            ReportTypeId = WeatherReportTypeIdKind.UNDEFINED;
            Temperatures = new global::Renlarex.Types.Sequence<BaseTemperature>();
            WindSpeeds = new global::Renlarex.Types.Sequence<BaseExtension>();
            Details = new global::Renlarex.Types.Sequence<BaseExtension>();
        }
        
        /// <summary>
        /// Stores all eighteen arguments as given, sequences included, so the record shares them
        /// with the caller. Headers come first in the parameter list, then the other members in
        /// declaration order.
        /// </summary>
        public Weather(BaseSource Source,StfTime StfTime,QuamemexTimeCode TimeCode,string VenueLocationId,BaseMeasurementDateTime DateTimeId,ISequence<BaseCodeDescription> Forecasts,float? Humidity,string WeatherConditionId,ISequence<BaseUnitValue> Precipitations,WeatherPrecipitationTypeKind? PrecipitationType,string WaterConditionId,ISequence<BaseUnitValue> Pressures,WeatherReportTypeIdKind ReportTypeId,string SnowIceConditionId,ISequence<BaseTemperature> Temperatures,ISequence<BaseExtension> WindSpeeds,string WindDirectionId,ISequence<BaseExtension> Details)
        {
            this.Source = Source;
            this.StfTime = StfTime;
            this.TimeCode = TimeCode;
            this.VenueLocationId = VenueLocationId;
            this.DateTimeId = DateTimeId;
            this.Forecasts = Forecasts;
            this.Humidity = Humidity;
            this.WeatherConditionId = WeatherConditionId;
            this.Precipitations = Precipitations;
            this.PrecipitationType = PrecipitationType;
            this.WaterConditionId = WaterConditionId;
            this.Pressures = Pressures;
            this.ReportTypeId = ReportTypeId;
            this.SnowIceConditionId = SnowIceConditionId;
            this.Temperatures = Temperatures;
            this.WindSpeeds = WindSpeeds;
            this.WindDirectionId = WindDirectionId;
            this.Details = Details;
        }
        
        /// <summary>
        /// A null source returns at once. The four strings with initializers stay empty, and
        /// everything else, including all six sequences and DateTimeId, stays null.
        /// </summary>
        public Weather(Weather other)
        {
            if (other == null) {
                return;
            }
            Source = new BaseSource(other.Source);
            StfTime = new StfTime(other.StfTime);
            TimeCode = new QuamemexTimeCode(other.TimeCode);
            VenueLocationId = other.VenueLocationId;
            DateTimeId = new BaseMeasurementDateTime(other.DateTimeId);
            // Each sequence is rebuilt element by element through its element type's copy
            // constructor, in the original order. Precipitations and Pressures hold BaseUnitValue,
            // and WindSpeeds uses BaseExtension like Details.
            Forecasts = new global::Renlarex.Types.Sequence<BaseCodeDescription>(other.Forecasts.Select((element) => new BaseCodeDescription(element)));
            Humidity = other.Humidity;
            WeatherConditionId = other.WeatherConditionId;
            Precipitations = new global::Renlarex.Types.Sequence<BaseUnitValue>(other.Precipitations.Select((element) => new BaseUnitValue(element)));
            // Assigning only when a value is present gives the same result as a plain assignment,
            // because the property already starts null.
            if(other.PrecipitationType.HasValue) {
                PrecipitationType = other.PrecipitationType;
            }
            WaterConditionId = other.WaterConditionId;
            Pressures = new global::Renlarex.Types.Sequence<BaseUnitValue>(other.Pressures.Select((element) => new BaseUnitValue(element)));
            ReportTypeId = other.ReportTypeId;
            SnowIceConditionId = other.SnowIceConditionId;
            Temperatures = new global::Renlarex.Types.Sequence<BaseTemperature>(other.Temperatures.Select((element) => new BaseTemperature(element)));
            WindSpeeds = new global::Renlarex.Types.Sequence<BaseExtension>(other.WindSpeeds.Select((element) => new BaseExtension(element)));
            WindDirectionId = other.WindDirectionId;
            Details = new global::Renlarex.Types.Sequence<BaseExtension>(other.Details.Select((element) => new BaseExtension(element)));
        }
        
        public object Clone()
        {
            return new Weather(this);
        }
        
        /// <summary>
        /// All six sequences contribute only their Count. For example, two reports that differ only
        /// in the value of their single Temperatures entry hash alike, while Equals still tells
        /// them apart.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = new System.HashCode();
            hashCode.Add(Source);
            hashCode.Add(StfTime);
            hashCode.Add(TimeCode);
            hashCode.Add(VenueLocationId);
            hashCode.Add(DateTimeId);
            hashCode.Add(Forecasts.Count);
            hashCode.Add(Humidity);
            hashCode.Add(WeatherConditionId);
            hashCode.Add(Precipitations.Count);
            hashCode.Add(PrecipitationType);
            hashCode.Add(WaterConditionId);
            hashCode.Add(Pressures.Count);
            hashCode.Add(ReportTypeId);
            hashCode.Add(SnowIceConditionId);
            hashCode.Add(Temperatures.Count);
            hashCode.Add(WindSpeeds.Count);
            hashCode.Add(WindDirectionId);
            hashCode.Add(Details.Count);
            return hashCode.ToHashCode();
        }
        
        /// <summary>
        /// Null gives false and the same instance gives true at once. Then the eighteen members are
        /// compared in declaration order.
        /// </summary>
        public bool Equals(Weather other)
        {
            if (other == null) {
                return false;
            }
            if (ReferenceEquals(this, other)) {
                return true;
            }

            // SequenceEqual is used for the six sequences, so element order matters. Object.Equals
            // is used for the four optional members: Humidity, PrecipitationType, WaterConditionId
            // and SnowIceConditionId.
            return
                Source.Equals(other.Source) &&
                StfTime.Equals(other.StfTime) &&
                TimeCode.Equals(other.TimeCode) &&
                VenueLocationId.Equals(other.VenueLocationId) &&
                DateTimeId.Equals(other.DateTimeId) &&
                Forecasts.SequenceEqual(other.Forecasts) &&
                System.Object.Equals(Humidity,other.Humidity) &&
                WeatherConditionId.Equals(other.WeatherConditionId) &&
                Precipitations.SequenceEqual(other.Precipitations) &&
                System.Object.Equals(PrecipitationType,other.PrecipitationType) &&
                System.Object.Equals(WaterConditionId,other.WaterConditionId) &&
                Pressures.SequenceEqual(other.Pressures) &&
                ReportTypeId.Equals(other.ReportTypeId) &&
                System.Object.Equals(SnowIceConditionId,other.SnowIceConditionId) &&
                Temperatures.SequenceEqual(other.Temperatures) &&
                WindSpeeds.SequenceEqual(other.WindSpeeds) &&
                WindDirectionId.Equals(other.WindDirectionId) &&
                Details.SequenceEqual(other.Details);
        }
        
        /// <summary>
        /// A non-Weather argument becomes null through the cast and compares unequal.
        /// </summary>
        public override bool Equals(object obj) {
            return Equals(obj as Weather);
        }
        
        public override string ToString()
        {
            // Formatting is delegated to the WeatherSupport singleton.
            return WeatherSupport.Instance.ToString(this);
        }
        
    } // End of class 'Weather'
    
    
    [global::DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.DataServices.StateInfo()]
    public partial class WeatherCondition : global::DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType, System.ICloneable , System.IEquatable<WeatherCondition>
    {
        /// <summary>
        /// Reference record keyed by WeatherConditionId with a bound of 20. Weather has a required
        /// member of the same name and bound.
        /// </summary>
        [global::Omg.Types.Key()]
        [global::Omg.Types.Bound(20)]
        public  string WeatherConditionId { get; set; } = string.Empty;
        public  BaseSource Source { get; set; }
        public  StfTime StfTime { get; set; }
        public  QuamemexTimeCode TimeCode { get; set; }
        [global::Omg.Types.Bound(80)]
        public  string Description { get; set; } = string.Empty;
        
        
        /// <summary>
        /// Allocates the three headers. Description and the key start empty through their
        /// initializers.
        /// </summary>
        public WeatherCondition()
        {
            Source = new BaseSource();
            StfTime = new StfTime();
            TimeCode = new QuamemexTimeCode();
        }
        
        /// <summary>
        /// Description comes before WeatherConditionId here, the reverse of WaterCondition and
        /// WindDirection. Both are strings, so a swapped call compiles silently.
        /// </summary>
        public WeatherCondition(BaseSource Source,StfTime StfTime,QuamemexTimeCode TimeCode,string Description,string WeatherConditionId)
        {
            this.Source = Source;
            this.StfTime = StfTime;
            this.TimeCode = TimeCode;
            this.Description = Description;
            this.WeatherConditionId = WeatherConditionId;
        }
        
        /// <summary>
        /// A null source leaves the headers null and both strings empty. Otherwise the headers go
        /// through their copy constructors and the strings are assigned directly.
        /// </summary>
        public WeatherCondition(WeatherCondition other)
        {
            if (other == null) {
                return;
            }
            Source = new BaseSource(other.Source);
            StfTime = new StfTime(other.StfTime);
            TimeCode = new QuamemexTimeCode(other.TimeCode);
            Description = other.Description;
            WeatherConditionId = other.WeatherConditionId;
        }
        
        public object Clone()
        {
            return new WeatherCondition(this);
        }
        
        /// <summary>
        /// Every member enters the hash, the same five that Equals compares.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = new System.HashCode();
            hashCode.Add(Source);
            hashCode.Add(StfTime);
            hashCode.Add(TimeCode);
            hashCode.Add(Description);
            hashCode.Add(WeatherConditionId);
            return hashCode.ToHashCode();
        }
        
        public bool Equals(WeatherCondition other)
        {
            if (other == null) {
                return false;
            }
            if (ReferenceEquals(this, other)) {
                return true;
            }

            // Headers are compared first, then Description before the key, matching the field
            // order of this class's constructors.
            return
                Source.Equals(other.Source) &&
                StfTime.Equals(other.StfTime) &&
                TimeCode.Equals(other.TimeCode) &&
                Description.Equals(other.Description) &&
                WeatherConditionId.Equals(other.WeatherConditionId);
        }
        
        /// <summary>
        /// A non-WeatherCondition argument becomes null through the cast and compares unequal.
        /// </summary>
        public override bool Equals(object obj) {
            return Equals(obj as WeatherCondition);
        }
        
        public override string ToString()
        {
            // Formatting is delegated to the WeatherConditionSupport singleton.
            return WeatherConditionSupport.Instance.ToString(this);
        }
        
    } // End of class 'WeatherCondition'
    [global::DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.DataServices.StateInfo()]
    public partial class WindDirection : global::DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType, System.ICloneable , System.IEquatable<WindDirection>
    {
        /// <summary>
        /// Reference record keyed by WindDirectionId with a bound of 20. Weather has a required
        /// member of the same name and bound.
        /// </summary>
        [global::Omg.Types.Key()]
        [global::Omg.Types.Bound(20)]
        public  string WindDirectionId { get; set; } = string.Empty;
        public  BaseSource Source { get; set; }
        public  StfTime StfTime { get; set; }
        public  QuamemexTimeCode TimeCode { get; set; }
        [global::Omg.Types.Bound(80)]
        public  string Description { get; set; } = string.Empty;
        
        
        /// <summary>
        /// Allocates the three headers. Both strings start empty through their initializers.
        /// </summary>
        public WindDirection()
        {
            Source = new BaseSource();
            StfTime = new StfTime();
            TimeCode = new QuamemexTimeCode();
        }
        
        /// <summary>
        /// Id comes before Description, as in WaterCondition. The arguments are stored without
        /// copying.
        /// </summary>
        public WindDirection(BaseSource Source,StfTime StfTime,QuamemexTimeCode TimeCode,string WindDirectionId,string Description)
        {
            this.Source = Source;
            this.StfTime = StfTime;
            this.TimeCode = TimeCode;
            this.WindDirectionId = WindDirectionId;
            this.Description = Description;
        }
        
        /// <summary>
        /// A null source leaves the headers null and both strings empty. Otherwise the headers are
        /// copied through their own copy constructors.
        /// </summary>
        public WindDirection(WindDirection other)
        {
            if (other == null) {
                return;
            }
            Source = new BaseSource(other.Source);
            StfTime = new StfTime(other.StfTime);
            TimeCode = new QuamemexTimeCode(other.TimeCode);
            WindDirectionId = other.WindDirectionId;
            Description = other.Description;
        }
        
        public object Clone()
        {
            return new WindDirection(this);
        }
        
        /// <summary>
        /// With no sequences, all five members enter the hash in full.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = new System.HashCode();
            hashCode.Add(Source);
            hashCode.Add(StfTime);
            hashCode.Add(TimeCode);
            hashCode.Add(WindDirectionId);
            hashCode.Add(Description);
            return hashCode.ToHashCode();
        }
        
        public bool Equals(WindDirection other)
        {
            if (other == null) {
                return false;
            }
            if (ReferenceEquals(this, other)) {
                return true;
            }

            // Headers first, then the key and Description. Equals is called on each member of this
            // instance directly.
            return
                Source.Equals(other.Source) &&
                StfTime.Equals(other.StfTime) &&
                TimeCode.Equals(other.TimeCode) &&
                WindDirectionId.Equals(other.WindDirectionId) &&
                Description.Equals(other.Description);
        }
        
        /// <summary>
        /// A non-WindDirection argument becomes null through the cast and compares unequal.
        /// </summary>
        public override bool Equals(object obj) {
            return Equals(obj as WindDirection);
        }
        
        public override string ToString()
        {
            // Formatting is delegated to the WindDirectionSupport singleton.
            return WindDirectionSupport.Instance.ToString(this);
        }
        
    } // End of class 'WindDirection'
} // End of namespace
