/*
 * Base for the old and new code formats. Subclasses supply the segment widths, the fill character,
 * the padding side, the list of parts and a setter per level, and this class turns them into a
 * fixed-width string and back. Levels are walked in the order Enum.GetValues returns them, and
 * Full stands for the total width rather than for a segment.
 */
namespace DradeZa.Feed.Services.Internal.RscCode
{
    internal abstract class RscCode
    {
        public abstract int GetRscPartLength(RscLevel rscLevel);
        protected abstract char GetFillChar();
        protected abstract Pad GetPadding(RscLevel rscLevel);

        protected enum Pad { Left, Right }

        private IEnumerable<RscLevel> GetRscLevels(Predicate<RscLevel> predicate)
        {
            var rscLevels = Enum.GetValues(typeof(RscLevel)).OfType<RscLevel>().ToList();
            return rscLevels.Where(x => predicate(x));
        }
        
        /// <summary>
        /// Full returns the format's total width. Any other level sums the widths of every level up
        /// to and including it, leaving out Full. Parse uses this sum as the minimum input length.
        /// </summary>
        protected virtual int GetRscDepth(RscLevel rscLevel)
        {
            if (rscLevel == RscLevel.Full)
                return GetRscPartLength(RscLevel.Full);

            int length = 0;

            foreach (RscLevel level in GetRscLevels(x => x != RscLevel.Full && x <= rscLevel))
                length += GetRscPartLength(level);

            return length;
        }

        protected abstract IEnumerable<KeyValuePair<RscLevel, string>> GetRscParts(RscLevel rscLevel);


        /// <summary>
        /// Adds one fill character per pass on the chosen side until the width is reached. A longer
        /// part stays as it is, and a zero-width level returns the part unchanged. Old-format Event
        /// "7" becomes "007".
        /// </summary>
        protected virtual string GetFilledRscPart(string part, RscLevel rscLevel, Pad pad)
        {
            var result = string.IsNullOrEmpty(part) ? "" : part;

            while (result.Length < GetRscPartLength(rscLevel))
                result = (pad == Pad.Left ? GetFillChar().ToString() : "") + result +
                         (pad == Pad.Right ? GetFillChar().ToString() : "");

            return result;
        }

        public virtual string ToRscCode(RscLevel rscLevel = RscLevel.Full, bool fillUp = true)
        {
            var code = "";
            foreach (var keyValue in GetRscParts(rscLevel))
                code += GetFilledRscPart(keyValue.Value, keyValue.Key, GetPadding(keyValue.Key));

            // The fill-up always appends on the right, whichever side the segments are padded on.
            if (fillUp)
                while (code.Length < GetRscPartLength(RscLevel.Full))
                    code += GetFillChar();

            return code;
        }

        public virtual bool Parse(string rscCode, RscLevel rscLevel = RscLevel.Full)
        {
            if (string.IsNullOrEmpty(rscCode) || rscCode.Length < GetRscDepth(rscLevel)) return false;

            // Any exception while cutting becomes false. Fields set before the failure keep their
            // new values.
            try
            {
                string remainingEntireCode = rscCode;

                foreach (RscLevel level in GetRscLevels(x => x != RscLevel.Full && x <= rscLevel))
                {
                    SetValue(level, remainingEntireCode.Substring(0, GetRscPartLength(level)));
                    remainingEntireCode = remainingEntireCode.Substring(GetRscPartLength(level));
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        protected abstract void SetValue(RscLevel rscLevel, string value);

        public string Discipline { get; set; }
        public string Gender { get; set; }
        public string Event { get; set; }
        public string Phase { get; set; }
        public string Unit { get; set; }
    }
}
