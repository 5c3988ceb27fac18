/*
 * Converts error marks attached to element codes into readable labels. GetErrorName and its
 * synchronized skating variant test case-sensitive substrings in a fixed order and return the
 * label of the first hit, some labels depending on the category type; the two text methods build a
 * short parenthesized description. Unrecognised marks give an empty string.
 */
using System.Globalization;
using MelbeVex.Infrastructure.Common.NamesGenerators;
using static MelbeVex.Infrastructure.DomainModel.Competition.Category;

namespace MelbeVex.Settings.Helpers
{
    public class ErrorNames : IErrorNames
    {
        /// <summary>
        /// Order decides the result when a string holds several marks: the upper-case words are
        /// tested before single letters, so "SEQ" is a sequence and not a separation, and "e" comes
        /// before "&lt;&lt;", so "e&lt;&lt;" is reported as Edge (Small Error in ice dance) rather
        /// than Downgraded.
        /// </summary>
        public string GetErrorName(string errorSign, Types categoryType)
        {
            if (errorSign.Contains("COMBO"))
            {
                return "Combination";
            }
            if (errorSign.Contains("SEQ"))
            {
                return "Sequence";
            }
            if (errorSign.Contains("REP"))
            {
                return "Repetition";
            }
            // ToUpper turns the literal into "EXEL", in line with the other upper-case keywords.
            if (errorSign.Contains("ExEl".ToUpper()))
            {
                return "Extra Element";
            }
            if (errorSign.Contains("kp"))
            {
                return "Keypoint";
            }
            if (errorSign.Contains("e"))
            {
                if (categoryType == Types.IceDance)
                {
                    return "Small Error";
                }
                return "Edge";
            }
            if (errorSign.Contains("!"))
            {
                return "Small Error";
            }
            if (errorSign.Contains("q"))
            {
                return "Quarter";
            }
            // Must stay ahead of the "<" check further down, since every "<<" also contains "<".
            if (errorSign.Contains(@"<<"))
            {
                switch (categoryType)
                {
                    case Types.IceDance:
                    case Types.SoloIceDance:
                        return "Inter. more than 1 measure: <<";
                    default:
                        return "Downgraded";
                }
            }
            // The same "b" mark is a death spiral bonus only in pairs and a jump bonus in every
            // other category.
            if (errorSign.Contains("b"))
            {
                if (categoryType == Types.Pairs)
                {
                    return "Death Spiral Bonus";
                }
                return "Jump Bonus";
            }
            if (errorSign.Contains("V"))
            {
                return "No Clear Visible Spin";
            }
            // Checks are case-sensitive: lower-case "s" is a spin error, upper-case "S" a
            // separation.
            if (errorSign.Contains("s"))
            {
                return "Spin Error";
            }
            if (errorSign.Contains("S"))
            {
                return "Separation";
            }
            if (errorSign.Contains("F"))
            {
                return "Fall";
            }
            if (errorSign.Contains('+'.ToString(CultureInfo.InvariantCulture)))
            {
                return '+'.ToString(CultureInfo.InvariantCulture);
            }
            if (errorSign.Contains(@"<"))
            {
                switch (categoryType)
                {
                    case Types.IceDance:
                    case Types.SoloIceDance:
                        return "Inter. 1 measure or less: <";
                    default:
                        return "Under-Rotated";
                }
            }
            if (errorSign.Contains('*'.ToString(CultureInfo.InvariantCulture)))
            {
                return '*'.ToString(CultureInfo.InvariantCulture);
            }
            return string.Empty;
        }

        public string GetErrorNameSynchronizedSkating(string errorSign)
        {
            // Deduction marks win over rotation marks; "<<" is tested before "<" for the same
            // reason as in GetErrorName.
            if (errorSign.Contains("d3"))
            {
                return "DED3";
            }
            if (errorSign.Contains("d4"))
            {
                return "DED4";
            }
            if (errorSign.Contains(@"<<"))
            {
                return "Downgrade 2";
            }
            if (errorSign.Contains(@"<"))
            {
                return "Downgrade 1";
            }
            if (errorSign.Contains('*'.ToString(CultureInfo.InvariantCulture)))
            {
                return '*'.ToString(CultureInfo.InvariantCulture);
            }
            return string.Empty;
        }

        /// <summary>
        /// Output always starts with "(" and ends with ")". A space follows "edge" whenever the
        /// input is longer than one character, e.g. "e&lt;" gives "(edge under-rotated)", "e" gives
        /// "(edge)", and input with neither "e" nor "&lt;" gives "()".
        /// </summary>
        public string GetErrorText(string errorSigns)
        {
            var text = new System.Text.StringBuilder();
            text.Append("(");
            if (errorSigns.Contains("e"))
            {
                text.Append("edge");
                if (errorSigns.Length > 1)
                {
                    text.Append(" ");
                }
            }
            if (errorSigns.Contains(@"<<"))
            {
                text.Append("downgraded");
            }
            else if (errorSigns.Contains(@"<"))
            {
                text.Append("under-rotated");
            }
            text.Append(")");

            return text.ToString();
        }

        /// <summary>
        /// Example: "&lt;&lt;" gives "(downgrade 2)", "&lt;" gives "(downgrade 1)".
        /// </summary>
        public string GetErrorTextSynchronizedSkating(string errorSigns)
        {
            var text = new System.Text.StringBuilder();
            text.Append("(");
            if (errorSigns.Contains(@"<<"))
            {
                text.Append("downgrade 2");
            }
            else if (errorSigns.Contains(@"<"))
            {
                text.Append("downgrade 1");
            }
            text.Append(")");

            return text.ToString();
        }
    }
}
