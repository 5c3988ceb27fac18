/*
 * Reads singles and pairs elements out of PDF text and expands each table row into a family of
 * elements. A row's code is split when it holds "/", gets an extra copy when it starts with "(F)",
 * and every resulting code spawns an entry without level or revolution plus variants marked "<",
 * "e", "e<", "<<", "e<<" or "V". Copies share the row's base value and GOE values unless a lesser
 * base value replaces it. From Season2526 every element is finally passed through
 * ScaleOfValueCalc; NameFinder and TypeFinder are called while expanding rows, so they must be set
 * before GetElementsFrom runs.
 */
using System.Collections.Generic;
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Settings.Importer.Pdf
{
    public class PdfToElementSinglesAndPairs : IPdfToElement
    {
        /// <summary>
        /// Groups: 1 code, optionally starting with "(F)" and possibly holding "/", 2 that "(F)"
        /// prefix, 3 to 5 plus GOE values from +3 down to +1, 6 base value, 7 and 8 two optional
        /// lesser base values, 9 to 11 minus GOE values.
        /// </summary>
        private const string MATCH_RULE = @"\s+((\(F\))?[\w/]+)\s+(\d[,\.]\d)\s+(\d[,\.]\d)\s+(\d[,\.]\d)\s+(\d+[,\.]\d)\s+(\d+[,\.]\d)?\s+(\d+[,\.]\d)?\s+-(\d[,\.]\d)\s+-(\d[,\.]\d)\s+-(\d[,\.]\d)";

        private readonly Season _season;

        public INameFinder NameFinder { get; set; }

        public IScaleOfValueCalc ScaleOfValueCalc { get; set; }

        public ITypeFinder TypeFinder { get; set; }

        public PdfToElementSinglesAndPairs()
        {
            _season = Season.None;
        }

        public PdfToElementSinglesAndPairs(Season season)
        {
            _season = season;
        }

        public List<Element> GetElementsFrom(string text)
        {
            var convertedElements = new List<Element>();
            foreach (Match match in Regex.Matches(text, MATCH_RULE))
            {
                // One match can yield many elements, all added in the order ConvertToElements
                // produces them.
                var elements = ConvertToElements(match);
                convertedElements.AddRange(elements);
            }
            return convertedElements;
        }

        private IEnumerable<Element> CalculateSovFor(IEnumerable<ElementSinglePair> allElements)
        {
            List<Element> elements = new List<Element>();
            // Earlier seasons keep the parsed scale as is; later ones replace each element with
            // the result of SovForSinglesAndPairsElement.
            elements.AddRange(_season < Season.Season2526 ? allElements : allElements.Select(element1 => ScaleOfValueCalc.SovForSinglesAndPairsElement(element1, _season)));
            return elements;
        }

        private IEnumerable<Element> ConvertToElements(Match match)
        {
            var element = CreateElementFrom(match, out var lesserBaseValueV, out var lesserBaseValueV1);

            if (element.Abbreviation.Equals("ChSq") || element.Abbreviation.Equals("PiF"))
            {
                //Ch Sq is an unassigned element
                //PiF is an unassigned element
                element.Abbreviation += "1"; //this helps to identify them as having level in other situations
            }

            // Runs before the "(F)" handling and shortens element.Abbreviation in place to its
            // first part, returning only the copy for the second part.
            var listOfMultipleCreatedElement = CreateMultipleElements(element);

            var shorterDigitGroup = match.Groups[2].Value;
            // Example: "(F)Abc" adds a copy named "Abc" and renames the original to "FAbc".
            if (shorterDigitGroup.Length > 0)
            {
                //Second Element in multiple description code
                var shorterElement = CreateCopyOf(element);
                shorterElement.Abbreviation =
                    element.Abbreviation.Replace(shorterDigitGroup, string.Empty);

                listOfMultipleCreatedElement.Add(shorterElement);

                element.Abbreviation = element.Abbreviation.Replace(shorterDigitGroup, "F");
            }
            // The original goes in after its copies, so the list holds the split copy, the copy
            // without "(F)", then the original.
            listOfMultipleCreatedElement.Add(element);

            // The extra elements are built from every code in the list, all using this row's two
            // lesser base values.
            var additionalElements = GetAdditionalElements(listOfMultipleCreatedElement, lesserBaseValueV, lesserBaseValueV1);
            listOfMultipleCreatedElement.AddRange(additionalElements);

            return CalculateSovFor(listOfMultipleCreatedElement);
        }

        /// <summary>
        /// The copy gets its own GOE objects, as the scale of values recalculated afterwards
        /// differs between an element and its variants; the abbreviation is left for the caller
        /// to set.
        /// </summary>
        private static ElementSinglePair CreateCopyOf(Element element)
        {
            // Only the two GOE scales and the base value are carried over.
            var elementCopy = new ElementSinglePair
            {
                GoeMinus = CreateCopyOf(element.GoeMinus),
                GoePlus = CreateCopyOf(element.GoePlus),
                BaseValue = element.BaseValue
            };
            return elementCopy;
        }

        private static ScaleOfValueGradeOfExecution CreateCopyOf(ScaleOfValueGradeOfExecution goe)
        {
            // All five grades are copied, though parsing fills only One to Three.
            return new ScaleOfValueGradeOfExecution { One = goe.One, Two = goe.Two, Three = goe.Three, Four = goe.Four, Five = goe.Five };
        }

        private static ElementSinglePair CreateElementFrom(Match match, out decimal lesserBaseValueV, out decimal lesserBaseValueV1)
        {
            var element = new ElementSinglePair
            {
                Abbreviation = match.Groups[1].Value,
                GoePlus = new ScaleOfValueGradeOfExecution { One = GetDecimalNumber(match.Groups[5].Value), Two = GetDecimalNumber(match.Groups[4].Value), Three = GetDecimalNumber(match.Groups[3].Value) },
                GoeMinus = new ScaleOfValueGradeOfExecution { One = GetDecimalNumber(match.Groups[9].Value), Two = GetDecimalNumber(match.Groups[10].Value), Three = GetDecimalNumber(match.Groups[11].Value) },
                BaseValue = GetDecimalNumber(match.Groups[6].Value)
            };
            // An unmatched optional group has an empty value, which GetDecimalNumber turns into
            // zero.
            lesserBaseValueV = GetDecimalNumber(match.Groups[7].Value);
            lesserBaseValueV1 = GetDecimalNumber(match.Groups[8].Value);
            return element;
        }

        //group jumps - 1A/1T -> 1A + 1T
        private static List<ElementSinglePair> CreateMultipleElements(Element element)
        {
            var listWithElements = new List<ElementSinglePair>();

            var index = element.Abbreviation.IndexOf("/", StringComparison.Ordinal);
            if (index < 0)
            {
                return listWithElements;
            }

            // Walks left over the lower-case letters just before "/" to the character that starts
            // the first name.
            var startIndex = index - 1;
            while(char.IsLower(element.Abbreviation[startIndex]))
            {
                startIndex -= 1;
            }

            var element1 = CreateCopyOf(element);
            // Example: for "2Lz/F" the slash is at index 3 and the scan stops at "L" (index 1);
            // removing three characters gives the copy "2F".
            element1.Abbreviation =
                element.Abbreviation.Remove(startIndex, index - startIndex + 1);
            listWithElements.Add(element1);

            // Skips the character after "/" and any lower-case letters after it; for "2Lz/F" the
            // end is 5, so removing "/F" leaves the original as "2Lz".
            var endIndex = index + 2;
            while(endIndex < element.Abbreviation.Length && char.IsLower(element.Abbreviation[endIndex]))
            {
                endIndex += 1;
            }
            element.Abbreviation = element.Abbreviation.Remove(index, endIndex - index);
                
            return listWithElements;
        }

        private IEnumerable<ElementSinglePair> GetAdditionalElements(IEnumerable<ElementSinglePair> allElements, decimal lesserBaseValueV, decimal lesserBaseValueV1)
        {
            var listWithElements = new List<ElementSinglePair>();
            // For each code: first the entry without level or revolution, then the variants at the
            // first lesser base value, then those at the second.
            foreach (var element in allElements)
            {
                ElementSinglePair elementWithoutValueNoValueOfGoe = GetNoValueElement(element.Abbreviation);
                if (elementWithoutValueNoValueOfGoe != null)
                {
                    listWithElements.Add(elementWithoutValueNoValueOfGoe);
                }

                //In SP we have elements with base value
                //for example there are elements with V - ex Si2V and Si2
                //in IQ they are as one element with multiple parameters
                var valueLesserThenV = GetLesserBaseValueVElements(element, lesserBaseValueV);
                listWithElements.AddRange(valueLesserThenV);

                var valueLesserThenV1 = GetLesserBaseValueV1Elements(element, lesserBaseValueV1);
                listWithElements.AddRange(valueLesserThenV1);
            }

            return listWithElements;
        }

        /// <summary>
        /// Both "." and "," become the current culture's currency decimal separator, so "2,3" and
        /// "2.3" both read as 2.3; empty input gives zero.
        /// </summary>
        private static decimal GetDecimalNumber(string input)
        {
            var decimalSeparator1 =
                input.Replace(".", CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator);
            var decimalSeparator2 =
                decimalSeparator1.Replace(",", CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator);

            return decimalSeparator2.Length > 0 ? decimal.Parse(decimalSeparator2, NumberStyles.Any) : decimal.Zero;
        }

        private IEnumerable<ElementSinglePair> GetLesserBaseValueV1Elements(Element element, decimal lesserBaseValue)
        {
            var listWithElements = new List<ElementSinglePair>();

            // The code is lower-cased for the letter tests, so "f" also matches an upper-case F
            // anywhere in the code.
            var abbreviation = element.Abbreviation.ToLower();
            if (TypeFinder.GetSkatingElementType(element.Abbreviation) == SkatingElementType.Jump)
            {
                // Only jumps whose code contains "lz" or "f" get an "e<" variant, priced at the
                // second lesser base value.
                if (abbreviation.Contains("lz") || abbreviation.Contains("f"))
                {
                    var lessThenV1VerificationString = CreateCopyOf(element);
                    lessThenV1VerificationString.Abbreviation =
                        element.Abbreviation + "e<";
                    lessThenV1VerificationString.BaseValue = lesserBaseValue;
                    listWithElements.Add(lessThenV1VerificationString);
                }
            }

            return listWithElements;
        }

        private IEnumerable<ElementSinglePair> GetLesserBaseValueVElements(Element element, decimal lesserBaseValue)
        {
            var listWithElements = new List<ElementSinglePair>();

            var abbreviation = element.Abbreviation.ToLower();
            var type = TypeFinder.GetSkatingElementType(element.Abbreviation);
            // Jumps and throws always get a "<" copy at the first lesser base value, plus an "e"
            // copy when the code contains "lz" or "f".
            if (type == SkatingElementType.Jump || type == SkatingElementType.Throw)
            {
                var innerCopy = CreateCopyOf(element);
                innerCopy.Abbreviation = element.Abbreviation + "<";
                innerCopy.BaseValue = lesserBaseValue;
                listWithElements.Add(innerCopy);

                if (abbreviation.Contains("lz") || abbreviation.Contains("f"))
                {
                    var innerCopy1 = CreateCopyOf(element);
                    innerCopy1.Abbreviation = element.Abbreviation + "e";
                    innerCopy1.BaseValue = lesserBaseValue;
                    listWithElements.Add(innerCopy1);
                }

                var revolution = TypeFinder.GetRevolution(element.Abbreviation);
                var name = NameFinder.GetNameWithoutRevolution(element.Abbreviation);
                // The "<<" variants use the next revolution count: revolution 2 gives codes
                // starting with 3, and revolution 4 would give 5, so the method returns early with
                // only the "<" and "e" variants.
                revolution += 1;

                if (revolution > 4) //There are no elements with more than 4 revolutions
                {
                    return listWithElements;
                }

                // The "<<" copy keeps the row's full base value, while the "e<<" copy gets the
                // first lesser base value.
                var elementInner = CreateCopyOf(element);
                elementInner.Abbreviation = revolution + name + "<<";
                listWithElements.Add(elementInner);

                var elementInner1 = CreateCopyOf(element);
                elementInner1.Abbreviation = revolution + name + "e<<";
                elementInner1.BaseValue = lesserBaseValue;
                listWithElements.Add(elementInner1);
            }
            else if(type == SkatingElementType.Spin && abbreviation.Contains("cosp") || type == SkatingElementType.Spin && (abbreviation.Contains("cosp") || abbreviation.Contains("usp") || abbreviation.Contains("lsp") || abbreviation.Contains("csp") || abbreviation.Contains("ssp")))
            {
                var innerCopy1 = CreateCopyOf(element);
                innerCopy1.Abbreviation = element.Abbreviation + "V";
                innerCopy1.BaseValue = lesserBaseValue;
                listWithElements.Add(innerCopy1);
            }

            return listWithElements;
        }

        /// <summary>
        /// Level is checked before revolution, so a code reporting level 1 is named without error
        /// marks and level even if its revolution is also 1. The entry has empty GOE scales and no
        /// base value set; codes matching neither rule give null.
        /// </summary>
        private ElementSinglePair GetNoValueElement(string abbreviation)
        {
            var level = TypeFinder.GetLevel(abbreviation);
            var revolution = TypeFinder.GetRevolution(abbreviation);

            var unassignedNameElement = new ElementSinglePair
            {
                GoePlus = new ScaleOfValueGradeOfExecution(),
                GoeMinus = new ScaleOfValueGradeOfExecution(),
            };

            if (level == 1)
            {
                unassignedNameElement.Abbreviation = NameFinder.GetNameWithoutErrorMarksAndLevel(abbreviation);
                return unassignedNameElement;
            }
            if(revolution==1)
            {
                unassignedNameElement.Abbreviation = NameFinder.GetNameWithoutRevolution(abbreviation);
                return unassignedNameElement;
            }
            return null;
        }
    }
}
