/*
 * Wraps the single combination-counter field of a shared NewRscCode as the last child of
 * Classification. Its Next goes past the Classification level straight to Age, which is the
 * partition that follows Classification.
 */
using System;
using System.Collections.Generic;

namespace DradeZa.Feed.Services.Internal.RscCode
{
    internal class CombinationCounter : IRsCodePartition
    {
        private readonly NewRscCode _rscCode;

        public CombinationCounter(NewRscCode rscCode)
        {
            _rscCode = rscCode;
        }

        public IRsCodePartition Previous => new ClassCount(_rscCode);
        public IRsCodePartition Next => new Age(_rscCode);
        public IRsCodePartition Parent => new Classification(_rscCode);
        public IList<IRsCodePartition> Children => null;

        public void Set(string rsCodePartition)
        {
            if (rsCodePartition?.Length > 1)
            {
                throw new ArgumentOutOfRangeException(nameof(rsCodePartition));
            }
            _rscCode.CombinationCounter = rsCodePartition;
        }

        public string Value => _rscCode.CombinationCounter.Pad(RscLevel.CombinationCounter);
        /// <summary>
        /// HasValue is false whenever the stored text pads to the same string as an empty one, for
        /// example when the field holds an empty string.
        /// </summary>
        public bool HasValue => !string.Empty.Pad(RscLevel.CombinationCounter).Equals(Value);
        public RsCodePartition Type => RsCodePartition.CombinationCounter;

        public override string ToString()
        {
            return Type + ": " + Value;
        }
    }
}
