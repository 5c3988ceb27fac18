/*
 * Defines the old nine-character format: Discipline (2), Gender (1), Event (3), Phase (1) and Unit
 * (2), each padded on the left with '0'. It uses only the five fields of the base class.
 * New-format levels therefore get width 0 here and add nothing when a code is parsed or built.
 */
namespace DradeZa.Feed.Services.Internal.RscCode
{
    internal class OldRscCode : RscCode
    {
        public override int GetRscPartLength(RscLevel rscLevel)
        {
            switch (rscLevel)
            {
                case RscLevel.Discipline:
                    return 2;
                case RscLevel.Gender:
                    return 1;
                case RscLevel.Event:
                    return 3;
                case RscLevel.Phase:
                    return 1;
                case RscLevel.Unit:
                    return 2;
                case RscLevel.Full:
                    return 9;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Segments are padded with zeros on the left, so Event "7" becomes "007". The fill-up in
        /// ToRscCode still appends its zeros on the right.
        /// </summary>
        protected override char GetFillChar() => '0';
        
        protected override Pad GetPadding(RscLevel rscLevel) => Pad.Left;

        protected override IEnumerable<KeyValuePair<RscLevel, string>> GetRscParts(RscLevel rscLevel)
            => new Dictionary<RscLevel, string>
            {
                {RscLevel.Discipline, Discipline},
                {RscLevel.Gender, Gender},
                {RscLevel.Event, Event},
                {RscLevel.Phase, Phase},
                {RscLevel.Unit, Unit}
            }.Where(x => x.Key <= rscLevel);

        /// <summary>
        /// Levels other than these five are ignored, so the zero-width cuts that Parse makes for
        /// new-format levels change nothing.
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
                case RscLevel.Phase:
                    Phase = value;
                    break;
                case RscLevel.Unit:
                    Unit = value;
                    break;
            }
        }
    }
}
