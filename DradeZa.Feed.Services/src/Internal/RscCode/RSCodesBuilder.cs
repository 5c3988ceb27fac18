/*
 * Builds and edits a new-format code. The constructor parses the input into one NewRscCode,
 * Get(partition) hands out a wrapper over that same instance, and Get() serialises it. A change
 * made through any wrapper's Set therefore shows up in the next Get().
 */
using DradeZa.Feed.DataModel;

namespace DradeZa.Feed.Services.Internal.RscCode
{
    public class RSCodesBuilder : IRSCodesBuilder
    {
        private readonly NewRscCode _rsCode;

        public RSCodesBuilder(string rsCode)
        {
            // CreateNewRsc always returns a NewRscCode, so the cast holds. A null, empty or
            // too-short input leaves every field unset, and Get() then returns 34 dashes.
            _rsCode = (NewRscCode)RscCodeCutter.CreateNewRsc(rsCode);
        }

        public string Get() => _rsCode.ToRscCode();

        public IRsCodePartition Get(RsCodePartition rsCodePartition)
        {
            switch (rsCodePartition)
            {
                case RsCodePartition.Discipline: return new Discipline(_rsCode);
                case RsCodePartition.Gender: return new Gender(_rsCode);
                case RsCodePartition.Event: return new Event(_rsCode);
                case RsCodePartition.EventModifier: return new EventModifier(_rsCode);
                case RsCodePartition.EventCategory: return new EventCategory(_rsCode);
                case RsCodePartition.Classification: return new Classification(_rsCode);
                case RsCodePartition.HighestClass: return new HighestClass(_rsCode);
                case RsCodePartition.ClassCount: return new ClassCount(_rsCode);
                case RsCodePartition.CombinationCounter: return new CombinationCounter(_rsCode);
                case RsCodePartition.Age: return new Age(_rsCode);
                case RsCodePartition.Group: return new Group(_rsCode);
                case RsCodePartition.Phase: return new Phase(_rsCode);
                case RsCodePartition.EventUnit: return new EventUnit(_rsCode);
                case RsCodePartition.Unit: return new Unit(_rsCode);
                case RsCodePartition.SubUnit: return new SubUnit(_rsCode);
                // Any partition value not listed above throws.
                default: throw new NotImplementedException();
            }
        }
    }
}
