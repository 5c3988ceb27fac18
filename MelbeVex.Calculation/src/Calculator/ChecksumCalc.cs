/*
 * Builds an MD5 fingerprint of the element table for one discipline group. GetElementChecksum
 * collects untyped elements from the injected ElementCache and sorts them by abbreviation. It
 * keeps those of the requested group plus its discipline-wide "All" group. For each element it
 * concatenates the abbreviation with formatted GOE steps and base value, and it hashes that
 * string. The two format helpers read _goe45Found, so they produce the intended widths only after
 * GetElementChecksum has set that flag for the current call.
 */
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.DomainModel.Performance;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace MelbeVex.Calculation.Calculator
{
    public class ChecksumCalc : IChecksumCalc
    {
        /// <summary>
        /// True when any cached element has a GOE four or five step above zero; it adds four
        /// columns per element and switches both helpers to two-decimal formats.
        /// </summary>
        private bool _goe45Found = false;
        public IElementCache ElementCache { get; set; }

        public string GetElementChecksum(ElementGroup elementGroup)
        {
            // The discipline-wide "All" groups and None yield an empty checksum without reading
            // the cache.
            if (elementGroup == ElementGroup.AllSinglesPairs || elementGroup == ElementGroup.AllIceDance || elementGroup == ElementGroup.AllSoloIceDance || elementGroup == ElementGroup.AllSynchronizedSkating || elementGroup == ElementGroup.None)
            {
                return string.Empty;
            }

            var elements = new List<Element>();

            // Only elements whose Type has no value take part in the checksum.
            var iceDances = ElementCache.GetIceDanceElements().Where(dance => !dance.Type.HasValue).ToList();
            var soloIceDances = ElementCache.GetSoloIceDanceElements().Where(dance => !dance.Type.HasValue).ToList();
            var singlesPairs = ElementCache.GetSinglesPairsElements().Where(pair => !pair.Type.HasValue).ToList();
            var synchronizedSkatings = ElementCache.GetSynchronizedSkatingElements().Where(skating => !skating.Type.HasValue).ToList();

            elements.AddRange(iceDances);
            elements.AddRange(singlesPairs);
            elements.AddRange(synchronizedSkatings);
            elements.AddRange(soloIceDances);

            // Sorting after the merge makes the AddRange order irrelevant, except for
            // abbreviations that are equal when case is ignored. There, OrderBy's stable ordering
            // keeps ice dance, then singles/pairs, then synchronized, then solo.
            var sortedElements = elements.OrderBy(element => element.Abbreviation, StringComparer.OrdinalIgnoreCase).ToList();

            IEnumerable<Element> modelElements;
            switch (elementGroup)
            {
                case ElementGroup.Singles:
                case ElementGroup.Pairs:
                    // Each model group also takes the elements marked for its whole discipline;
                    // for example, Pairs includes the AllSinglesPairs elements.
                    modelElements = sortedElements.Where(element => element.Group == elementGroup ||
                                                                    element.Group == ElementGroup.AllSinglesPairs);
                    break;
                case ElementGroup.PatternDanceWithKeyPoint:
                case ElementGroup.PatternDanceWithoutKeyPoint:
                case ElementGroup.RhythmDance:
                case ElementGroup.FreeDance:
                    modelElements = sortedElements.Where(element => element.Group == elementGroup ||
                                                                    element.Group == ElementGroup.AllIceDance);
                    break;
                case ElementGroup.SynchronizedSkatingShortProgram:
                case ElementGroup.SynchronizedSkatingFreeSkating:
                    modelElements = sortedElements.Where(element => element.Group == elementGroup ||
                                                                    element.Group == ElementGroup.AllSynchronizedSkating);
                    break;
                case ElementGroup.SoloPatternDanceWithKeyPoint:
                case ElementGroup.SoloPatternDanceWithoutKeyPoint:
                case ElementGroup.SoloRhythmDance:
                case ElementGroup.SoloFreeDance:
                    modelElements = sortedElements.Where(element => element.Group == elementGroup ||
                                                                    element.Group == ElementGroup.AllSoloIceDance);
                    break;
                default:
                    // An unlisted group gives no elements, so the empty-string check below returns
                    // an empty checksum.
                    modelElements = new List<Element>();
                    break;
            }

            // Scans sortedElements rather than modelElements, so the column layout for one group
            // depends on whether any element in any discipline uses GOE four or five.
            _goe45Found = sortedElements.Any(element => element.GoeMinus.Four > 0.0m || element.GoeMinus.Five > 0.0m || element.GoePlus.Four > 0.0m || element.GoePlus.Five > 0.0m);

            var inputBuilder = new StringBuilder();
            foreach (var modelElement in modelElements)
            {
                inputBuilder.Append(modelElement.Abbreviation);

                if (_goe45Found)
                {
                    // Columns run from the largest minus step down, then the base value, then the
                    // plus steps upward: with the flag off, this gives -3, -2, -1, base, +1, +2,
                    // +3.
                    inputBuilder.Append(GetChecksumMinusFormat(modelElement.GoeMinus.Five));
                    inputBuilder.Append(GetChecksumMinusFormat(modelElement.GoeMinus.Four));
                }

                inputBuilder.Append(GetChecksumMinusFormat(modelElement.GoeMinus.Three));
                inputBuilder.Append(GetChecksumMinusFormat(modelElement.GoeMinus.Two));
                inputBuilder.Append(GetChecksumMinusFormat(modelElement.GoeMinus.One));
                inputBuilder.Append(GetChecksumPlusFormat(modelElement.BaseValue));
                inputBuilder.Append(GetChecksumPlusFormat(modelElement.GoePlus.One));
                inputBuilder.Append(GetChecksumPlusFormat(modelElement.GoePlus.Two));
                inputBuilder.Append(GetChecksumPlusFormat(modelElement.GoePlus.Three));

                if (_goe45Found)
                {
                    inputBuilder.Append(GetChecksumPlusFormat(modelElement.GoePlus.Four));
                    inputBuilder.Append(GetChecksumPlusFormat(modelElement.GoePlus.Five));
                }

                switch (modelElement)
                {
                    case ElementSynchronizedSkating element:
                    {
                        // Any Type value is appended after the GOE columns, so the type becomes
                        // part of the hashed text.
                        if (element.Type != null) inputBuilder.Append(element.Type);

                        break;
                    }
                    case ElementIceDance element:
                    {
                        if (element.Type != null) inputBuilder.Append(element.Type);

                        break;
                    }
                    case ElementSoloIceDance element:
                    {
                        if (element.Type != null) inputBuilder.Append(element.Type);

                        break;
                    }
                    case ElementSinglePair element:
                    {
                        if (element.Type != null) inputBuilder.Append(element.Type);

                        break;
                    }
                }
            }

            var inputString = inputBuilder.ToString();

            // An empty string here means no element matched the group, and no hash is computed.
            if (string.IsNullOrEmpty(inputString))
            {
                return string.Empty;
            }

            var md5Provider = new MD5CryptoServiceProvider();
            // Upper-casing makes the case of abbreviations irrelevant; Encoding.Default ties the
            // bytes of any non-ASCII character to the platform's default encoding.
            var bytes = Encoding.Default.GetBytes(inputString.ToUpper());
            var result = md5Provider.ComputeHash(bytes);

            // Turns the 16-byte hash into 32 lowercase hex characters with no separators.
            return BitConverter.ToString(result).Replace("-", string.Empty).ToLower();
        }



        /// <summary>
        /// Formats with the invariant culture and then strips the decimal point: 3.3 with "000.0"
        /// becomes "003.3" and then "0033".
        /// </summary>
        private static string FormatInput(decimal value, string format){
            return value.ToString(format, CultureInfo.InvariantCulture).Replace(".", string.Empty);
        }

        /// <summary>
        /// Positive values are negated before formatting: 1.5 with "00.0" becomes "-01.5" and then
        /// "-015", or "-1.50" and then "-150" when the flag is on. Zero and negative values go
        /// through the plus format instead, so 0 becomes "000.0" and then "0000".
        /// </summary>
        private string GetChecksumMinusFormat(decimal value)
        {
            var format = "00.0";
            if (_goe45Found)
            {
                format = "0.00";
            }

            var inputValue = value * -1;

            if (value <= 0)
            {
                return GetChecksumPlusFormat(value);
            }

            return FormatInput(inputValue, format);
        }

        /// <summary>
        /// Uses one more integer digit than the minus format. With the flag on, 3.3 becomes "03.30"
        /// and then "0330".
        /// </summary>
        private string GetChecksumPlusFormat(decimal value)
        {
            var format = "000.0";
            if (_goe45Found)
            {
                format = "00.00";
            }

            return FormatInput(value, format);
        }
    }
}
