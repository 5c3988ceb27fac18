/*
 * Builds one scoreboard display name from a compact format string, a family name and a first name.
 * CalcExp_FormatName first removes the flag letters X, C and S, and reads the number after L as a
 * length limit. It then uses the positions of the V and N placeholders to choose the name order,
 * the connector and the initials before truncating. Recasing goes through CustomUpperCase and
 * CustomLowerCase, which either change the whole string or apply the prefix and particle rules to
 * each delimited part. For example, "N, vC" with "Smith" and "JOHN" gives "SMITH, John".
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

using MelbeVex.Infrastructure.Common.NamesGenerators;

namespace MelbeVex.ScoreBoard.Helper
{
	/// <summary>
	/// Class to format a given name, using scoreboard name conventions.
	/// </summary>
	public class ScoreboardNameExpressionAnalyzer : IScoreboardNameExpressionAnalyzer
	{
		#region Fields
		private const string DOT = ".";
		/// <summary>
		/// Particles are matched ignoring case, and both rule-based casings return the stored
		/// lowercase form, so "VAN" stays "van".
		/// </summary>
		private readonly List<string> _namesApx = new List<string> { "da", "de", "dei", "del", "den", "der", "di", "dos", "du", "la", "le", "los", "ter", "van", "vander", "vo" };
		/// <summary>
		/// Prefixes are compared in upper case. In "?'" the question mark stands for any single
		/// character before an apostrophe, as in "O'BRIEN".
		/// </summary>
		private readonly List<string> _firstNames = new List<string> { "mc", "Mc", "MC", "?'" };
		private readonly List<string> _namesDelims = new List<string> { " ", "-", ",", "." };
		private readonly List<string> _namesPar1 = new List<string>();
		#region IScoreboardNameExpressionAnalyzer Members

		/// <summary>
		/// Returns the formatted name and sets isTruncated when the L limit shortened it. X
		/// disables the casing rules, C lets a lowercase v or n request lower case, and the text
		/// after S is an alternative expression.
		/// </summary>
		public string CalcExp_FormatName(string aFmt, string familyName, string firstName, string nation,
			out bool isTruncated)
		{
			// Stays the result when there is no N and no usable first name. It is the family name
			// as passed in, before any swap or recasing.
			var result = familyName;
			var truncateAt = 0;
			var surnameExtractLen = 0;

			var nameExpression = string.Empty;
			var surnameExpression = string.Empty;
			var connectorSymbol = " ";

			var hasAutoUpperCase = true;

			var pos = aFmt.IndexOf('X');
			if (pos < 0) pos = aFmt.IndexOf('x');
			if (pos >= 0)
			{
				aFmt = aFmt.Remove(pos, 1);
				hasAutoUpperCase = false;
			}

			bool hasCustomLowerCase = false;
			pos = aFmt.IndexOf('C');
			if (pos < 0) pos = aFmt.IndexOf('c');
			if (pos >= 0)
			{
				aFmt = aFmt.Remove(pos, 1);
				hasCustomLowerCase = true;
			}
			pos = aFmt.IndexOf('S');
			if (pos < 0) pos = aFmt.IndexOf('s');
			if (pos >= 0)
			{
				// Everything from S on leaves the main format, so an L after S is not read as a
				// limit. The S text is kept only with auto upper case and a nation listed in
				// _namesPar1. If the S text is empty in that case, the first and family names are
				// swapped, using nation as the temporary.
				surnameExpression = aFmt.Substring(pos + 1);
				aFmt = aFmt.Remove(pos);
				if (hasAutoUpperCase && _namesPar1.Any(n => n.Equals(nation, StringComparison.InvariantCultureIgnoreCase)))
				{
					if (surnameExpression == string.Empty)
					{
						nation = firstName;
						firstName = familyName;
						familyName = nation;
					}
				}
				else
				{
					surnameExpression = string.Empty;
				}
			}
			pos = aFmt.IndexOf('L');
			if (pos < 0) pos = aFmt.IndexOf('l');
			var posW = aFmt.IndexOf('W');
			if (posW < 0) posW = aFmt.IndexOf('w');
			// The L number runs up to W when W follows it, and otherwise to the end, so "V N
			// L12W3" gives truncateAt 12. A missing or unparsable number gives 0, which disables
			// truncation.
			if (pos >= 0)
			{
				truncateAt = posW > pos
					? StrToIntDef(aFmt.Substring(pos + 1, posW - pos - 1).Trim(), 0)
					: StrToIntDef(aFmt.Substring(pos + 1), 0);
			}
			if (posW >= 0)
			{
				surnameExtractLen = pos > posW
					? StrToIntDef(aFmt.Substring(posW + 1, pos - posW - 1).Trim(), 0)
					: StrToIntDef(aFmt.Substring(posW + 1), 0);
			}
			if (posW < pos && posW >= 0) pos = posW;
			nameExpression = (pos < 0) ? aFmt : aFmt.Substring(0, pos);
			if (surnameExpression != string.Empty)
			{
				nameExpression = surnameExpression;
			}
			pos = nameExpression.IndexOf('V');
			if (pos < 0) pos = nameExpression.IndexOf('v');
			posW = nameExpression.IndexOf('N');
			if (posW < 0) posW = nameExpression.IndexOf('n');
			// Connector symbol between first name and family name
			if (posW > pos + 1)
			{
				// A dot right after the first placeholder marks an initial, so it is skipped: "V.
				// N" gives the connector " ".
				if (nameExpression.Substring(pos + 1, 1) != DOT)
				{
					connectorSymbol = nameExpression.Substring(pos + 1, posW - pos - 1);
				}
				else
				{
					if (posW > pos + 2)
						connectorSymbol = nameExpression.Substring(pos + 2, posW - pos - 2);
				}
			}
			if (pos > posW + 1)
			{
				if (nameExpression.Substring(posW + 1, 1) != DOT)
				{
					connectorSymbol = nameExpression.Substring(posW + 1, pos - posW - 1);
				}
				else
				{
					if (pos > posW + 2)
						connectorSymbol = nameExpression.Substring(posW + 2, pos - posW - 2);
				}
			}
			if (connectorSymbol == "1") connectorSymbol = " ";
			string nameArguments = pos >= 0 ? nameExpression.Substring(pos) : string.Empty;
			// OnlyFirst reads the character after V. "V." keeps the first part's initial with a
			// dot and "V1" keeps it without one. "Vi." keeps every part's initial, so "Jean-Paul"
			// becomes "J.P."; empty parts are dropped first.
			if (IsPresent(firstName) && OnlyFirst(nameArguments))
			{
				var names = firstName.Split(_namesDelims.ToArray(), StringSplitOptions.None)
					.Where(n => IsPresent(n.Trim())).ToArray();
				var useDot = nameArguments[(nameArguments[1] == 'i') ? 2 : 1] == '.';
				if (nameArguments[1] != 'i') names = names.Take(1).ToArray();
				firstName = string.Join(string.Empty, names.Select(n => n[0] + (useDot ? DOT : string.Empty)));
			}
			#region First name to upper-lower case
			// A lowercase v without C leaves the first name as given, and initials built above are
			// recased here too.
			if (nameExpression.IndexOf('V') >= 0)
				firstName = CustomUpperCase(hasAutoUpperCase, firstName);
			if (hasCustomLowerCase && nameExpression.IndexOf('v') >= 0)
				firstName = CustomLowerCase(hasAutoUpperCase, firstName);
			#endregion
			// Family name is reduced to its first character.
			if (posW >= 0 && OnlyFirst(nameExpression.Substring(posW)) && familyName != string.Empty)
			{
				// "N." turns "Smith" into "S.", while "N1" and "Ni." give "S" without the dot.
				familyName = familyName.Substring(0, 1);
				if (nameExpression.Substring(posW + 1, 1) == DOT) familyName += DOT;
			}
			#region Family name to upper-lower case
			if (nameExpression.IndexOf('N') >= 0)
				familyName = CustomUpperCase(hasAutoUpperCase, familyName);
			if (hasCustomLowerCase && nameExpression.IndexOf('n') >= 0)
				familyName = CustomLowerCase(hasAutoUpperCase, familyName);
			#endregion
			// The placeholder order picks the output order, and an absent or empty side leaves
			// only the other name.
			if ((pos < 0) || (firstName == string.Empty))
			{
				if (posW >= 0) result = familyName;
			}
			else
			{
				if ((posW < 0) || (familyName == string.Empty))
					result = firstName;
				else if (pos < posW)
					result = firstName + connectorSymbol + familyName;
				else
					result = familyName + connectorSymbol + firstName;
			}
			// TrimEnd drops a space left at the cut, so "J. SMITH" with L3 gives "J." and sets
			// isTruncated to true.
			if ((truncateAt > 0) && (truncateAt < result.Length))
			{
				result = result.Substring(0, truncateAt).TrimEnd();
				isTruncated = true;
			}
			else
			{
				isTruncated = false;
			}
			return result;
		}
		#endregion
		#endregion
		#region helper methods
		/// <summary>
		/// Change case to lower case.
		/// </summary>
		private string CustomLowerCase(bool bUseRules, string sValue)
		{
			return bUseRules ? LowerCaseName(sValue) : sValue.ToLower();
		}

		/// <summary>
		/// Converts input string to uppercase with case rules.
		/// </summary>
		private string CustomUpperCase(bool bUseRules, string sValue)
		{
			return bUseRules ? UpperCaseName(sValue) : sValue.ToUpper();
		}

		/// <summary>
		/// Returns true when value is not null or empty.
		/// </summary>
		private bool IsPresent(string value)
		{
			return !string.IsNullOrEmpty(value);
		}

		private string LowerCase_Apx(string sValue)
		{
			// Parts that are not particles are capitalised, so "SMITH" becomes "Smith"; an empty
			// part stays empty.
			var apx = _namesApx.FirstOrDefault(a => a.Equals(sValue, StringComparison.InvariantCultureIgnoreCase));
			return apx ?? ((sValue.Length > 0) ? sValue.Substring(0, 1).ToUpper() + sValue.Substring(1).ToLower() : string.Empty);
		}

		private string LowerCase_First(string sValue)
		{
			var compStr = sValue.ToUpper();
			foreach (var bname in _firstNames)
			{
				var name = bname.ToUpper();
				// On a prefix match the part is rebuilt from its upper-cased first letter, the
				// rest of the list entry, the next letter capitalised and the remainder lowered,
				// so "O'BRIEN" becomes "O'Brien".
				if (compStr.IndexOf(name, StringComparison.Ordinal) == 0 ||
				    (name.Substring(0, 1) == "?" && compStr.IndexOf(name.Substring(1), StringComparison.Ordinal) == 1))
				{
					var sz = bname.Length;
					var s = new StringBuilder();
					s.Append(compStr.Substring(0, 1));
					s.Append(bname.Substring(1));
					// Keeps the letter right after the prefix capitalised, e.g. "MCDONALD" becomes
					// "McDonald"; a bare prefix such as "MC" becomes "Mc".
					if (sz < compStr.Length)
					{
						s.Append(compStr.Substring(sz, 1));
						s.Append(sValue.Substring(sz + 1).ToLower());
					}
					return s.ToString();
				}
			}
			return LowerCase_Apx(sValue);
		}

		/// <summary>
		/// Returns lowercased string.
		/// </summary>
		private string LowerCaseName(string sValue)
		{
			// Each delimiter is one character. Index is advanced by each part's length plus one,
			// so it points at the delimiter before the current part and copies it back:
			// "o'brien-mcdonald" becomes "O'Brien-McDonald".
			var arrName = sValue.Split(_namesDelims.ToArray(), StringSplitOptions.None);
			var sLowerName = string.Empty;
			var index = -1;
			for (var i = 0; i < arrName.Count(); i++)
			{
				var sLCName = LowerCase_First(arrName[i]);
				if (index >= 0)
					sLowerName += sValue[index];
				sLowerName += sLCName;
				index += arrName[i].Length + 1;
			}
			return sLowerName;
		}

		/// <summary>
		/// The length checks keep the index reads in range. A '.' means an initial with a dot and a
		/// '1' means one without.
		/// </summary>
		private bool OnlyFirst(string value)
		{
			return (value.Length > 1 && (value[1] == '.' || value[1] == '1') ||
			        (value.Length > 2 && value[1] == 'i' && (value[2] == '.' || value[2] == '1')));
		}

		/// <summary>
		/// Values can be decimal or hexadecimal ($##, \X##); returns the default value when parsing fails.
		/// </summary>
		private int StrToIntDef(string txt, int ivalue)
		{
			if (txt == null) txt = string.Empty;
			if (txt == string.Empty) return ivalue;
			int iresult2;
			// "\X1A" and "$1A" both parse as hexadecimal 26, and a failed hex parse returns the
			// default without trying decimal.
			if ((txt.Length > 1) && (txt.Substring(0, 2).ToUpper() == "\\X"))
			{
				if (int.TryParse(txt.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out iresult2))
					return iresult2;
				return ivalue;
			}

			if ((txt.Length > 0) && (txt.Substring(0, 1) == "$"))
			{
				if (int.TryParse(txt.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out iresult2))
					return iresult2;
				return ivalue;
			}
			if (int.TryParse(txt, out iresult2))
				return iresult2;
			return ivalue;
		}

		private string UpperCase_Apx(string sValue)
		{
			// Under the rules, "Van der Berg" therefore becomes "van der BERG".
			return _namesApx.FirstOrDefault(n => n.Equals(sValue, StringComparison.CurrentCultureIgnoreCase)) ?? sValue.ToUpper();
		}

		private string UpperCase_First(string sValue)
		{
			var compStr = sValue.ToUpper();
			foreach (var bname in _firstNames)
			{
				var name = bname.ToUpper();
				if (compStr.IndexOf(name, StringComparison.Ordinal) == 0 ||
				    (name.Substring(0, 1) == "?" && compStr.IndexOf(name.Substring(1), StringComparison.Ordinal) == 1))
				{
					var sz = bname.Length;
					// The prefix keeps its mixed case and the rest is upper-cased, so "mcdonald"
					// becomes "McDONALD".
					return compStr.Substring(0, 1) + bname.Substring(1) + compStr.Substring(sz);
				}
			}
			return UpperCase_Apx(sValue);
		}

		private string UpperCaseName(string sValue)
		{
			var arrName = sValue.Split(_namesDelims.ToArray(), StringSplitOptions.None);
			var sLowerName = string.Empty;
			var index = -1;
			for (var i = 0; i < arrName.Count(); i++)
			{
				var sLCName = UpperCase_First(arrName[i]);
				if (index >= 0)
					sLowerName += sValue[index];
				sLowerName += sLCName;
				index += arrName[i].Length + 1;
			}
			return sLowerName;
		}
		#endregion
	}
}
