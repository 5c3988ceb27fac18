using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelbeVex.Infrastructure.Common;
/// <summary>
/// Reads the error signs of a unit from two places: the signs written behind each part of the
/// element name (e.g. "3Lz&lt;+3Te") and the element-level signs of the info text (falls, '&gt;',
/// 'S', ...). Info1 holds the element-level signs as entered; Info is the text shown, built from
/// the name signs followed by the element-level signs, with the fall sign always last.
/// </summary>
public class UnitErrorInformation : IUnitErrorInformation
{
	private static readonly string[] FallSigns =
	{
		ErrorSigns.FALL_PER_ELEMENT_MINUS_X, ErrorSigns.FALL_PER_ELEMENT_MINUS_THREE, ErrorSigns.FALL_PER_ELEMENT_MINUS_TWO,
		ErrorSigns.FALL_PER_ELEMENT_MINUS_ONE.ToString()
	};

	/// <summary>
	/// Signs only the element name carries; in an info text they are a copy of the name's signs.
	/// </summary>
	private static readonly string[] NameSigns =
	{
		ErrorSigns.DOWN_GRADED, ErrorSigns.UNDER_ROTATED.ToString(), ErrorSigns.ELEMENT_INVALID_SIGN.ToString(),
		ErrorSigns.JUMP_LANDED_ON_THE_QUARTER.ToString(), ErrorSigns.JUMP_BONUS.ToString(), ErrorSigns.JUMP_BONUS_1,
		ErrorSigns.JUMP_BONUS_2, ErrorSigns.JUMP_BONUS_3, ErrorSigns.REPETITION, ErrorSigns.EXTRA_ELEMENT
	};

	private const string SingleSigns = "<*!eqbVS>sF";

	public IList<string> GetUnitErrors(Unit unit)
	{
		List<string> errors = new List<string>();
		if (unit == null)
		{
			return errors;
		}

		foreach (string sign in GetNameSigns(unit.ElementName).SelectMany(part => part).Concat(ReadSigns(unit.Info)))
		{
			if (!errors.Contains(sign))
			{
				errors.Add(sign);
			}
		}

		return errors;
	}

	/// <summary>
	/// One entry per element part that carries signs, then one entry with the element-level signs
	/// of the info, joined by ','. Example: "3Lz&lt;+3Te" with info "F" gives "&lt;,e,F".
	/// </summary>
	public string GetUnitInfo2(string elementName, string info, Category category)
	{
		List<string> entries = GetNameSigns(elementName).Where(part => part.Count > 0).Select(part => string.Concat(part)).ToList();
		string elementSigns = string.Concat(GetElementSigns(elementName, info, category));
		if (elementSigns.Length > 0)
		{
			entries.Add(elementSigns);
		}

		return string.Join(",", entries);
	}

	/// <summary>
	/// Any fall sign already in the info is replaced, so calling it again with the same count
	/// changes nothing. 1 gives "F", 2 "F2", 3 "F3", more "Fx"; 0 or less only removes the sign.
	/// </summary>
	public string SetFallToInfo(string info, int fallIn)
	{
		string result = string.Concat(ReadSigns(info).Where(sign => !FallSigns.Contains(sign)));
		if (fallIn <= 0)
		{
			return result;
		}

		switch (fallIn)
		{
			case 1:
				return result + ErrorSigns.FALL_PER_ELEMENT_MINUS_ONE;
			case 2:
				return result + ErrorSigns.FALL_PER_ELEMENT_MINUS_TWO;
			case 3:
				return result + ErrorSigns.FALL_PER_ELEMENT_MINUS_THREE;
			default:
				return result + ErrorSigns.FALL_PER_ELEMENT_MINUS_X;
		}
	}

	/// <summary>
	/// Rebuilds Info from the element name and the element-level signs Info already holds. A unit
	/// without element name shows no info.
	/// </summary>
	public void SetUnitInfo(Unit unit, Category category)
	{
		if (unit == null)
		{
			return;
		}

		if (string.IsNullOrEmpty(unit.ElementName))
		{
			unit.Info = string.Empty;
			return;
		}

		List<string> signs = new List<string>();
		foreach (string sign in GetNameSigns(unit.ElementName).SelectMany(part => part).Concat(GetElementSigns(unit.ElementName, unit.Info, category)))
		{
			if (!signs.Contains(sign))
			{
				signs.Add(sign);
			}
		}

		unit.Info = string.Concat(signs);
	}

	/// <summary>
	/// Info1 holds the element-level signs as entered (with the fall); Info is built from it.
	/// </summary>
	public void SetUnitInfoFromInfo1(Unit unit, Category category)
	{
		if (unit == null)
		{
			return;
		}

		unit.Info = unit.Info1 ?? string.Empty;
		SetUnitInfo(unit, category);
	}

	/// <summary>
	/// The signs of the info that belong to the element itself, the fall sign last. For jumps and
	/// throws '!' and 'e' are written in the name, so the info's copies are left out. In ice dance and
	/// synchronized skating the signs are sorted, as the technical panel stores them.
	/// </summary>
	private static List<string> GetElementSigns(string elementName, string info, Category category)
	{
		bool jumpLike = IsJumpLike(elementName);
		List<string> signs = new List<string>();
		string fall = null;
		foreach (string sign in ReadSigns(info))
		{
			if (FallSigns.Contains(sign))
			{
				fall ??= sign;
				continue;
			}

			if (NameSigns.Contains(sign) || jumpLike && (sign == ErrorSigns.SMALL_ERROR_SIGN.ToString() || sign == ErrorSigns.WRONG_EDGE.ToString()))
			{
				continue;
			}

			if (!signs.Contains(sign))
			{
				signs.Add(sign);
			}
		}

		if (category != null && (category.Type == Category.Types.IceDance || category.Type == Category.Types.SynchronizedSkating))
		{
			signs.Sort(StringComparer.Ordinal);
		}

		if (fall != null)
		{
			signs.Add(fall);
		}

		return signs;
	}

	/// <summary>
	/// The signs behind each '+' part of the name, in written order. Trailing b, q and e are signs
	/// only on jumps and throws ('b' also on death spirals); REP and ExEl parts count as signs.
	/// </summary>
	private static List<List<string>> GetNameSigns(string elementName)
	{
		List<List<string>> result = new List<List<string>>();
		if (string.IsNullOrEmpty(elementName))
		{
			return result;
		}

		foreach (string part in elementName.Split(ErrorSigns.ELEMENT_SEPARATOR))
		{
			List<string> signs = new List<string>();
			result.Add(signs);
			if (part.IsRepetitionFlag())
			{
				signs.Add(ErrorSigns.REPETITION);
				continue;
			}

			if (part.IsExtraElementFlag())
			{
				signs.Add(ErrorSigns.EXTRA_ELEMENT);
				continue;
			}

			if (part.Length == 0 || part.IsCombinationFlag() || part.IsSequenceFlag() || part.ToUpper().StartsWith("KP"))
			{
				continue;
			}

			bool jumpLike = IsJumpLike(part);
			bool bonus = jumpLike || part.IsDeathSpiral();
			int length = part.Length;
			while (length > 0)
			{
				char last = part[length - 1];
				if (length >= 2 && last == ErrorSigns.UNDER_ROTATED && part[length - 2] == ErrorSigns.UNDER_ROTATED)
				{
					signs.Insert(0, ErrorSigns.DOWN_GRADED);
					length -= 2;
				}
				else if (last == ErrorSigns.UNDER_ROTATED || last == ErrorSigns.ELEMENT_INVALID_SIGN || last == ErrorSigns.SMALL_ERROR_SIGN || last == ErrorSigns.NO_CLEAR_VISIBLE_SPIN
						|| jumpLike && (last == ErrorSigns.JUMP_LANDED_ON_THE_QUARTER || last == ErrorSigns.WRONG_EDGE)
						|| bonus && last == ErrorSigns.JUMP_BONUS)
				{
					signs.Insert(0, last.ToString());
					length--;
				}
				else if (bonus && length >= 2 && last >= '1' && last <= '3' && part[length - 2] == ErrorSigns.JUMP_BONUS)
				{
					signs.Insert(0, part.Substring(length - 2, 2));
					length -= 2;
				}
				else
				{
					break;
				}
			}
		}

		return result;
	}

	private static bool IsJumpLike(string elementName)
	{
		return !string.IsNullOrEmpty(elementName) && (elementName.IsJumpElement() || elementName.IsThrow());
	}

	/// <summary>
	/// Splits an info text into signs; characters that are no sign (blanks, commas) are skipped.
	/// </summary>
	private static IEnumerable<string> ReadSigns(string info)
	{
		if (string.IsNullOrEmpty(info))
		{
			yield break;
		}

		int i = 0;
		while (i < info.Length)
		{
			string rest = info.Substring(i);
			string multi = new[] { ErrorSigns.REPETITION, ErrorSigns.EXTRA_ELEMENT }.FirstOrDefault(sign => rest.StartsWith(sign, StringComparison.OrdinalIgnoreCase))
				?? new[] { ErrorSigns.DOWN_GRADED, ErrorSigns.FALL_PER_ELEMENT_MINUS_X, ErrorSigns.FALL_PER_ELEMENT_MINUS_THREE, ErrorSigns.FALL_PER_ELEMENT_MINUS_TWO, ErrorSigns.JUMP_BONUS_1, ErrorSigns.JUMP_BONUS_2, ErrorSigns.JUMP_BONUS_3 }
					.FirstOrDefault(sign => rest.StartsWith(sign, StringComparison.Ordinal));
			if (multi != null)
			{
				yield return multi;
				i += multi.Length;
				continue;
			}

			if (SingleSigns.IndexOf(info[i]) >= 0)
			{
				yield return info[i].ToString();
			}

			i++;
		}
	}
}
