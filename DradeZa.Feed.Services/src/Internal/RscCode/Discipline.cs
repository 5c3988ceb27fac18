/*
 * Wraps the discipline field of a shared NewRscCode as the head of the partition chain: it has no
 * Previous, no Parent and no Children, and Next leads to Gender. Set stores up to three characters
 * unchanged, and Value returns the field padded for the Discipline level.
 */
using System;
using System.Collections.Generic;

namespace DradeZa.Feed.Services.Internal.RscCode
{
    internal class Discipline : IRsCodePartition
    {
        private readonly NewRscCode _rscCode;

        public Discipline(NewRscCode rscCode)
        {
            _rscCode = rscCode;
        }

        /// <summary>
        /// Null here ends any walk backwards along Previous.
        /// </summary>
        public IRsCodePartition Previous => null;
        public IRsCodePartition Next => new Gender(_rscCode);
        public IRsCodePartition Parent => null;
        public IList<IRsCodePartition> Children => null;

        public void Set(string rsCodePartition)
        {
            if (rsCodePartition?.Length > 3)
            {
                throw new ArgumentOutOfRangeException(nameof(rsCodePartition));
            }
            _rscCode.Discipline = rsCodePartition;
        }

        public string Value => _rscCode.Discipline.Pad(RscLevel.Discipline);
        public bool HasValue => !string.Empty.Pad(RscLevel.Discipline).Equals(Value);
        public RsCodePartition Type => RsCodePartition.Discipline;

        public override string ToString()
        {
            return Type + ": " + Value;
        }
    }
}
