/*
 * Exposes only the event-code field of a shared NewRscCode, the first segment inside Event, as a
 * leaf partition between Gender and EventModifier. Its Type is EventCategory, but Set and Value
 * read and write the record's Event field, so a change here also changes the leading part of
 * Event.Value.
 */
using System;
using System.Collections.Generic;

namespace DradeZa.Feed.Services.Internal.RscCode
{
    internal class EventCategory : IRsCodePartition
    {
        private readonly NewRscCode _rscCode;

        public EventCategory(NewRscCode rscCode)
        {
            _rscCode = rscCode;
        }

        public IRsCodePartition Previous => new Gender(_rscCode);
        public IRsCodePartition Next => new EventModifier(_rscCode);
        public IRsCodePartition Parent => new Event(_rscCode);
        public IList<IRsCodePartition> Children => null;

        public void Set(string rsCodePartition)
        {
            if (rsCodePartition?.Length > 8)
            {
                throw new ArgumentOutOfRangeException(nameof(rsCodePartition));
            }
            _rscCode.Event = rsCodePartition;
        }

        public string Value => _rscCode.Event.Pad(RscLevel.Event);
        public bool HasValue => !string.Empty.Pad(RscLevel.Event).Equals(Value);
        public RsCodePartition Type => RsCodePartition.EventCategory;

        public override string ToString()
        {
            return Type + ": " + Value;
        }
    }
}
