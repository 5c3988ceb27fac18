/*
 * Classifies element abbreviations. It reads single digits from their start or end, maps a code to
 * a single or synchronized skating element type by testing rules in a fixed order, and decides
 * whether an element carries no value. Type detection returns the first rule that matches, so the
 * order of the checks decides any code that fits several rules. The no-value check needs
 * ElementCache to be assigned, because it looks up each '+'-joined part for a segment.
 */
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using System.Text.RegularExpressions;

namespace MelbeVex.Calculation.Calculator.Helpers;

public class TypeFinder : ITypeFinder
{
    /// <summary>
    /// Must be set before IsNoValueElement is called with a segment, since the lookup goes through
    /// it.
    /// </summary>
    public IElementCache ElementCache { get; set; }

    public INameFinder NameFinder { get; set; }

    public int GetLastDigitOf(string abbreviation)
    {
        if (string.IsNullOrEmpty(abbreviation))
        {
            return 0;
        }
        // Captures the last digit that is followed only by non-digits; e.g. "CCoSp4V" gives 4 and
        // "3Lz" gives 3, while a code with no digit gives 0.
        Match match = Regex.Match(abbreviation, "(\\d)[^\\d]*$");
        if (!match.Success)
        {
            return 0;
        }
        // \d also matches non-ASCII decimal digits, which int.TryParse rejects, so the fallback
        // returns 0.
        if (int.TryParse(match.Groups[1].Value, out var result))
        {
            return result;
        }
        return 0;
    }

    public int GetLevel(string abbreviation)
    {
        if (string.IsNullOrEmpty(abbreviation))
        {
            return 0;
        }
        // Only a digit in the very last position counts, so "StSq3" gives 3 but "StSq3V" gives 0.
        Match match = Regex.Match(abbreviation, "(\\d)$");
        if (!match.Success)
        {
            return 0;
        }
        if (int.TryParse(match.Groups[1].Value, out var result))
        {
            return result;
        }
        return 0;
    }

    public int GetRevolution(string abbreviation)
    {
        if (string.IsNullOrEmpty(abbreviation))
        {
            return 0;
        }
        // Only the first character is read, so a leading multi-digit number yields just its first
        // digit; e.g. "3Lz" gives 3 and "A" gives 0.
        Match match = Regex.Match(abbreviation, "^(\\d)");
        if (!match.Success)
        {
            return 0;
        }
        if (int.TryParse(match.Groups[1].Value, out var result))
        {
            return result;
        }
        return 0;
    }

    public SkatingElementType GetSkatingElementType(string abbreviation)
    {
        // Pair spin is tested before spin, and lift before twist lift, so a code that satisfies
        // both predicates of a pair takes the earlier type.
        if (ElementExtension.IsPairSpin(abbreviation))
        {
            return SkatingElementType.PairSpin;
        }
        if (ElementExtension.IsLift(abbreviation))
        {
            return SkatingElementType.Lift;
        }
        if (ElementExtension.IsThrow(abbreviation))
        {
            return SkatingElementType.Throw;
        }
        if (ElementExtension.IsTwistLift(abbreviation))
        {
            return SkatingElementType.TwistLift;
        }
        if (ElementExtension.IsTwizzle(abbreviation))
        {
            return SkatingElementType.Twizzle;
        }
        if (ElementExtension.IsChoreographic(abbreviation))
        {
            return SkatingElementType.ChoreographicElement;
        }
        if (ElementExtension.IsDeathSpiral(abbreviation))
        {
            return SkatingElementType.DeathSpiral;
        }
        if (ElementExtension.IsStepSequence(abbreviation))
        {
            return SkatingElementType.StepSequence;
        }
        if (ElementExtension.IsSpin(abbreviation))
        {
            return SkatingElementType.Spin;
        }
        if (ElementExtension.IsPivotFigure(abbreviation))
        {
            return SkatingElementType.PivotFigure;
        }
        if (ElementExtension.IsEdgeElement(abbreviation))
        {
            return SkatingElementType.EdgeElement;
        }
        // Jump is tested last and also accepts combination, sequence and repetition flags;
        // anything left over is None.
        if (ElementExtension.IsJump(abbreviation) || ElementExtension.IsCombinationFlag(abbreviation) || ElementExtension.IsSequenceFlag(abbreviation) || ElementExtension.IsRepetitionFlag(abbreviation))
        {
            return SkatingElementType.Jump;
        }
        return SkatingElementType.None;
    }

    public SynchronizedSkatingElementType GetSynchronizedSkatingElementType(string abbreviation)
    {
        if (IsCustomElementType(abbreviation, SynchronizedSkatingElementType.Intersection) || abbreviation.ToUpper().StartsWith("I"))
        {
            return SynchronizedSkatingElementType.Intersection;
        }
        if (IsCustomElementType(abbreviation, SynchronizedSkatingElementType.PivotBlock) || abbreviation.ToUpper().StartsWith("PB"))
        {
            return SynchronizedSkatingElementType.PivotBlock;
        }
        if (IsCustomElementType(abbreviation, SynchronizedSkatingElementType.TravelCircle) || abbreviation.ToUpper().StartsWith("TC"))
        {
            return SynchronizedSkatingElementType.TravelCircle;
        }
        if (IsCustomElementType(abbreviation, SynchronizedSkatingElementType.TravelElement) || abbreviation.ToUpper().StartsWith("TRE"))
        {
            return SynchronizedSkatingElementType.TravelElement;
        }
        if (IsCustomElementType(abbreviation, SynchronizedSkatingElementType.PivotLine) || abbreviation.ToUpper().StartsWith("PL"))
        {
            return SynchronizedSkatingElementType.PivotLine;
        }
        if (IsCustomElementType(abbreviation, SynchronizedSkatingElementType.Move) || abbreviation.ToUpper().StartsWith("ME"))
        {
            return SynchronizedSkatingElementType.Move;
        }
        if (IsCustomElementType(abbreviation, SynchronizedSkatingElementType.NoHold) || abbreviation.ToUpper().StartsWith("NHE"))
        {
            return SynchronizedSkatingElementType.NoHold;
        }
        if (IsCustomElementType(abbreviation, SynchronizedSkatingElementType.SynchronizedSpin) || abbreviation.ToUpper().StartsWith("SYSP"))
        {
            return SynchronizedSkatingElementType.SynchronizedSpin;
        }
        if (IsCustomElementType(abbreviation, SynchronizedSkatingElementType.ArtisticCircle) || abbreviation.ToUpper().StartsWith("AC"))
        {
            return SynchronizedSkatingElementType.ArtisticCircle;
        }
        if (IsCustomElementType(abbreviation, SynchronizedSkatingElementType.ArtisticWheel) || abbreviation.ToUpper().StartsWith("AW"))
        {
            return SynchronizedSkatingElementType.ArtisticWheel;
        }
        if (IsCustomElementType(abbreviation, SynchronizedSkatingElementType.ArtisticBlock) || abbreviation.ToUpper().StartsWith("AB"))
        {
            return SynchronizedSkatingElementType.ArtisticBlock;
        }
        if (IsCustomElementType(abbreviation, SynchronizedSkatingElementType.ArtisticLine) || abbreviation.ToUpper().StartsWith("AL"))
        {
            return SynchronizedSkatingElementType.ArtisticLine;
        }
        if (IsCustomElementType(abbreviation, SynchronizedSkatingElementType.Twizzle) || abbreviation.ToUpper().StartsWith("TWE"))
        {
            return SynchronizedSkatingElementType.Twizzle;
        }
        if (IsCustomElementType(abbreviation, SynchronizedSkatingElementType.LinearBlock) || abbreviation.ToUpper().StartsWith("B"))
        {
            return SynchronizedSkatingElementType.LinearBlock;
        }
        if (IsCustomElementType(abbreviation, SynchronizedSkatingElementType.Mixed) || abbreviation.ToUpper().StartsWith("MI"))
        {
            return SynchronizedSkatingElementType.Mixed;
        }
        if (IsCustomElementType(abbreviation, SynchronizedSkatingElementType.Creative) || abbreviation.ToUpper().StartsWith("CR"))
        {
            return SynchronizedSkatingElementType.Creative;
        }
        if (IsCustomElementType(abbreviation, SynchronizedSkatingElementType.GroupLift) || abbreviation.ToUpper().StartsWith("GL"))
        {
            return SynchronizedSkatingElementType.GroupLift;
        }
        if (IsCustomElementType(abbreviation, SynchronizedSkatingElementType.LinearLine) || abbreviation.ToUpper().StartsWith("L"))
        {
            return SynchronizedSkatingElementType.LinearLine;
        }
        if (IsCustomElementType(abbreviation, SynchronizedSkatingElementType.Pair) || abbreviation.ToUpper().StartsWith("PA"))
        {
            return SynchronizedSkatingElementType.Pair;
        }
        if (IsCustomElementType(abbreviation, SynchronizedSkatingElementType.RotationCircle) || abbreviation.ToUpper().StartsWith("C"))
        {
            return SynchronizedSkatingElementType.RotationCircle;
        }
        if (IsCustomElementType(abbreviation, SynchronizedSkatingElementType.RotationWheel) || abbreviation.ToUpper().StartsWith("W"))
        {
            return SynchronizedSkatingElementType.RotationWheel;
        }
        // Reached only by TW codes that do not start with TWE, because the Twizzle branch takes
        // those earlier.
        if (IsCustomElementType(abbreviation, SynchronizedSkatingElementType.TravelWheel) || abbreviation.ToUpper().StartsWith("TW"))
        {
            return SynchronizedSkatingElementType.TravelWheel;
        }
        return SynchronizedSkatingElementType.None;
    }

    public bool IsNoValueElement(string abbreviation, Segment segment)
    {
        // noValue starts true, but Split yields at least one part, so the first lookup's answer
        // always replaces it. The loop stops at the first part that has value, so the result is
        // true only if every part is found with a base value at or below zero.
        bool noValue = true;
        string[] parts = abbreviation.Split('+');
        foreach (string s in parts)
        {
            Element element = ElementCache.FindElement(s.RemoveInvalidSigns(), segment);
            // A part missing from the cache comes back null and counts as having value, which ends
            // the loop with false.
            noValue = IsNoValueElement(element);
            if (!noValue)
            {
                break;
            }
        }
        return noValue;
    }

    public bool IsNoValueElement(Element element)
    {
        if (element != null)
        {
            // A base value of zero or below means no value; a null element gives false.
            return element.BaseValue <= decimal.Zero;
        }
        return false;
    }

    private static bool IsCustomElementType(string abbreviation, SynchronizedSkatingElementType elementType)
    {
        return abbreviation.IsSynchronizedElementType(elementType);
    }
}
