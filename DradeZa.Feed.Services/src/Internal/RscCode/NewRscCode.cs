/*
 * Defines the new code format: twelve fields of fixed width, 34 characters in total, each padded
 * on the right with '-'. The base class builds and parses the string through GetRscPartLength,
 * GetRscParts and SetValue. The partition wrappers edit segments of one shared instance through
 * the public GetFilledRscPart and the extra field properties.
 */
namespace DradeZa.Feed.Services.Internal.RscCode
{
    internal class NewRscCode : RscCode
    {
        /// <summary>
        /// The widths 3+1+8+2+2+1+3+2+4+4+2+2 add up to the 34 returned for Full. Any level not
        /// listed here gets 0, which the base class treats as a zero-width segment.
        /// </summary>
        public override int GetRscPartLength(RscLevel rscLevel)
        {
            switch (rscLevel)
            {
                case RscLevel.Discipline:
                    return 3;
                case RscLevel.Gender:
                    return 1;
                case RscLevel.Event:
                    return 8;
                case RscLevel.HighestClass:
                    return 2;
                case RscLevel.ClassCount:
                    return 2;
                case RscLevel.CombinationCounter:
                    return 1;
                case RscLevel.Age:
                    return 3;
                case RscLevel.EventModifier:
                    return 2;
                case RscLevel.Phase:
                    return 4;
                case RscLevel.Unit:
                    return 4;
                case RscLevel.Subunit:
                    return 2;
                case RscLevel.Ss:
                    return 2;
                case RscLevel.Full:
                    return 34;
                default:
                    return 0;
            }
        }

        protected override char GetFillChar() => '-';

        /// <summary>
        /// The level is ignored: every segment is padded on the right.
        /// </summary>
        protected override Pad GetPadding(RscLevel rscLevel) => Pad.Right;

        /// <summary>
        /// Exposes the base padding to the Extensions helpers with right padding fixed, so "Q1" at
        /// Phase becomes "Q1--".
        /// </summary>
        public string GetFilledRscPart(string part, RscLevel rscLevel)
            => GetFilledRscPart(part, rscLevel, Pad.Right);

        /// <summary>
        /// Keeps only the levels whose enum value is not greater than rscLevel, so ToRscCode for a
        /// lower level emits only those segments. The result is lazy and reads the properties when
        /// it is enumerated.
        /// </summary>
        protected override IEnumerable<KeyValuePair<RscLevel, string>> GetRscParts(RscLevel rscLevel)
            => new Dictionary<RscLevel, string>
            {
                {RscLevel.Discipline, Discipline},
                {RscLevel.Gender, Gender},
                {RscLevel.Event, Event},
                {RscLevel.HighestClass, HighestClass},
                {RscLevel.ClassCount, ClassCount},
                {RscLevel.CombinationCounter, CombinationCounter},
                {RscLevel.Age, AgeGroup},
                {RscLevel.EventModifier, EventModifier},
                {RscLevel.Phase, Phase},
                {RscLevel.Unit, Unit},
                {RscLevel.Subunit, Subunit},
                {RscLevel.Ss, Ss}
            }.Where(x => x.Key <= rscLevel);

        /// <summary>
        /// Parse calls this once per level. Age is written to AgeGroup, and Full or any other
        /// unlisted level is ignored.
        /// </summary>
        protected override void SetValue(RscLevel rscLevel, string value)
        {
            switch (rscLevel)
            {
                case RscLevel.Discipline:
                    Discipline = value;
                    break;
                case RscLevel.Gender:
                    Gender = value;
                    break;
                case RscLevel.Event:
                    Event = value;
                    break;
                case RscLevel.HighestClass:
                    HighestClass = value;
                    break;
                case RscLevel.ClassCount:
                    ClassCount = value;
                    break;
                case RscLevel.CombinationCounter:
                    CombinationCounter = value;
                    break;
                case RscLevel.Age:
                    AgeGroup = value;
                    break;
                case RscLevel.EventModifier:
                    EventModifier = value;
                    break;
                case RscLevel.Phase:
                    Phase = value;
                    break;
                case RscLevel.Unit:
                    Unit = value;
                    break;
                case RscLevel.Subunit:
                    Subunit = value;
                    break;
                case RscLevel.Ss:
                    Ss = value;
                    break;
            }
        }

        public string HighestClass { get; set; }
        public string ClassCount { get; set; }
        public string CombinationCounter { get; set; }
        public string AgeGroup { get; set; }
        public string EventModifier { get; set; }
        public string Subunit { get; set; }
        public string Ss { get; set; }

        /// <summary>
        /// With every field null this returns 34 dashes, because each segment and the fill-up both
        /// use '-'.
        /// </summary>
        public override string ToString() => ToRscCode() ?? "";
    }
}
