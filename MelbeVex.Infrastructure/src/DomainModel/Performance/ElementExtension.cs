/*
 * Classifies figure skating element codes (unit names) and strips flags from them, using
 * substring, prefix and exact-match tests. Most of these tests upper-case the name first, so case
 * does not matter. Most classifiers first ask IsCustomElementType, and a match there overrides the
 * pattern tests. A '+' marks a combination: combination checks split on '+' and run the
 * single-element classifiers on each part, and the flag removers delete markers such as +REP or
 * +SEQ. Classifiers call each other (IsSpin and IsLift exclude choreographic names), so changing
 * one pattern can shift others.
 */
using MelbeVex.Infrastructure.BasicComponents;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace MelbeVex.Infrastructure.DomainModel.Performance
{
	public static class ElementExtension
	{
		/// <summary>
		/// COMBO and SEQ are matched exactly: case-sensitively inside IsJump, and
		/// case-insensitively in IsCombinationFlag and IsSequenceFlag.
		/// </summary>
		private const string COMBINATION_FLAG = "COMBO";
		private const string EULER = "EU";
		private const string KEY_POINTS = "KP";
		private const string SEQUENCE_FLAG = "SEQ";

		/// <summary>
		/// Looks at the two characters after the first upper-case 'C' and returns true unless they
		/// are "Sp" or "oS". For example, "CCoSp4" gives "Co" and true, while "CoSp" gives "oS" and
		/// false. If fewer than two characters follow the 'C', Substring throws.
		/// </summary>
		public static bool CheckSpinChangeOfFoot(string abbreviation)
		{
			var chPosition = abbreviation.IndexOf('C');

			if (chPosition == -1)
				return false;

			var changeFootType = abbreviation.Substring(chPosition + 1, 2);
			return changeFootType.Equals("Sp") == false && changeFootType.Equals("oS") == false;
		}

		public static bool CheckSpinFly(string abbreviation)
		{
			return abbreviation.StartsWith("F");
		}

		/// <summary>
		/// The '+' prefix in the search means the flag only matches when it appears as an appended
		/// part, not as a bare word.
		/// </summary>
		public static bool HasCombinationFlag(this string unitName)
		{
			return unitName.ToUpper().Contains("+COMBO");
		}

		/// <summary>
		/// Matches EU anywhere in the upper-cased name, with or without '+', unlike RemoveEuler,
		/// which removes only the exact "+EU".
		/// </summary>
		public static bool HasEuler(this string unitName)
		{
			return unitName.ToUpper().Contains(EULER);
		}


		public static bool HasExtraElementFlag(this string unitName)
		{
			return unitName.ToUpper().Contains("+EXEL");
		}

		public static bool HasRepetitionFlag(this string unitName)
		{
			return unitName.ToUpper().Contains("+REP");
		}

		public static bool HasSequenceFlag(this string unitName)
		{
			return unitName.ToUpper().Contains("+SEQ");
		}

		public static bool IsChoreographic(this string unitName)
		{
			if (IsCustomElementType(unitName, SkatingElementType.ChoreographicElement))
				return true;

			// Without a custom match, the name must start with CH and contain no '+'.
			return unitName.ToUpper().StartsWith("CH") && IsCombination(unitName) == false;
		}

		public static bool IsCombination(this string unitName)
		{
			return unitName.Contains('+');
		}

		public static bool IsCombinationFlag(this string unitName)
		{
			return unitName.ToUpper().Equals(COMBINATION_FLAG);
		}

		/// <summary>
		///     SQTW, OFT, OFST, SYTW, PST
		/// </summary>
		public static bool IsCombinationLadyMan(this string unitName)
		{
			// True when the name contains '+' and any of OFST, PST, SQTW, SYTW, MIST, DIST, CIST,
			// SEST or OFT, tested on the upper-cased name.
			return unitName.IsCombinationOneFootStepSequence() ||
			       unitName.IsCombinationPatternDanceTypeStepSequence() ||
			       unitName.IsCombinationSetOfTwizzles() ||
			       unitName.IsCombinationStepSequence() ||
			       unitName.IsCombinationOneFootTurnsStepSequence();

		}

		public static bool IsDeathSpiral(this string unitName)
		{
			if (IsCustomElementType(unitName, SkatingElementType.DeathSpiral))
				return true;

			// Needs DS somewhere in the name but rejects names that begin with D.
			return unitName.ToUpper().Contains("DS") && unitName.ToUpper().StartsWith("D") == false;
		}

		public static bool IsEdgeElement(this string unitName)
		{
			if (IsCustomElementType(unitName, SkatingElementType.EdgeElement))
				return true;

			return unitName.ToUpper().Contains("EE") && IsCombination(unitName) == false;
		}

		public static bool IsEdgeElementCombination(this string unitName)
		{
			// Every '+'-separated part must pass IsEdgeElement, and the original name must contain
			// '+'.
			var subParts = unitName.ToUpper().Split('+');

			var validSubs = subParts.All(subElement => subElement.IsEdgeElement());

			return validSubs && IsCombination(unitName);
		}

		public static bool IsExtraElementFlag(this string unitName)
		{
			return unitName.ToUpper().Equals("EXEL");
		}

		public static bool IsInvalid(this string unitName)
		{
			return unitName.Contains('*');
		}

		public static bool IsJump(this string unitName)
		{
			if (string.IsNullOrEmpty(unitName)) return false;
			if (IsCustomElementType(unitName, SkatingElementType.Jump))
				return true;

			// Bare flag words (compared case-sensitively) and edge elements are rejected before
			// the name is cleaned.
			if (unitName.Equals(SEQUENCE_FLAG) || unitName.Equals(COMBINATION_FLAG) || unitName.Equals("REP") ||
				unitName.IsEdgeElement())
				return false;

			// Lower-cases the name before RemoveJumpErrorSigns because its markers (b1 to b3 and
			// trailing b, q, e) are lower-case, then upper-cases it for comparison. For example,
			// "3Lz<" becomes "3lz<", then "3lz", then "3LZ".
			var element = RemoveJumpErrorSigns(unitName
				.RemoveJumpRepetitionFlag()
				.ToLower()).ToUpper();

			// Drops a single leading digit, so "3LZ" becomes "LZ"; a second leading digit would
			// stay and the name would not match.
			if (element.Length > 0 && char.IsDigit(element[0]))
			{
				element = element.Substring(1);
			}

			return
				element.Equals("LZ") ||
				element.Equals("LO") ||
				element.Equals("T") ||
				element.Equals("S") ||
				element.Equals("F") ||
				element.Equals("A") ||
				element.Equals(EULER) ||
				element.Equals("WZ") ||
				element.Equals("HF") ||
				element.Equals("HLZ");
		}

		public static bool IsJumpCombination(this string unitName)
		{
			// Removes "+REP" (case-sensitively) before splitting. Every part must be a jump or the
			// COMBO flag, and the original name must contain '+'. For example, "3Lz+3T" splits
			// into "3LZ" and "3T", both jumps, giving true.
			var subParts = unitName.RemoveJumpRepetitionFlag().ToUpper().Split('+');

			var invalidSubs = subParts.Any(subElement => subElement.IsJump() == false && subElement.IsCombinationFlag() == false);

			return invalidSubs == false && IsCombination(unitName);
		}

		public static bool IsJumpElement(this string unitName)
		{
			return IsJump(unitName) || IsJumpCombination(unitName) || IsJumpSequence(unitName);
		}

		public static bool IsJumpSequence(this string unitName)
		{
			// Works like IsJumpCombination but allows SEQ as the flag, and the name must also
			// carry "+SEQ". So "3Lz+2A+SEQ" is true and "3Lz+2A" is false.
			var unitNameUpper = unitName.RemoveJumpRepetitionFlag().ToUpper();

			var invalidSubs = unitNameUpper.Split('+').Any(subElement => subElement.IsJump() == false && subElement.IsSequenceFlag() == false);

			return invalidSubs == false
			       && IsCombination(unitName)
			       && unitNameUpper.HasSequenceFlag();
		}

		public static bool IsKeyPoint(this string unitName)
		{
			return unitName.ToUpper().StartsWith(KEY_POINTS);
		}

		public static bool IsLift(this string unitName)
		{
			if (IsCustomElementType(unitName, SkatingElementType.Lift))
				return true;

			// Needs LI and rejects choreographic names and names with '+'; lift combinations go
			// through IsLiftCombination instead.
			return unitName.ToUpper().Contains("LI") && IsChoreographic(unitName) == false &&
			       IsCombination(unitName) == false;
		}

		public static bool IsLiftCombination(this string unitName)
		{
			var subParts = unitName.ToUpper().Split('+');

			var validSubs = subParts.All(subElement => subElement.IsLift());

			return validSubs && IsCombination(unitName);
		}

		public static bool IsPairSpin(this string unitName)
		{
			if (IsCustomElementType(unitName, SkatingElementType.PairSpin))
				return true;

			// Needs a leading P on top of every IsSpin rule.
			return unitName.ToUpper().StartsWith("P") && unitName.IsSpin();
		}

		public static bool IsPivotFigure(this string unitName)
		{
			if (IsCustomElementType(unitName, SkatingElementType.PivotFigure))
				return true;

			return unitName.ToUpper().Contains("PIF");
		}

		public static bool IsRepetitionFlag(this string unitName)
		{
			return unitName.ToUpper().Equals("REP");
		}

		public static bool IsSequence(this string unitName)
		{
			return unitName.ToUpper().Contains("SQ");
		}

		public static bool IsSequenceFlag(this string unitName)
		{
			return unitName.ToUpper().Equals(SEQUENCE_FLAG);
		}

		public static bool IsSpin(this string unitName)
		{
			if (IsCustomElementType(unitName, SkatingElementType.Spin))
				return true;

			// Needs SP and rejects names containing EE as well as choreographic names.
			return unitName.ToUpper().Contains("SP") && unitName.ToUpper().Contains("EE") == false &&
			       IsChoreographic(unitName) == false;
		}

		public static bool IsStepSequence(this string unitName)
		{
			if (IsCustomElementType(unitName, SkatingElementType.StepSequence))
				return true;

			// && binds before ||, so any name containing ST counts, and the choreographic
			// exclusion applies only to names matched through OFT.
			return unitName.ToUpper().Contains("ST") || unitName.ToUpper().Contains("OFT") && IsChoreographic(unitName) == false;
		}

		public static bool IsThrow(this string unitName)
		{
			if (IsCustomElementType(unitName, SkatingElementType.Throw))
				return true;

			return unitName.ToUpper().Contains("TH") && IsCombination(unitName) == false;
		}

		public static bool IsTwistLift(this string unitName)
		{
			if (IsCustomElementType(unitName, SkatingElementType.TwistLift))
				return true;

			var name = unitName.ToUpper();
			// A name with TW counts as a twist lift only if it contains none of SQ, SY, ST, SO or
			// OFT; IsTwizzle instead takes the TW names that contain SQ, SY or SO.
			return name.Contains("TW")
			       && name.Contains("SQ") == false
			       && name.Contains("SY") == false
			       && name.Contains("ST") == false
			       && name.Contains("SO") == false
			       && name.Contains("OFT") == false
			       && IsChoreographic(unitName) == false
				;
		}

		public static bool IsTwizzle(this string unitName)
		{
			if (IsCustomElementType(unitName, SkatingElementType.Twizzle))
				return true;

			var name = unitName.ToUpper();
			if (name.Contains("TW"))
			{
				if (name.Contains("SQ") || name.Contains("SY") || name.Contains("SO"))
				{
					return IsChoreographic(unitName) == false;
				}
				return false;
			}
			return false;
		}

		public static string RemoveEuler(this string unitName)
		{
			// Case-sensitive: only the exact "+EU" is removed.
			return unitName.Replace("+EU", string.Empty);
		}
		public static string RemoveExtraElementFlag(this string unitName)
		{
			// Removes both spellings; any other casing remains.
			return unitName.Replace("+EXEL", string.Empty)
				.Replace("+ExEl", string.Empty);
		}

		public static string RemoveInvalidSigns(this string unitName)
		{
			return unitName.Replace('*'.ToString(CultureInfo.InvariantCulture), string.Empty);
		}

		public static string RemoveJumpCombinationFlag(this string unitName)
		{
			return unitName.Replace("+COMBO", string.Empty);
		}

		public static string RemoveJumpRepetitionFlag(this string unitName)
		{
			return unitName.Replace("+REP", string.Empty);
		}

		public static string RemoveJumpSequenceFlag(this string unitName)
		{
			return unitName.Replace("+SEQ", string.Empty);
		}

		public static string RemoveKeyPoints(this string unitName)
		{
			// Finds the first "+KP" case-insensitively and removes from that '+' up to, but not
			// including, the next '+' or the end of the name. For "3Lz+KP1+2T", index is 3, the
			// loop counts "+KP1" as 4 characters and stops at the next '+', giving "3Lz+2T". Any
			// later +KP parts stay.
			var index = unitName.ToUpper().IndexOf("+KP", StringComparison.Ordinal);
			if (index < 0)
				return unitName;
			var i = 1;
			for (var j = index + 1; j < unitName.Length; j++)
			{
				if (unitName[j].Equals('+') == false)
					i++;
				else
					break;
			}
			return unitName.Remove(index, i);
		}

		private static bool IsCombinationOneFootStepSequence(this string unitName)
		{
			var unitNameUpper = unitName.ToUpper();
			return unitNameUpper.IsCombination() && unitNameUpper.Contains("OFST");
		}

		private static bool IsCombinationOneFootTurnsStepSequence(this string unitName)
		{
			var unitNameUpper = unitName.ToUpper();
			return unitNameUpper.IsCombination() && unitNameUpper.Contains("OFT");
		}

		private static bool IsCombinationPatternDanceTypeStepSequence(this string unitName)
		{
			var unitNameUpper = unitName.ToUpper();
			return unitNameUpper.IsCombination() && unitNameUpper.Contains("PST");
		}

		private static bool IsCombinationSetOfTwizzles(this string unitName)
		{
			var unitNameUpper = unitName.ToUpper();
			return unitNameUpper.IsCombination() && (unitNameUpper.Contains("SQTW") || unitNameUpper.Contains("SYTW"));
		}

		private static bool IsCombinationStepSequence(this string unitName)
		{
			var unitNameUpper = unitName.ToUpper();
			return unitNameUpper.IsCombination() && (unitNameUpper.Contains("MIST") ||
													 unitNameUpper.Contains("DIST") ||
													 unitNameUpper.Contains("CIST") ||
													 unitNameUpper.Contains("SEST"));
		}

		private static bool IsCustomElementType(string abbreviation, SkatingElementType elementType)
		{
			// Delegates to the IsElementType extension for the given SkatingElementType.
			return abbreviation.IsElementType(elementType);
		}

		private static string RemoveJumpErrorSigns(string unitName)
		{
			// Each marker is removed case-sensitively. The TrimEnd calls run in the order b, q, e,
			// and each removes all trailing copies of its character, so "2aq" ends as "2a".
			return unitName.Replace("<<", string.Empty).Replace('<'.ToString(), string.Empty).Replace('*'.ToString(), string.Empty)
				.Replace('!'.ToString(), string.Empty)
				.Replace("b1", string.Empty)
				.Replace("b2", string.Empty)
				.Replace("b3", string.Empty)
				.TrimEnd('b')
				.TrimEnd('q')
				.TrimEnd('e');
		}
	}
}
