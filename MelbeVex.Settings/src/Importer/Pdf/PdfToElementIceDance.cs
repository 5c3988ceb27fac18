/*
 * Reads ice dance elements out of PDF text: every regex match of a table row becomes one element,
 * plus an extra entry without level for level-1 codes. Seasons before Season2526 take the GOE
 * scale straight from the row; later seasons compute a base value and let ScaleOfValueCalc build
 * the scale. TypeFinder is called for every row, NameFinder for level-1 rows and ScaleOfValueCalc
 * from Season2526 on, so they must be set before GetElementsFrom runs; the base value remembered
 * between rows makes row order significant.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Settings.Importer.Pdf
{
    public class PdfToElementIceDance : IPdfToElement
    {
        /// <summary>
        /// Groups: 1 abbreviation, 2 to 4 plus GOE values printed from +3 down to +1, 5 base value
        /// (any number of integer digits), 6 to 8 minus GOE values, each preceded by a dash.
        /// </summary>
        private const string MATCH_RULE = @"([\w]+)\s+(\d[,\.]\d)\s+(\d[,\.]\d)\s+(\d[,\.]\d)\s+(\d+[,\.]\d)\s+-\s?(\d[,\.]\d)\s+-?\s?(\d[,\.]\d)\s+-\s?(\d[,\.]\d)";

        private readonly Season _season;
        /// <summary>
        /// Base value of the last row whose code ends in 1; read by later rows with a higher last
        /// digit.
        /// </summary>
        private decimal _baseValueTemp;

        public INameFinder NameFinder { get; set; }

        public IScaleOfValueCalc ScaleOfValueCalc { get; set; }

        public ITypeFinder TypeFinder { get; set; }

        public PdfToElementIceDance()
        {
            _season = Season.None;
        }

        public PdfToElementIceDance(Season season)
        {
            _season = season;
        }

        public List<Element> GetElementsFrom(string text)
        {
            List<Element> convertedElements = new List<Element>();
            foreach (Match match in Regex.Matches(text, MATCH_RULE))
            {
                // The comparison uses the underlying values of Season, so every season from
                // Season2526 on takes the calculated path.
                Element element = _season < Season.Season2526 ? ConvertToElement(match) : ConvertToElementAndCalcSov(match);
                convertedElements.Add(element);
                // The companion entry is added right after its source element.
                Element elementWithoutValue = GetNoValueElement(element?.Abbreviation);
                if (elementWithoutValue!=null)
                {
                    convertedElements.Add(elementWithoutValue);
                }
            }
            return convertedElements;
        }

        private static Element ConvertToElement(Match match)
        {
            ElementIceDance element = CreateElement(match);
            // Columns run from +3 to +1, so group 4 fills One and group 2 fills Three.
            element.GoePlus = new ScaleOfValueGradeOfExecution
            {
                One = GetDecimalNumber(match.Groups[4].Value), 
                Two = GetDecimalNumber(match.Groups[3].Value), 
                Three = GetDecimalNumber(match.Groups[2].Value)
            };
            element.GoeMinus = new ScaleOfValueGradeOfExecution
            {
                One = GetDecimalNumber(match.Groups[6].Value), 
                Two = GetDecimalNumber(match.Groups[7].Value), 
                Three = GetDecimalNumber(match.Groups[8].Value)
            };
            return element;
        }

        private Element ConvertToElementAndCalcSov(Match match)
        {
            ElementIceDance element = CreateElement(match);
            element.BaseValueCalc = GetBaseValueCalc(element);
            return ScaleOfValueCalc.SovForIceDanceElement(element, _season);
        }

        private static ElementIceDance CreateElement(Match match)
        {
            var abbreviation = match.Groups[1].Value;
            var baseValue = GetDecimalNumber(match.Groups[5].Value);
            ElementIceDance element = new ElementIceDance
            {
                Abbreviation = abbreviation, BaseValue = baseValue
            };
            if (IsElementWithoutKeyPoint(abbreviation))
            {
                element.Group = ElementGroup.PatternDanceWithoutKeyPoint;
            }
            return element;
        }

        /// <summary>
        /// Example: a row ending in 1 with base value 5.0 followed by one ending in 2 with base
        /// value 6.0 gives the second row a calculated base value of 5.0; any other last digit
        /// keeps the row's own base value.
        /// </summary>
        private decimal GetBaseValueCalc(Element element)
        {
            var revolution = TypeFinder.GetLastDigitOf(element.Abbreviation);
            if (revolution == 1)
            {
                _baseValueTemp = element.BaseValue;
            }
            else if (revolution > 1)
            {
                return _baseValueTemp;
            }
            return element.BaseValue;
        }

        /// <summary>
        /// Both "." and "," are replaced by the current culture's currency decimal separator before
        /// parsing, so "1,5" and "1.5" both read as 1.5; an empty string gives zero.
        /// </summary>
        private static decimal GetDecimalNumber(string input)
        {
            var decimalSeparator1 =
                input.Replace(".", CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator);
            var decimalSeparator2 =
                decimalSeparator1.Replace(",", CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator);
            return decimalSeparator2.Length > 0 ? decimal.Parse(decimalSeparator2, NumberStyles.Any) : decimal.Zero;
        }

        /// <summary>
        /// Only level-1 codes get a companion, named with error marks and level removed and
        /// carrying empty GOE scales; other codes give null.
        /// </summary>
        private Element GetNoValueElement(string abbrevation)
        {
            if (TypeFinder.GetLevel(abbrevation) == 1)
            {
                return new ElementIceDance
                {
                    Abbreviation = NameFinder.GetNameWithoutErrorMarksAndLevel(abbrevation),
                    GoePlus = new ScaleOfValueGradeOfExecution(),
                    GoeMinus = new ScaleOfValueGradeOfExecution(),
                };
            }
            return null;
        }

        /// <summary>
        /// A code ending in a digit or "B" keeps its default group; any other non-empty code is
        /// marked as a pattern dance element without key point.
        /// </summary>
        private static bool IsElementWithoutKeyPoint(string abbreviation)
        {
            if (string.IsNullOrEmpty(abbreviation)) return false;
            return !Regex.Match(abbreviation, @"(\d|B)$").Success;
        }
    }
}
