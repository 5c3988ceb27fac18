/*
 * Treats six fields of a shared NewRscCode as one composite partition of up to 18 characters,
 * running from the event code through the age group to the event modifier. Set divides the
 * incoming string by the six levels and writes each part to its field in order. Value joins the
 * same six fields, each padded, in the same order.
 */
using System;
using System.Collections.Generic;

namespace DradeZa.Feed.Services.Internal.RscCode
{
    internal class Event : IRsCodePartition
    {
        private readonly NewRscCode _rscCode;

        public Event(NewRscCode rscCode)
        {
            _rscCode = rscCode;
        }

        public IRsCodePartition Previous => new Gender(_rscCode);
        public IRsCodePartition Next => new Phase(_rscCode);
        public IRsCodePartition Parent => null;
        /// <summary>
        /// Only EventCategory and EventModifier are listed as children, although Set and Value also
        /// cover the classification and age fields that lie between them.
        /// </summary>
        public IList<IRsCodePartition> Children => new List<IRsCodePartition> { new EventCategory(_rscCode), new EventModifier(_rscCode) };

        public void Set(string rsCodePartition)
        {
            if (rsCodePartition?.Length > 18)
            {
                throw new ArgumentOutOfRangeException(nameof(rsCodePartition));
            }

            var split = rsCodePartition.SplitTo(RscLevel.Event, RscLevel.HighestClass, RscLevel.ClassCount, RscLevel.CombinationCounter, RscLevel.Age, RscLevel.EventModifier);
            split.FillTo(
                s => _rscCode.Event = s, 
                s => _rscCode.HighestClass = s, 
                s => _rscCode.ClassCount = s, 
                s => _rscCode.CombinationCounter = s, 
                s => _rscCode.AgeGroup = s,
                s => _rscCode.EventModifier = s);
        }

        public string Value => _rscCode.Event.Pad(RscLevel.Event)
                                + _rscCode.HighestClass.Pad(RscLevel.HighestClass)
                                + _rscCode.ClassCount.Pad(RscLevel.ClassCount)
                                + _rscCode.CombinationCounter.Pad(RscLevel.CombinationCounter)
                                + _rscCode.AgeGroup.Pad(RscLevel.Age)
                                + _rscCode.EventModifier.Pad(RscLevel.EventModifier);
        /// <summary>
        /// The comparison is against an empty string padded across all six levels. HasValue
        /// therefore becomes true as soon as any one field pads to something other than its empty
        /// form.
        /// </summary>
        public bool HasValue => !string.Empty.PadLevels(RscLevel.Event, RscLevel.HighestClass, RscLevel.ClassCount, RscLevel.CombinationCounter, RscLevel.Age, RscLevel.EventModifier).Equals(Value);
        public RsCodePartition Type => RsCodePartition.Event;

        public override string ToString()
        {
            return Type + ": " + Value;
        }
    }
}
