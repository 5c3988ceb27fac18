/*
 * Exposes the age-group field of a shared NewRscCode as one navigable partition. It is a leaf with
 * no children, sits between Classification and Group, and has EventModifier as its parent. Set
 * writes the raw text into the record, and Value reads it back padded for the Age level.
 */
using System;
using System.Collections.Generic;

namespace DradeZa.Feed.Services.Internal.RscCode
{
    internal class Age : IRsCodePartition
    {
        private readonly NewRscCode _rscCode;

        public Age(NewRscCode rscCode)
        {
            _rscCode = rscCode;
        }

        public IRsCodePartition Previous => new Classification(_rscCode);
        public IRsCodePartition Next => new Group(_rscCode);
        public IRsCodePartition Parent => new EventModifier(_rscCode);
        public IList<IRsCodePartition> Children => null;

        public void Set(string rsCodePartition)
        {
            // A null argument passes this check, because the lifted comparison is false, and it is
            // stored as null.
            if (rsCodePartition?.Length > 3)
            {
                throw new ArgumentOutOfRangeException(nameof(rsCodePartition));
            }
            _rscCode.AgeGroup = rsCodePartition;
        }

        public string Value => _rscCode.AgeGroup.Pad(RscLevel.Age);
        public bool HasValue => !string.Empty.Pad(RscLevel.Age).Equals(Value);

        public RsCodePartition Type => RsCodePartition.Age;

        public override string ToString()
        {
            return Type + ": " + Value;
        }
    }
}
