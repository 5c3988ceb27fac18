/*
 * Formats a name from a family name, first name and nation according to a compact format string.
 * CalcExp_FormatName strips flag letters from the format (X for plain casing, C to allow
 * lowercasing, S for an alternate spec, L for maximum length). It then reads the layout from the V
 * (first name) and N (family name) markers: their order decides which name comes first, and a
 * following '.' or '1' asks for initials. Name-aware casing splits on space, hyphen, comma and
 * period, keeps listed particles lowercase and treats Mc and letter-apostrophe prefixes specially.
 * The result is cut to the L length, and isTruncated reports whether that happened.
 */
using MelbeVex.Infrastructure.Common.NamesGenerators;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace MelbeVex.FederationScoreBoard.Helper
{
    public class ScoreboardNameExpressionAnalyzer : IScoreboardNameExpressionAnalyzer
    {
        /// <summary>
        /// Particles are matched as whole name parts, ignoring case, and both casing paths return
        /// them in this lowercase form.
        /// </summary>
        private readonly List<string> _namesApx = new List<string>
        {
            "da", "de", "dei", "del", "den", "der", "di", "dos", "du", "la", "le", "los", "ter", "van", "vander", "vo"
        };

        /// <summary>
        /// Checked in order and the first match wins. "?'" means any single character followed by
        /// an apostrophe at index 1, and because "mc" comes first it supplies the output casing
        /// "Mc".
        /// </summary>
        private readonly List<string> _firstNames = new List<string>
        {
            "mc", "Mc", "MC", "?'"
        };

        /// <summary>
        /// Each delimiter is one character; UpperCaseName and LowerCaseName rely on this to copy
        /// delimiters back by index.
        /// </summary>
        private readonly List<string> _namesDelims = new List<string>
        {
            " ", "-", ",", "."
        };

        /// <summary>
        /// Nations compared case-insensitively at the S flag. A match keeps the S text, or swaps
        /// first and family names when that text is empty.
        /// </summary>
        private readonly List<string> _namesPar1 = new List<string>();

        public string CalcExp_FormatName(string aFmt, string familyName, string firstName, string nation, out bool isTruncated)
        {
            // The original family name is returned unchanged when the format has no N marker and
            // produces no first name.
            string result = familyName;
            var iLength = 0;
            var iWidth = 0;
            var sSpecials = string.Empty;
            string aSpecial = string.Empty;
            string aSep = " ";
            bool bUseRules = true;
            // Each flag search covers the whole format and removes only the first occurrence, so a
            // lowercase x, c or s anywhere counts as a flag.
            var iPos = aFmt.IndexOf('X');
            if (iPos < 0)
                iPos = aFmt.IndexOf('x');
            if (iPos >= 0)
            {
                aFmt = aFmt.Remove(iPos, 1);
                // X turns off the name rules: casing becomes plain ToUpper/ToLower and the
                // nation-based S handling is skipped.
                bUseRules = false;
            }
            bool bUseLowerCase = false;
            iPos = aFmt.IndexOf('C');
            if (iPos < 0)
                iPos = aFmt.IndexOf('c');
            if (iPos >= 0)
            {
                aFmt = aFmt.Remove(iPos, 1);
                // Without C, a lowercase v or n still places a name but leaves its case unchanged.
                bUseLowerCase = true;
            }
            iPos = aFmt.IndexOf('S');
            if (iPos < 0)
                iPos = aFmt.IndexOf('s');
            if (iPos >= 0)
            {
                // Everything after S is the alternate spec and is cut from aFmt, so an L or W
                // after S is never seen.
                sSpecials = aFmt.Substring(iPos + 1);
                aFmt = aFmt.Remove(iPos);
                if (bUseRules && _namesPar1.Any(n => n.Equals(nation, StringComparison.InvariantCultureIgnoreCase)))
                {
                    if (sSpecials == string.Empty)
                    {
                        // country code specified and the country norm is
                        // "lastname firstname" => change names to "firstname lastname"
                        nation = firstName;
                        firstName = familyName;
                        familyName = nation;
                    }
                }
                else
                {
                    // Do not use the Old Norm if not in rules
                    sSpecials = string.Empty;
                }
            }
            iPos = aFmt.IndexOf('L');
            if (iPos < 0)
                iPos = aFmt.IndexOf('l');
            var iPosW = aFmt.IndexOf('W');
            if (iPosW < 0)
                iPosW = aFmt.IndexOf('w');
            if (iPos >= 0)
            {
                // L's number runs up to W when W follows it, otherwise to the end. A missing or
                // unparsable number gives 0, which disables truncation; for example, "VNL12" gives
                // iLength 12.
                iLength = iPosW > iPos ? StrToIntDef(aFmt.Substring(iPos + 1, iPosW - iPos - 1).Trim(),0) : StrToIntDef(aFmt.Substring(iPos + 1),0);
            }
            if (iPosW >= 0)
            {
                iWidth = iPos > iPosW ?  StrToIntDef(aFmt.Substring(iPosW + 1, iPos - iPosW - 1).Trim(), 0) : StrToIntDef(aFmt.Substring(iPosW + 1), 0);
            }
            // When both W and L are present, the earlier of the two marks where the layout part
            // ends.
            if (iPosW < iPos && iPosW >= 0)
                iPos = iPosW;
            // With no L, aSpecial is the whole remaining format.
            aSpecial = iPos < 0 ? aFmt : aFmt.Substring(0, iPos);
            // A kept S spec replaces the layout part entirely.
            if (sSpecials != string.Empty)
                aSpecial = sSpecials;
            iPos = aSpecial.IndexOf('V');
            if (iPos < 0)
                iPos = aSpecial.IndexOf('v');
            iPosW = aSpecial.IndexOf('N');
            if (iPosW < 0)
                iPosW = aSpecial.IndexOf('n');
            // The separator is the text between the V and N markers, in either order, skipping a
            // '.' that belongs to an initial marker. For example, "V, N" gives ", ", "V. N" gives
            // " ", and "V.N" keeps the default single space.
            if (iPosW > iPos + 1)
                if (aSpecial.Substring(iPos + 1, 1) != ".")
                    aSep = aSpecial.Substring(iPos + 1, iPosW - iPos - 1);
                else if (iPosW > iPos + 2)
                    aSep = aSpecial.Substring(iPos + 2, iPosW - iPos - 2);
            if (iPos > iPosW + 1)
                if (aSpecial.Substring(iPosW + 1, 1) != ".")
                    aSep = aSpecial.Substring(iPosW + 1, iPos - iPosW - 1);
                else if (iPos > iPosW + 2)
                    aSep = aSpecial.Substring(iPosW + 2, iPos - iPosW - 2);
            // A bare "1" between markers means one space, so "V1N" gives an undotted initial, a
            // space, then the family name.
            if (aSep == "1")
                aSep = " ";

            // Starts at V, so index 1 and index 2 hold the initial options that OnlyFirst checks.
            var firstNameSpecial = iPos >= 0 ? aSpecial.Substring(iPos) : string.Empty;
            if (IsPresent(firstName) && OnlyFirst(firstNameSpecial))
            {
                var firstNames = firstName.Split(_namesDelims.ToArray(), StringSplitOptions.None)
                    .Where(n => IsPresent(n.Trim()))
                    .ToArray();
                // With 'i' every first-name part becomes an initial, otherwise only the first
                // part; '.' adds a dot after each initial. "Anna-Maria" becomes "A.M." with "Vi."
                // and "A." with "V.".
                var useDot = firstNameSpecial[firstNameSpecial[1] == 'i' ? 2 : 1] == '.';

                if (firstNameSpecial[1] != 'i')
                    firstNames = firstNames.Take(1).ToArray();

                firstName = string.Join(string.Empty, firstNames.Select(n => n[0] + (useDot ? "." : string.Empty)));
            }

            // Uppercase V uppercases the first name; lowercase v lowercases it only when C was
            // given.
            if (aSpecial.IndexOf('V') >= 0)
                firstName = CustomUpperCase(bUseRules, firstName);
            if (bUseLowerCase && aSpecial.IndexOf('v') >= 0)
                firstName = CustomLowerCase(bUseRules, firstName);

            // N followed by '.' or '1' reduces the family name to its first character, with a dot
            // only for '.'.
            if (iPosW >= 0 && OnlyFirst(aSpecial.Substring(iPosW)) && familyName != string.Empty)
            {
                familyName = familyName.Substring(0, 1);
                if (aSpecial.Substring(iPosW + 1, 1) == ".")
                    familyName = familyName + ".";
            }

            if (aSpecial.IndexOf('N') >= 0)
                familyName = CustomUpperCase(bUseRules, familyName);
            if (bUseLowerCase && aSpecial.IndexOf('n') >= 0)
                familyName = CustomLowerCase(bUseRules, familyName);

            // Output order follows marker order; a missing marker or an empty name leaves only the
            // other name.
            if (iPos < 0 || firstName == string.Empty)
            {
                if (iPosW >= 0)
                    result = familyName;
            }
            else if (iPosW < 0 || familyName == string.Empty)
            {
                result = firstName;
            }
            else if (iPos < iPosW)
            {
                result = firstName + aSep + familyName;
            }
            else
            {
                result = familyName + aSep + firstName;
            }

            // For example, "Anna Smith" with length 5 becomes "Anna " and then "Anna" after
            // TrimEnd, with isTruncated set.
            if (iLength > 0 && iLength < result.Length)
            {
                result = result.Substring(0, iLength).TrimEnd();
                isTruncated = true;
            }
            else
            {
                isTruncated = false;
            }
            return result;
        }

        private string CustomLowerCase(bool bUseRules, string sValue)
        {
            // Name-aware casing applies only while rules are on; with X the whole value is
            // lowercased with culture-sensitive ToLower.
            return bUseRules ? LowerCaseName(sValue) : sValue.ToLower();
        }

        private string CustomUpperCase(bool bUseRules, string sValue)
        {
            // Same split as CustomLowerCase: rules give UpperCaseName, X gives a plain ToUpper of
            // the whole value.
            return bUseRules ? UpperCaseName(sValue) : sValue.ToUpper();
        }

        private bool IsPresent(string value)
        {
            return !string.IsNullOrEmpty(value);
        }

        /// <summary>
        /// Handles a single name part that had no prefix; an empty part, such as one between two
        /// delimiters, stays empty.
        /// </summary>
        private string LowerCase_Apx(string sValue)
        {
            // check if APX Lowercase
            var prefix = _namesApx.FirstOrDefault(a => a.Equals(sValue, StringComparison.InvariantCultureIgnoreCase));
            if (prefix != null)
                return prefix;

            // not lowercase => make first letter uppercase
            return sValue.Length > 0 ? sValue.Substring(0, 1).ToUpper() + sValue.Substring(1).ToLower() : string.Empty;
        }

        private string LowerCase_First(string sValue)
        {
            // Prefixes are matched against an uppercased copy, so "MCDONALD", "mcdonald" and
            // "McDonald" all match.
            var compareLastName = sValue.ToUpper();
            foreach (var namePrefix in _firstNames)
            {
                var compNamesFirst = namePrefix.ToUpper();
                if (compareLastName.IndexOf(compNamesFirst, StringComparison.Ordinal) == 0 || (compNamesFirst.Substring(0, 1) == "?" && compareLastName.IndexOf(compNamesFirst.Substring(1), StringComparison.Ordinal) == 1))
                {
                    var length = namePrefix.Length;
                    var sResult = new StringBuilder();
                    sResult.Append(compareLastName.Substring(0, 1));
                    sResult.Append(namePrefix.Substring(1));
                    // A bare prefix such as "Mc" has no letter after it to capitalise.
                    if (length < compareLastName.Length)
                    {
                        // For example, "MCDONALD" becomes "M" + "c" + "D" + "onald", giving
                        // "McDonald", and "O'BRIEN" becomes "O'Brien".
                        sResult.Append(compareLastName.Substring(length, 1));
                        sResult.Append(sValue.Substring(length + 1).ToLower());
                    }
                    return sResult.ToString();
                }
            }

            return LowerCase_Apx(sValue);
        }

        private string LowerCaseName(string sValue)
        {
            // Splitting keeps empty parts, and iStart tracks the index of the delimiter after the
            // previous part, so the original delimiters are copied back between the transformed
            // parts. For example, "van der-berg" rejoins with ' ' and then '-', giving "van
            // der-Berg".
            var names = sValue.Split(_namesDelims.ToArray(), StringSplitOptions.None);
            var iCount = names.Count();
            string result = string.Empty;
            var iStart = -1;

            for (int i = 0; i < iCount; i++)
            {
                var sValueNew = LowerCase_First(names[i]);
                if (iStart >= 0)
                    result += sValue[iStart];
                result += sValueNew;
                iStart = iStart + names[i].Length + 1;
            }

            return result;
        }

        /// <summary>
        /// True when index 1 is '.' or '1', or when index 1 is 'i' and index 2 is '.' or '1'. Index
        /// 0 is the V or N marker itself.
        /// </summary>
        private bool OnlyFirst(string value)
        {
            //= C.? or "Ci.?"
            return (value.Length > 1 && (value[1] == '.' || value[1] == '1')) ||
                   (value.Length > 2 && value[1] == 'i' && (value[2] == '.' || value[2] == '1'));
        }

        /// <summary>
        /// Returns ivalue for null, empty or unparsable text. A "\X" (X in either case) or "$"
        /// prefix parses the rest as hexadecimal, so "$1A" gives 26; anything else is parsed as a
        /// current-culture decimal.
        /// </summary>
        private int StrToIntDef(string txt, int ivalue)
        {
            if (txt == null)
                txt = string.Empty;

            if (txt == string.Empty)
                return ivalue;

            var ival = 0;

            if (txt.Length > 1 && txt.Substring(0, 2).ToUpper() == "\\X")
            {
                if (int.TryParse(txt.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out ival))
                    return ival;
                return ivalue;
            }

            if (txt.Length > 0 && txt.Substring(0, 1) == "$")
            {
                if (int.TryParse(txt.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out ival))
                    return ival;
                return ivalue;
            }

            if (int.TryParse(txt, out ival))
                return ival;
            return ivalue;
        }

        private string UpperCase_Apx(string sValue)
        {
            // A matching particle comes back lowercase even when uppercasing, so "VAN" stays
            // "van".
            return _namesApx.FirstOrDefault(a => a.Equals(sValue, StringComparison.CurrentCultureIgnoreCase)) ?? sValue.ToUpper(); // name_apx not found, return uppercase
        }

        private string UpperCase_First(string sValue)
        {
            var compareLastName = sValue.ToUpper();
            foreach (var namePrefix in _firstNames)
            {
                var comparePrefix = namePrefix.ToUpper();
                if (compareLastName.IndexOf(comparePrefix, StringComparison.Ordinal) == 0 || (comparePrefix.Substring(0, 1) == "?" && compareLastName.IndexOf(comparePrefix.Substring(1), StringComparison.Ordinal) == 1))
                {
                    var length = namePrefix.Length;
                    // The first letter is uppercased and the prefix keeps its listed tail, so
                    // "McDonald" becomes "McDONALD" and "O'Brien" becomes "O'BRIEN".
                    return compareLastName.Substring(0, 1) + namePrefix.Substring(1) + compareLastName.Substring(length);
                }
            }

            return UpperCase_Apx(sValue);
        }

        private string UpperCaseName(string sValue)
        {
            // Uses the same delimiter-preserving rejoin as LowerCaseName, so "van der-berg"
            // becomes "van der-BERG".
            var names = sValue.Split(_namesDelims.ToArray(), StringSplitOptions.None);
            var iCount = names.Count();
            string result = string.Empty;
            var iStart = -1;

            for (int i = 0; i < iCount; i++)
            {
                var sValueNew = UpperCase_First(names[i]);
                if (iStart >= 0)
                    result += sValue[iStart];
                result += (sValueNew);
                iStart = iStart + names[i].Length + 1;
            }

            return result;
        }
    }
}
