namespace DradeZa.Feed.ServiceContract {
    using Omg.Types;
    using System;
    using System.Linq;

    /// <summary>
    /// A keyed temperature reading sent on the data bus. Copy, equality and hashing cover all four
    /// members.
    /// </summary>
    public class BaseTemperature : global::DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType, ICloneable, IEquatable<BaseTemperature> {

        /// <summary>
        /// Unit, Code and Pos together form the key. Samples with the same three values are the
        /// same instance on the bus, so adding or removing a Key attribute changes instance
        /// identity.
        /// </summary>
        [Key]
        public BaseTemperatureUnitKind Unit { get; set; }

        [Key]
        public BaseTemperatureCodeKind Code { get; set; }

        [Key]
        [Bound(3)]
        public string Pos { get; set; } = string.Empty;

        /// <summary>
        /// Value is not part of the key, so a new Value for the same key updates that instance.
        /// </summary>
        [Bound(8)]
        public string Value { get; set; } = string.Empty;

        /// <summary>
        /// BaseTemperature default constructor
        /// </summary>
        public BaseTemperature() {
            // Enums are set to UNDEFINED explicitly rather than left at their zero value.
            Unit = BaseTemperatureUnitKind.UNDEFINED;
            Code = BaseTemperatureCodeKind.UNDEFINED;
        }

        /// <summary>
        /// BaseTemperature default constructor
        /// </summary>
        public BaseTemperature(BaseTemperatureUnitKind Unit, BaseTemperatureCodeKind Code, string Pos, string Value) {
            this.Unit = Unit;
            this.Code = Code;
            this.Pos = Pos;
            this.Value = Value;
        }

        /// <summary>
        /// BaseTemperature copy constructor
        /// </summary>
        public BaseTemperature(BaseTemperature other) {
            // With a null argument nothing is copied and the default constructor is not run. Pos
            // and Value keep their empty-string initializers, and Unit and Code hold the enum's
            // zero value rather than UNDEFINED.
            if (other == null) {
                return;
            }
            Unit = other.Unit;
            Code = other.Code;
            // Strings are immutable, so sharing the reference is enough for a full copy.
            Pos = other.Pos;
            Value = other.Value;
        }

        /// <summary>
        /// This function clones (deep-copies) this instance.
        /// </summary>
        /// <returns> Cloned object of this instance.</returns>
        public object Clone() => new BaseTemperature(this);

        /// <summary>
        /// This function returns the hash-code of this instance.
        /// </summary>
        /// <returns> Hash-code of this instance.</returns>
        public override int GetHashCode() {
            // System.HashCode is seeded per process, so this value changes between runs and
            // machines. It must not be sent over the bus or stored; it is fit only for in-memory
            // sets and dictionaries. A null member is added as zero.
            var __result = new System.HashCode();
            __result.Add(Unit);
            __result.Add(Code);
            __result.Add(Pos);
            __result.Add(Value);
            return __result.ToHashCode();
        }

        /// <summary>
        /// This function evaluates the supplied instance to see if it is equal
        /// to this.
        /// </summary>
        /// <param name="other"> Object to compare against this.</param>
        /// <returns> True if the two instances are equal according to the
        /// Object Management Group's Extensible and Dynamic Topic Types for
        /// DDS standard.In order for two objects to be equal, all of their
        /// data members must be equal. For sequences, equal members imply
        /// having the same size and the same values up to the two objects's
        /// lengths.For structures, equal members imply having equal values
        /// for each field.For unions, equal members imply having the same
        /// discriminator value and equal values for the corresponding union
        /// member.If any errors are encountered, the return value defaults
        /// to false.</returns>
        public bool Equals( BaseTemperature other) {
            if (other == null) {
                return false;
            }
            // The null check must come first. After it, the reference check skips the
            // member-by-member comparison when both sides are the same object.
            if (object.ReferenceEquals(this, other)) {
                return true;
            }
            // Strings compare by ordinal, case-sensitive equality. Pos and Value are called as
            // instance methods, so they must be non-null; the initializers keep them empty rather
            // than null.
            return Unit.Equals(other.Unit) &&
                   Code.Equals(other.Code) &&
                   Pos.Equals(other.Pos) &&
                   Value.Equals(other.Value);
        }

        /// <summary>
        /// The as cast yields null for any object of another type, and the typed Equals turns that
        /// null into false.
        /// </summary>
        public override bool Equals(object obj) => Equals(obj as BaseTemperature);

        /// <summary>
        /// Text formatting is handed to the shared support instance for this type.
        /// </summary>
        public override string ToString() => BaseTemperatureSupport.Instance.ToString(this);
    }

}

namespace DradeZa.Feed.ServiceContract {
    using Omg.Types;
    using System;
    using System.Linq;

    /// <summary>
    /// A timing record with no key members, so every sample belongs to one instance. All strings
    /// are capped at 12 characters and start empty, never null.
    /// </summary>
    public class BaseTiming : global::DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType, ICloneable, IEquatable<BaseTiming> {

        public bool IsGoalKeeperIn { get; set; }

        [Bound(12)]
        public string TimePlayed { get; set; } = string.Empty;

        [Bound(12)]
        public string TimePlayedMin { get; set; } = string.Empty;

        [Bound(12)]
        public string TimeIn { get; set; } = string.Empty;

        /// <summary>
        /// BaseTiming default constructor
        /// </summary>
        public BaseTiming() {
        }

        /// <summary>
        /// BaseTiming default constructor
        /// </summary>
        public BaseTiming(string TimePlayed, string TimePlayedMin, string TimeIn, bool IsGoalKeeperIn) {
            this.TimePlayed = TimePlayed;
            this.TimePlayedMin = TimePlayedMin;
            this.TimeIn = TimeIn;
            this.IsGoalKeeperIn = IsGoalKeeperIn;
        }

        /// <summary>
        /// BaseTiming copy constructor
        /// </summary>
        public BaseTiming(BaseTiming other) {
            if (other == null) {
                return;
            }
            TimePlayed = other.TimePlayed;
            TimePlayedMin = other.TimePlayedMin;
            TimeIn = other.TimeIn;
            IsGoalKeeperIn = other.IsGoalKeeperIn;
        }

        /// <summary>
        /// This function clones (deep-copies) this instance.
        /// </summary>
        /// <returns> Cloned object of this instance.</returns>
        public object Clone() => new BaseTiming(this);

        /// <summary>
        /// This function returns the hash-code of this instance.
        /// </summary>
        /// <returns> Hash-code of this instance.</returns>
        public override int GetHashCode() {
            var __result = new System.HashCode();
            __result.Add(TimePlayed);
            __result.Add(TimePlayedMin);
            __result.Add(TimeIn);
            __result.Add(IsGoalKeeperIn);
            return __result.ToHashCode();
        }

        /// <summary>
        /// This function evaluates the supplied instance to see if it is equal
        /// to this.
        /// </summary>
        /// <param name="other"> Object to compare against this.</param>
        /// <returns> True if the two instances are equal according to the
        /// Object Management Group's Extensible and Dynamic Topic Types for
        /// DDS standard.In order for two objects to be equal, all of their
        /// data members must be equal. For sequences, equal members imply
        /// having the same size and the same values up to the two objects's
        /// lengths.For structures, equal members imply having equal values
        /// for each field.For unions, equal members imply having the same
        /// discriminator value and equal values for the corresponding union
        /// member.If any errors are encountered, the return value defaults
        /// to false.</returns>
        public bool Equals( BaseTiming other) {
            if (other == null) {
                return false;
            }
            if (object.ReferenceEquals(this, other)) {
                return true;
            }
            return TimePlayed.Equals(other.TimePlayed) &&
                   TimePlayedMin.Equals(other.TimePlayedMin) &&
                   TimeIn.Equals(other.TimeIn) &&
                   IsGoalKeeperIn.Equals(other.IsGoalKeeperIn);
        }

        public override bool Equals(object obj) => Equals(obj as BaseTiming);

        public override string ToString() => BaseTimingSupport.Instance.ToString(this);
    }

}

namespace DradeZa.Feed.ServiceContract {
    using Omg.Types;
    using System;
    using System.Linq;

    /// <summary>
    /// A uniform keyed by number, with an ordered list of parts and an optional image reference.
    /// The copy constructor makes a deep copy of every part.
    /// </summary>
    public class BaseUniform : global::DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType, ICloneable, IEquatable<BaseUniform> {

        /// <summary>
        /// Number is the only key member, so uniforms with the same number are one instance. Parts
        /// and ImageReference are carried data.
        /// </summary>
        [Key]
        public int Number { get; set; }

        public ISequence<BaseUniformPart> Parts { get; }

        [Optional]
        public BaseBinaryReference ImageReference { get; set; }

        /// <summary>
        /// BaseUniform default constructor
        /// </summary>
        public BaseUniform() {
            // Parts starts empty and, having no setter, is filled in place.
            Parts = new Renlarex.Types.Sequence<BaseUniformPart>();
        }

        /// <summary>
        /// BaseUniform default constructor
        /// </summary>
        public BaseUniform(int Number, ISequence<BaseUniformPart> Parts, BaseBinaryReference ImageReference) {
            this.Number = Number;
            // The sequence is stored as given, not copied, so the caller and this record share it.
            // Parts has no setter, so later changes go through that shared sequence.
            this.Parts = Parts;
            this.ImageReference = ImageReference;
        }

        /// <summary>
        /// BaseUniform copy constructor
        /// </summary>
        public BaseUniform(BaseUniform other) {
            // With a null argument nothing is copied and the default constructor is not run, so
            // Parts and ImageReference stay null and Number stays zero.
            if (other == null) {
                return;
            }
            Number = other.Number;
            // Each part is copied through its own copy constructor, so the clone owns new part
            // objects and an edit to one never shows in the other.
            Parts = new Renlarex.Types.Sequence<BaseUniformPart>(other.Parts.Select(element => new BaseUniformPart(element)));
            if (other.ImageReference != null) {
                ImageReference = new BaseBinaryReference(other.ImageReference);
            }
        }

        /// <summary>
        /// This function clones (deep-copies) this instance.
        /// </summary>
        /// <returns> Cloned object of this instance.</returns>
        public object Clone() => new BaseUniform(this);

        /// <summary>
        /// This function returns the hash-code of this instance.
        /// </summary>
        /// <returns> Hash-code of this instance.</returns>
        public override int GetHashCode() {
            var __result = new System.HashCode();
            __result.Add(Number);
            // Only the element count of Parts goes into the hash, never the parts themselves. This
            // stays consistent with Equals because sequences that compare equal always have the
            // same count. For example, two uniforms with Number 7 and two parts each hash alike
            // even when every color differs, and only Equals tells them apart.
            __result.Add(Parts.Count);
            __result.Add(ImageReference);
            return __result.ToHashCode();
        }

        /// <summary>
        /// This function evaluates the supplied instance to see if it is equal
        /// to this.
        /// </summary>
        /// <param name="other"> Object to compare against this.</param>
        /// <returns> True if the two instances are equal according to the
        /// Object Management Group's Extensible and Dynamic Topic Types for
        /// DDS standard.In order for two objects to be equal, all of their
        /// data members must be equal. For sequences, equal members imply
        /// having the same size and the same values up to the two objects's
        /// lengths.For structures, equal members imply having equal values
        /// for each field.For unions, equal members imply having the same
        /// discriminator value and equal values for the corresponding union
        /// member.If any errors are encountered, the return value defaults
        /// to false.</returns>
        public bool Equals( BaseUniform other) {
            if (other == null) {
                return false;
            }
            if (object.ReferenceEquals(this, other)) {
                return true;
            }
            // SequenceEqual compares parts pairwise in order using each part's Equals, so the same
            // parts in a different order are unequal. ImageReference is optional and goes through
            // object.Equals.
            return Number.Equals(other.Number) &&
                   Parts.SequenceEqual(other.Parts) &&
                   object.Equals(ImageReference, other.ImageReference);
        }

        public override bool Equals(object obj) => Equals(obj as BaseUniform);

        public override string ToString() => BaseUniformSupport.Instance.ToString(this);
    }

}

namespace DradeZa.Feed.ServiceContract {
    using Omg.Types;
    using System;
    using System.Linq;

    /// <summary>
    /// One keyed piece of a uniform, with a named color capped at 40 characters and an optional RGB
    /// value.
    /// </summary>
    public class BaseUniformPart : global::DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType, ICloneable, IEquatable<BaseUniformPart> {

        /// <summary>
        /// Code and Person form the key together; Color and RGB are carried data.
        /// </summary>
        [Key]
        public BaseUniformPartCodeKind Code { get; set; }

        [Key]
        public BaseUniformPartPersonKind Person { get; set; }

        [Optional]
        public BaseRGBColor RGB { get; set; }

        [Bound(40)]
        public string Color { get; set; } = string.Empty;

        /// <summary>
        /// BaseUniformPart default constructor
        /// </summary>
        public BaseUniformPart() {
            // Enums are set to UNDEFINED explicitly; RGB is optional and stays null.
            Code = BaseUniformPartCodeKind.UNDEFINED;
            Person = BaseUniformPartPersonKind.UNDEFINED;
        }

        /// <summary>
        /// BaseUniformPart default constructor
        /// </summary>
        public BaseUniformPart(BaseUniformPartCodeKind Code, BaseUniformPartPersonKind Person, string Color, BaseRGBColor RGB) {
            this.Code = Code;
            this.Person = Person;
            this.Color = Color;
            this.RGB = RGB;
        }

        /// <summary>
        /// BaseUniformPart copy constructor
        /// </summary>
        public BaseUniformPart(BaseUniformPart other) {
            if (other == null) {
                return;
            }
            Code = other.Code;
            Person = other.Person;
            Color = other.Color;
            // RGB is optional; a null color stays null instead of being copied.
            if (other.RGB != null) {
                RGB = new BaseRGBColor(other.RGB);
            }
        }

        /// <summary>
        /// This function clones (deep-copies) this instance.
        /// </summary>
        /// <returns> Cloned object of this instance.</returns>
        public object Clone() => new BaseUniformPart(this);

        /// <summary>
        /// This function returns the hash-code of this instance.
        /// </summary>
        /// <returns> Hash-code of this instance.</returns>
        public override int GetHashCode() {
            var __result = new System.HashCode();
            __result.Add(Code);
            __result.Add(Person);
            __result.Add(Color);
            __result.Add(RGB);
            return __result.ToHashCode();
        }

        /// <summary>
        /// This function evaluates the supplied instance to see if it is equal
        /// to this.
        /// </summary>
        /// <param name="other"> Object to compare against this.</param>
        /// <returns> True if the two instances are equal according to the
        /// Object Management Group's Extensible and Dynamic Topic Types for
        /// DDS standard.In order for two objects to be equal, all of their
        /// data members must be equal. For sequences, equal members imply
        /// having the same size and the same values up to the two objects's
        /// lengths.For structures, equal members imply having equal values
        /// for each field.For unions, equal members imply having the same
        /// discriminator value and equal values for the corresponding union
        /// member.If any errors are encountered, the return value defaults
        /// to false.</returns>
        public bool Equals( BaseUniformPart other) {
            if (other == null) {
                return false;
            }
            if (object.ReferenceEquals(this, other)) {
                return true;
            }
            return Code.Equals(other.Code) &&
                   Person.Equals(other.Person) &&
                   Color.Equals(other.Color) &&
                   object.Equals(RGB, other.RGB);
        }

        public override bool Equals(object obj) => Equals(obj as BaseUniformPart);

        public override string ToString() => BaseUniformPartSupport.Instance.ToString(this);
    }

}

namespace DradeZa.Feed.ServiceContract {
    using Omg.Types;
    using System;
    using System.Linq;

    /// <summary>
    /// A unit and value pair kept as text, keyed by unit.
    /// </summary>
    public class BaseUnitValue : global::DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType, ICloneable, IEquatable<BaseUnitValue> {

        /// <summary>
        /// Unit is the key and Value the carried data; both are capped at 10 characters.
        /// </summary>
        [Key]
        [Bound(10)]
        public string Unit { get; set; } = string.Empty;

        [Bound(10)]
        public string Value { get; set; } = string.Empty;

        /// <summary>
        /// BaseUnitValue default constructor
        /// </summary>
        public BaseUnitValue() {
        }

        /// <summary>
        /// BaseUnitValue default constructor
        /// </summary>
        public BaseUnitValue(string Unit, string Value) {
            this.Unit = Unit;
            this.Value = Value;
        }

        /// <summary>
        /// BaseUnitValue copy constructor
        /// </summary>
        public BaseUnitValue(BaseUnitValue other) {
            if (other == null) {
                return;
            }
            Unit = other.Unit;
            Value = other.Value;
        }

        /// <summary>
        /// This function clones (deep-copies) this instance.
        /// </summary>
        /// <returns> Cloned object of this instance.</returns>
        public object Clone() => new BaseUnitValue(this);

        /// <summary>
        /// This function returns the hash-code of this instance.
        /// </summary>
        /// <returns> Hash-code of this instance.</returns>
        public override int GetHashCode() {
            var __result = new System.HashCode();
            __result.Add(Unit);
            __result.Add(Value);
            return __result.ToHashCode();
        }

        /// <summary>
        /// This function evaluates the supplied instance to see if it is equal
        /// to this.
        /// </summary>
        /// <param name="other"> Object to compare against this.</param>
        /// <returns> True if the two instances are equal according to the
        /// Object Management Group's Extensible and Dynamic Topic Types for
        /// DDS standard.In order for two objects to be equal, all of their
        /// data members must be equal. For sequences, equal members imply
        /// having the same size and the same values up to the two objects's
        /// lengths.For structures, equal members imply having equal values
        /// for each field.For unions, equal members imply having the same
        /// discriminator value and equal values for the corresponding union
        /// member.If any errors are encountered, the return value defaults
        /// to false.</returns>
        public bool Equals( BaseUnitValue other) {
            if (other == null) {
                return false;
            }
            if (object.ReferenceEquals(this, other)) {
                return true;
            }
            return Unit.Equals(other.Unit) &&
                   Value.Equals(other.Value);
        }

        public override bool Equals(object obj) => Equals(obj as BaseUnitValue);

        public override string ToString() => BaseUnitValueSupport.Instance.ToString(this);
    }

}

namespace DradeZa.Feed.ServiceContract {
    using Omg.Types;
    using System;
    using System.Linq;

    /// <summary>
    /// A progress counter with no key members. It carries a required time stamp, a required status
    /// and optional detail members.
    /// </summary>
    public class BaseXOfY : global::DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType, ICloneable, IEquatable<BaseXOfY> {

        public int X { get; set; }

        public int Y { get; set; }

        public BaseDateTime TimeStamp { get; set; }

        /// <summary>
        /// Last is optional, has no initializer and may be null. Bound caps it at 80 characters.
        /// </summary>
        [Optional]
        [Bound(80)]
        public string Last { get; set; }

        [Optional]
        public BaseMatchStatus MatchStatus { get; set; }

        [Optional]
        public BaseIntermediate Intermediate { get; set; }

        public BaseXOfYStatusKind Status { get; set; }

        /// <summary>
        /// BaseXOfY default constructor
        /// </summary>
        public BaseXOfY() {
            // Only TimeStamp among the reference members is required, so only it is created here.
            // Last, MatchStatus and Intermediate stay null until set.
            TimeStamp = new BaseDateTime();
            Status = BaseXOfYStatusKind.UNDEFINED;
        }

        /// <summary>
        /// BaseXOfY default constructor
        /// </summary>
        public BaseXOfY(int X, int Y, BaseDateTime TimeStamp, string Last, BaseMatchStatus MatchStatus, BaseIntermediate Intermediate, BaseXOfYStatusKind Status) {
            this.X = X;
            this.Y = Y;
            this.TimeStamp = TimeStamp;
            this.Last = Last;
            this.MatchStatus = MatchStatus;
            this.Intermediate = Intermediate;
            this.Status = Status;
        }

        /// <summary>
        /// BaseXOfY copy constructor
        /// </summary>
        public BaseXOfY(BaseXOfY other) {
            // With a null argument nothing is copied and the default constructor is not run, so
            // TimeStamp stays null as well as the optional members.
            if (other == null) {
                return;
            }
            X = other.X;
            Y = other.Y;
            // TimeStamp is copied unconditionally. The optional members below are copied only when
            // present, so null stays null.
            TimeStamp = new BaseDateTime(other.TimeStamp);
            Last = other.Last;
            if (other.MatchStatus != null) {
                MatchStatus = new BaseMatchStatus(other.MatchStatus);
            }
            if (other.Intermediate != null) {
                Intermediate = new BaseIntermediate(other.Intermediate);
            }
            Status = other.Status;
        }

        /// <summary>
        /// This function clones (deep-copies) this instance.
        /// </summary>
        /// <returns> Cloned object of this instance.</returns>
        public object Clone() => new BaseXOfY(this);

        /// <summary>
        /// This function returns the hash-code of this instance.
        /// </summary>
        /// <returns> Hash-code of this instance.</returns>
        public override int GetHashCode() {
            var __result = new System.HashCode();
            __result.Add(X);
            __result.Add(Y);
            __result.Add(TimeStamp);
            __result.Add(Last);
            __result.Add(MatchStatus);
            __result.Add(Intermediate);
            __result.Add(Status);
            return __result.ToHashCode();
        }

        /// <summary>
        /// This function evaluates the supplied instance to see if it is equal
        /// to this.
        /// </summary>
        /// <param name="other"> Object to compare against this.</param>
        /// <returns> True if the two instances are equal according to the
        /// Object Management Group's Extensible and Dynamic Topic Types for
        /// DDS standard.In order for two objects to be equal, all of their
        /// data members must be equal. For sequences, equal members imply
        /// having the same size and the same values up to the two objects's
        /// lengths.For structures, equal members imply having equal values
        /// for each field.For unions, equal members imply having the same
        /// discriminator value and equal values for the corresponding union
        /// member.If any errors are encountered, the return value defaults
        /// to false.</returns>
        public bool Equals( BaseXOfY other) {
            if (other == null) {
                return false;
            }
            if (object.ReferenceEquals(this, other)) {
                return true;
            }
            // Last, MatchStatus and Intermediate are optional and may be null, so they go through
            // object.Equals, which treats two nulls as equal. TimeStamp is called directly, so it
            // must be non-null.
            return X.Equals(other.X) &&
                   Y.Equals(other.Y) &&
                   TimeStamp.Equals(other.TimeStamp) &&
                   object.Equals(Last, other.Last) &&
                   object.Equals(MatchStatus, other.MatchStatus) &&
                   object.Equals(Intermediate, other.Intermediate) &&
                   Status.Equals(other.Status);
        }

        public override bool Equals(object obj) => Equals(obj as BaseXOfY);

        public override string ToString() => BaseXOfYSupport.Instance.ToString(this);
    }

}

namespace DradeZa.Feed.ServiceContract {
    using Omg.Types;
    using System;
    using System.Linq;

    /// <summary>
    /// A real-time message with no key members. Source and StfTime are required and TimeCode is
    /// optional.
    /// </summary>
    public class RealTime : global::DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType, ICloneable, IEquatable<RealTime> {

        public BaseSource Source { get; set; }

        public StfTime StfTime { get; set; }

        [Optional]
        public QuamemexTimeCode TimeCode { get; set; }

        /// <summary>
        /// RealTime default constructor
        /// </summary>
        public RealTime() {
            // Source and StfTime are required and created here; the optional TimeCode stays null.
            Source = new BaseSource();
            StfTime = new StfTime();
        }

        /// <summary>
        /// RealTime default constructor
        /// </summary>
        public RealTime(BaseSource Source, StfTime StfTime, QuamemexTimeCode TimeCode) {
            this.Source = Source;
            this.StfTime = StfTime;
            this.TimeCode = TimeCode;
        }

        /// <summary>
        /// RealTime copy constructor
        /// </summary>
        public RealTime(RealTime other) {
            // With a null argument nothing is copied and the default constructor is not run, so
            // Source and StfTime stay null.
            if (other == null) {
                return;
            }
            Source = new BaseSource(other.Source);
            StfTime = new StfTime(other.StfTime);
            if (other.TimeCode != null) {
                TimeCode = new QuamemexTimeCode(other.TimeCode);
            }
        }

        /// <summary>
        /// This function clones (deep-copies) this instance.
        /// </summary>
        /// <returns> Cloned object of this instance.</returns>
        public object Clone() => new RealTime(this);

        /// <summary>
        /// This function returns the hash-code of this instance.
        /// </summary>
        /// <returns> Hash-code of this instance.</returns>
        public override int GetHashCode() {
            var __result = new System.HashCode();
            __result.Add(Source);
            __result.Add(StfTime);
            __result.Add(TimeCode);
            return __result.ToHashCode();
        }

        /// <summary>
        /// This function evaluates the supplied instance to see if it is equal
        /// to this.
        /// </summary>
        /// <param name="other"> Object to compare against this.</param>
        /// <returns> True if the two instances are equal according to the
        /// Object Management Group's Extensible and Dynamic Topic Types for
        /// DDS standard.In order for two objects to be equal, all of their
        /// data members must be equal. For sequences, equal members imply
        /// having the same size and the same values up to the two objects's
        /// lengths.For structures, equal members imply having equal values
        /// for each field.For unions, equal members imply having the same
        /// discriminator value and equal values for the corresponding union
        /// member.If any errors are encountered, the return value defaults
        /// to false.</returns>
        public bool Equals( RealTime other) {
            if (other == null) {
                return false;
            }
            if (object.ReferenceEquals(this, other)) {
                return true;
            }
            return Source.Equals(other.Source) &&
                   StfTime.Equals(other.StfTime) &&
                   object.Equals(TimeCode, other.TimeCode);
        }

        public override bool Equals(object obj) => Equals(obj as RealTime);

        public override string ToString() => RealTimeSupport.Instance.ToString(this);
    }

}

namespace DradeZa.Feed.ServiceContract {
    using Omg.Types;
    using System;
    using System.Linq;

    /// <summary>
    /// A binary message keyed by four ids. Its byte payload and extension list are copied deeply
    /// and compared in order.
    /// </summary>
    [RealTimeAttribute]
    public class Binary : global::DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType, ICloneable, IEquatable<Binary> {

        public BaseSource Source { get; set; }

        public StfTime StfTime { get; set; }

        [Optional]
        public QuamemexTimeCode TimeCode { get; set; }

        /// <summary>
        /// Getter-only: the sequence is fixed at construction and changed only through its own
        /// methods.
        /// </summary>
        public ISequence<byte> Payloads { get; }

        public BinaryPayloadTypeKind PayloadType { get; set; }

        public ISequence<BaseExtension> Details { get; }

        /// <summary>
        /// CodeId, SubcodeId, TypeId and SubtypeId together form the key. Bound caps them at 32,
        /// 20, 20 and 20 characters.
        /// </summary>
        [Key]
        [Bound(32)]
        public string CodeId { get; set; } = string.Empty;

        [Key]
        [Bound(20)]
        public string SubcodeId { get; set; } = string.Empty;

        [Key]
        [Bound(20)]
        public string TypeId { get; set; } = string.Empty;

        [Key]
        [Bound(20)]
        public string SubtypeId { get; set; } = string.Empty;

        /// <summary>
        /// Binary default constructor
        /// </summary>
        public Binary() {
            // Required members and both sequences start non-null and empty, because Equals and
            // GetHashCode call into them directly.
            Source = new BaseSource();
            StfTime = new StfTime();
            Payloads = new Renlarex.Types.Sequence<byte>();
            PayloadType = BinaryPayloadTypeKind.UNDEFINED;
            Details = new Renlarex.Types.Sequence<BaseExtension>();
        }

        /// <summary>
        /// Binary default constructor
        /// </summary>
        public Binary(BaseSource Source, StfTime StfTime, QuamemexTimeCode TimeCode, string CodeId, string SubcodeId, string TypeId, string SubtypeId, ISequence<byte> Payloads, BinaryPayloadTypeKind PayloadType, ISequence<BaseExtension> Details) {
            this.Source = Source;
            this.StfTime = StfTime;
            this.TimeCode = TimeCode;
            this.CodeId = CodeId;
            this.SubcodeId = SubcodeId;
            this.TypeId = TypeId;
            this.SubtypeId = SubtypeId;
            // Payloads and Details are stored as given, not copied, so the caller keeps a live
            // alias to both sequences.
            this.Payloads = Payloads;
            this.PayloadType = PayloadType;
            this.Details = Details;
        }

        /// <summary>
        /// Binary copy constructor
        /// </summary>
        public Binary(Binary other) {
            // With a null argument the default constructor is not run. Source, StfTime, TimeCode,
            // Payloads and Details stay null, and the key strings keep their empty initializers.
            if (other == null) {
                return;
            }
            Source = new BaseSource(other.Source);
            StfTime = new StfTime(other.StfTime);
            if (other.TimeCode != null) {
                TimeCode = new QuamemexTimeCode(other.TimeCode);
            }
            CodeId = other.CodeId;
            SubcodeId = other.SubcodeId;
            TypeId = other.TypeId;
            SubtypeId = other.SubtypeId;
            // Bytes are values, so copying the sequence copies the whole payload. Details holds
            // objects, so each extension is copied one by one below.
            Payloads = new Renlarex.Types.Sequence<byte>(other.Payloads);
            PayloadType = other.PayloadType;
            Details = new Renlarex.Types.Sequence<BaseExtension>(other.Details.Select(element => new BaseExtension(element)));
        }

        /// <summary>
        /// This function clones (deep-copies) this instance.
        /// </summary>
        /// <returns> Cloned object of this instance.</returns>
        public object Clone() => new Binary(this);

        /// <summary>
        /// This function returns the hash-code of this instance.
        /// </summary>
        /// <returns> Hash-code of this instance.</returns>
        public override int GetHashCode() {
            var __result = new System.HashCode();
            __result.Add(Source);
            __result.Add(StfTime);
            __result.Add(TimeCode);
            __result.Add(CodeId);
            __result.Add(SubcodeId);
            __result.Add(TypeId);
            __result.Add(SubtypeId);
            // Payloads and Details contribute only their counts. Two messages that match elsewhere
            // and each carry a 1024-byte payload get the same hash even if every byte differs;
            // Equals still compares the bytes one by one.
            __result.Add(Payloads.Count);
            __result.Add(PayloadType);
            __result.Add(Details.Count);
            return __result.ToHashCode();
        }

        /// <summary>
        /// This function evaluates the supplied instance to see if it is equal
        /// to this.
        /// </summary>
        /// <param name="other"> Object to compare against this.</param>
        /// <returns> True if the two instances are equal according to the
        /// Object Management Group's Extensible and Dynamic Topic Types for
        /// DDS standard.In order for two objects to be equal, all of their
        /// data members must be equal. For sequences, equal members imply
        /// having the same size and the same values up to the two objects's
        /// lengths.For structures, equal members imply having equal values
        /// for each field.For unions, equal members imply having the same
        /// discriminator value and equal values for the corresponding union
        /// member.If any errors are encountered, the return value defaults
        /// to false.</returns>
        public bool Equals( Binary other) {
            if (other == null) {
                return false;
            }
            if (object.ReferenceEquals(this, other)) {
                return true;
            }
            // The optional TimeCode goes through object.Equals. Payloads are compared byte by byte
            // and Details pairwise, both in order.
            return Source.Equals(other.Source) &&
                   StfTime.Equals(other.StfTime) &&
                   object.Equals(TimeCode, other.TimeCode) &&
                   CodeId.Equals(other.CodeId) &&
                   SubcodeId.Equals(other.SubcodeId) &&
                   TypeId.Equals(other.TypeId) &&
                   SubtypeId.Equals(other.SubtypeId) &&
                   Payloads.SequenceEqual(other.Payloads) &&
                   PayloadType.Equals(other.PayloadType) &&
                   Details.SequenceEqual(other.Details);
        }

        public override bool Equals(object obj) => Equals(obj as Binary);

        public override string ToString() => BinarySupport.Instance.ToString(this);
    }

}

namespace DradeZa.Feed.ServiceContract {
    using Omg.Types;
    using System;
    using System.Linq;

    /// <summary>
    /// A category keyed by its id, with a required time code and an ordered list of codes.
    /// </summary>
    [StateInfoAttribute]
    public class Category : global::DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType, ICloneable, IEquatable<Category> {

        public BaseSource Source { get; set; }

        public StfTime StfTime { get; set; }

        /// <summary>
        /// Unlike RealTime and Binary, TimeCode is required here. The default constructor creates
        /// one, the copy constructor copies it unconditionally, and Equals calls it directly, so it
        /// must never be null.
        /// </summary>
        public QuamemexTimeCode TimeCode { get; set; }

        public ISequence<BaseCodeValue> Codes { get; }

        /// <summary>
        /// CategoryId alone is the key. A sample with the same CategoryId but another
        /// CategoryTypeId updates the same instance.
        /// </summary>
        [Key]
        [Bound(40)]
        public string CategoryId { get; set; } = string.Empty;

        [Bound(40)]
        public string CategoryTypeId { get; set; } = string.Empty;

        /// <summary>
        /// Category default constructor
        /// </summary>
        public Category() {
            Source = new BaseSource();
            StfTime = new StfTime();
            TimeCode = new QuamemexTimeCode();
            Codes = new Renlarex.Types.Sequence<BaseCodeValue>();
        }

        /// <summary>
        /// Category default constructor
        /// </summary>
        public Category(BaseSource Source, StfTime StfTime, QuamemexTimeCode TimeCode, string CategoryId, string CategoryTypeId, ISequence<BaseCodeValue> Codes) {
            this.Source = Source;
            this.StfTime = StfTime;
            this.TimeCode = TimeCode;
            this.CategoryId = CategoryId;
            this.CategoryTypeId = CategoryTypeId;
            // Codes is stored as given and stays shared with the caller.
            this.Codes = Codes;
        }

        /// <summary>
        /// Category copy constructor
        /// </summary>
        public Category(Category other) {
            // With a null argument nothing is copied and the default constructor is not run, so
            // Source, StfTime, TimeCode and Codes stay null.
            if (other == null) {
                return;
            }
            Source = new BaseSource(other.Source);
            StfTime = new StfTime(other.StfTime);
            TimeCode = new QuamemexTimeCode(other.TimeCode);
            CategoryId = other.CategoryId;
            CategoryTypeId = other.CategoryTypeId;
            Codes = new Renlarex.Types.Sequence<BaseCodeValue>(other.Codes.Select(element => new BaseCodeValue(element)));
        }

        /// <summary>
        /// This function clones (deep-copies) this instance.
        /// </summary>
        /// <returns> Cloned object of this instance.</returns>
        public object Clone() => new Category(this);

        /// <summary>
        /// This function returns the hash-code of this instance.
        /// </summary>
        /// <returns> Hash-code of this instance.</returns>
        public override int GetHashCode() {
            var __result = new System.HashCode();
            __result.Add(Source);
            __result.Add(StfTime);
            __result.Add(TimeCode);
            __result.Add(CategoryId);
            __result.Add(CategoryTypeId);
            // Codes contributes only its count, so categories whose code lists differ in content
            // but not in length hash alike and are told apart only by Equals.
            __result.Add(Codes.Count);
            return __result.ToHashCode();
        }

        /// <summary>
        /// This function evaluates the supplied instance to see if it is equal
        /// to this.
        /// </summary>
        /// <param name="other"> Object to compare against this.</param>
        /// <returns> True if the two instances are equal according to the
        /// Object Management Group's Extensible and Dynamic Topic Types for
        /// DDS standard.In order for two objects to be equal, all of their
        /// data members must be equal. For sequences, equal members imply
        /// having the same size and the same values up to the two objects's
        /// lengths.For structures, equal members imply having equal values
        /// for each field.For unions, equal members imply having the same
        /// discriminator value and equal values for the corresponding union
        /// member.If any errors are encountered, the return value defaults
        /// to false.</returns>
        public bool Equals( Category other) {
            if (other == null) {
                return false;
            }
            if (object.ReferenceEquals(this, other)) {
                return true;
            }
            return Source.Equals(other.Source) &&
                   StfTime.Equals(other.StfTime) &&
                   TimeCode.Equals(other.TimeCode) &&
                   CategoryId.Equals(other.CategoryId) &&
                   CategoryTypeId.Equals(other.CategoryTypeId) &&
                   Codes.SequenceEqual(other.Codes);
        }

        public override bool Equals(object obj) => Equals(obj as Category);

        public override string ToString() => CategorySupport.Instance.ToString(this);
    }

}
