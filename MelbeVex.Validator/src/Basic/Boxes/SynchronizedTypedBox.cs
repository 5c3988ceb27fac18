/*
 * Validates synchronized skating elements of the kinds configured in a SynchronizedType flag set.
 * IsBoxResponsibleForValidating claims a unit when its first '+'-separated element matches any
 * enabled kind. A match is either a custom element type or a prefix or suffix of the level-free
 * name. ValidateBox then applies an optional quota, the base solo rules and the special rules, and
 * finally stars the unit's elements when its first element counts as a repeat. That judgement uses
 * the IElementRepetition, which also records the element. The quota and the repetition record both
 * carry over between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Validator.Basic.Boxes.ElementValidation;

namespace MelbeVex.Validator.Basic.Boxes;

public class SynchronizedTypedBox : BoxValidator, ISynchronizedBoxValidator
{
    /// <summary>
    /// Yes and Optional set ElementDeduction on each unit that reaches the deduction step; Optional
    /// clears it again when the solo rules fail.
    /// </summary>
    private readonly TriState _elementDeduction;
    /// <summary>
    /// Record of performed elements; InvalidateElementsWhichAreToMuch both queries it and adds to
    /// it.
    /// </summary>
    private readonly IElementRepetition _elementRepetition;
    private readonly INameFinder _nameFinder;

    private readonly RepetitionType _repetitionType;
    private readonly SynchronizedType _synchronizedType;

    /// <summary>
    /// Remaining quota. It is decremented on every ValidateBox call, which is why it is not
    /// readonly.
    /// </summary>
    private int _maxCount;

    public SynchronizedTypedBox(IElementRepetition elementRepetition, SynchronizedType synchronizedType,
        RepetitionType repetitionType, INameFinder nameFinder, TriState elementDeduction, int maxCount = 0,
        params IJumpSpecialValidationRule[] jumpSpecialRules)
    {
        _elementRepetition = elementRepetition;
        _synchronizedType = synchronizedType;
        _repetitionType = repetitionType;
        _nameFinder = nameFinder;
        _elementDeduction = elementDeduction;
        // A maxCount of 0 means no limit. It is stored as int.MaxValue so that decrementing cannot
        // bring it below zero within any realistic number of calls.
        _maxCount = maxCount == 0 ? int.MaxValue : maxCount;
        // All given special rules are kept with no type filter.
        SpecialValidationRules = new List<ISpecialValidationRule>(jumpSpecialRules);
    }

    protected override bool IsBoxResponsibleForValidating(Unit unit)
    {
        var isBlock = false;
        // Only the first element decides responsibility; the rest of a combination plays no part
        // here.
        var elementNames = unit.ElementName.Split('+');
        if (elementNames.Length < 1)
        {
            return false;
        }

        var abbreviation = elementNames[0];
        // The custom checks get the name as written. The pattern checks get it with its level
        // removed, so the level cannot interfere with the prefix and suffix tests.
        var abbreviationWithoutDescription = _nameFinder.GetNameWithoutLevel(abbreviation);

        if (_synchronizedType.HasFlag(SynchronizedType.Block))
        {
            // Results are OR-ed, so with several flags set the box claims a unit that matches any
            // one of them.
            isBlock |= IsCustomBlock(abbreviation) || IsBlock(abbreviationWithoutDescription);
        }

        if (_synchronizedType.HasFlag(SynchronizedType.Circle))
        {
            isBlock |= IsCustomCircle(abbreviation) || IsCircle(abbreviationWithoutDescription);
        }

        if (_synchronizedType.HasFlag(SynchronizedType.Creative))
        {
            isBlock |= IsCustomCreative(abbreviation) || IsCreative(abbreviationWithoutDescription);
        }

        if (_synchronizedType.HasFlag(SynchronizedType.GroupLift))
        {
            isBlock |= IsCustomGroupLift(abbreviation) || IsGroupLift(abbreviationWithoutDescription);
        }

        if (_synchronizedType.HasFlag(SynchronizedType.Intersection))
        {
            isBlock |= IsCustomIntersection(abbreviation) || IsIntersection(abbreviationWithoutDescription);
        }

        if (_synchronizedType.HasFlag(SynchronizedType.Line))
        {
            isBlock |= IsCustomLine(abbreviation) || IsLine(abbreviationWithoutDescription);
        }

        if (_synchronizedType.HasFlag(SynchronizedType.Mixed))
        {
            isBlock |= IsCustomMixed(abbreviation) || IsMixed(abbreviationWithoutDescription);
        }

        if (_synchronizedType.HasFlag(SynchronizedType.Move))
        {
            isBlock |= IsCustomMove(abbreviation) || IsMove(abbreviationWithoutDescription);
        }

        if (_synchronizedType.HasFlag(SynchronizedType.NoHold))
        {
            isBlock |= IsCustomNoHold(abbreviation) || IsNoHold(abbreviationWithoutDescription);
        }

        if (_synchronizedType.HasFlag(SynchronizedType.Pair))
        {
            isBlock |= IsCustomPair(abbreviation) || IsPair(abbreviationWithoutDescription);
        }

        if (_synchronizedType.HasFlag(SynchronizedType.SynchronizedSpin))
        {
            isBlock |= IsCustomSynchronizedSpin(abbreviation) || IsSynchronizedSpin(abbreviationWithoutDescription);
        }

        if (_synchronizedType.HasFlag(SynchronizedType.Twizzle))
        {
            isBlock |= IsCustomTwizzle(abbreviation) || IsTwizzle(abbreviationWithoutDescription);
        }

        if (_synchronizedType.HasFlag(SynchronizedType.Wheel))
        {
            isBlock |= IsCustomWheel(abbreviation) || IsWheel(abbreviationWithoutDescription);
        }

        if (_synchronizedType.HasFlag(SynchronizedType.Traveling))
        {
            isBlock |= IsCustomTraveling(abbreviation) || IsTraveling(abbreviationWithoutDescription);
        }

        return isBlock;
    }

    protected override bool ValidateBox(Unit unit)
    {
        // The decrement comes first and applies even to units refused later. With maxCount 2, the
        // first two calls leave 1 and 0; the third leaves -1 and is refused.
        _maxCount--;

        if (_maxCount < 0)
        {
            return false;
        }

        // Set before the checks, so it stays on the unit on every path except the Optional
        // solo-rule failure below. The quota refusal above leaves it untouched.
        unit.ElementDeduction = _elementDeduction == TriState.Yes || _elementDeduction == TriState.Optional;

        if (!CheckMaxSoloRules(unit))
        {
            if (_elementDeduction == TriState.Optional)
            {
                unit.ElementDeduction = false;
            }

            return false;
        }

        // Invalid signs are removed before the special rules see the name.
        UnitMarker.RemoveInvalidSigns(unit);

        // At least one special rule must validate the unit. With no rules, Any returns false, so
        // every unit is refused.
        if (!SpecialValidationRules.Any(specialValidationRule => specialValidationRule.Validate(unit)))
        {
            return false;
        }

        InvalidateElementsWhichAreToMuch(unit);
        return true;
    }

    /// <summary>
    /// Only the first element is judged and recorded; the verdict is then applied to every element.
    /// Under Twice, if A was seen before, "A+B" becomes "A*+B*"; otherwise it is left as "A+B".
    /// </summary>
    private void InvalidateElementsWhichAreToMuch(Unit unit)
    {
        var elementNames = unit.ElementName.Split('+');
        var sb = new System.Text.StringBuilder();

        var alreadyPerformed = false;

        for (var i = 0; i < elementNames.Length; i++)
        {
            var elementName = elementNames[i];
            sb.Append(elementName);

            if (i == 0)
            {
                var isDifferentNature = _repetitionType == RepetitionType.DifferentNature;
                // Twice stars a first element already recorded. DifferentNature stars one that is
                // not of a different nature from those recorded in solo or combo. Both tests run
                // before Add, so the element is never compared with itself. Each && pair binds
                // before ||.
                alreadyPerformed =
                    _repetitionType == RepetitionType.Twice && _elementRepetition.IsRepetition(elementName) ||
                    isDifferentNature && !_elementRepetition.IsDifferentNature(elementName,
                        ElementIn.Solo |
                        ElementIn.Combo);
                // Recorded as Solo even when the unit is a combination.
                _elementRepetition.Add(elementName, ElementIn.Solo);
            }

            if (alreadyPerformed)
            {
                sb.Append('*');
            }

            sb.Append('+');
        }

        unit.ElementName = sb.ToString().TrimEnd('+');
    }

    private static bool IsBlock(string abbreviationNoLevel)
    {
        // Suffix test: any level-free name ending in 'B' counts as a block.
        return abbreviationNoLevel.EndsWith("B");
    }

    private static bool IsCircle(string abbreviationNoLevel)
    {
        // Any level-free name ending in 'C' counts as a circle.
        return abbreviationNoLevel.EndsWith("C");
    }

    private static bool IsCreative(string abbreviationNoLevel)
    {
        return abbreviationNoLevel.StartsWith("Cr");
    }

    /// <summary>
    /// A custom block is any of the pivot, linear or artistic block types, matched on the name as
    /// written.
    /// </summary>
    private static bool IsCustomBlock(string abbreviation)
    {
        return IsCustomElementType(abbreviation, SynchronizedSkatingElementType.PivotBlock) ||
               IsCustomElementType(abbreviation, SynchronizedSkatingElementType.LinearBlock) ||
               IsCustomElementType(abbreviation, SynchronizedSkatingElementType.ArtisticBlock);
    }

    /// <summary>
    /// A custom circle is any of the rotation, travel or artistic circle types.
    /// </summary>
    private static bool IsCustomCircle(string abbreviation)
    {
        return IsCustomElementType(abbreviation, SynchronizedSkatingElementType.RotationCircle) ||
               IsCustomElementType(abbreviation, SynchronizedSkatingElementType.TravelCircle) ||
               IsCustomElementType(abbreviation, SynchronizedSkatingElementType.ArtisticCircle);
    }

    private static bool IsCustomCreative(string abbreviation)
    {
        return IsCustomElementType(abbreviation, SynchronizedSkatingElementType.Creative);
    }

    private static bool IsCustomElementType(string abbreviation, SynchronizedSkatingElementType elementType)
    {
        // Every custom check goes through IsSynchronizedElementType on the raw abbreviation.
        return abbreviation.IsSynchronizedElementType(elementType);
    }

    private static bool IsCustomGroupLift(string abbreviation)
    {
        return IsCustomElementType(abbreviation, SynchronizedSkatingElementType.GroupLift);
    }

    private static bool IsCustomIntersection(string abbreviation)
    {
        return IsCustomElementType(abbreviation, SynchronizedSkatingElementType.Intersection);
    }

    private static bool IsCustomLine(string abbreviation)
    {
        // A custom line is any of the linear, pivot or artistic line types.
        return IsCustomElementType(abbreviation, SynchronizedSkatingElementType.LinearLine) ||
               IsCustomElementType(abbreviation, SynchronizedSkatingElementType.PivotLine) ||
               IsCustomElementType(abbreviation, SynchronizedSkatingElementType.ArtisticLine);
    }

    private static bool IsCustomMixed(string abbreviation)
    {
        return IsCustomElementType(abbreviation, SynchronizedSkatingElementType.Mixed);
    }

    private static bool IsCustomMove(string abbreviation)
    {
        return IsCustomElementType(abbreviation, SynchronizedSkatingElementType.Move);
    }

    private static bool IsCustomNoHold(string abbreviation)
    {
        return IsCustomElementType(abbreviation, SynchronizedSkatingElementType.NoHold);
    }

    private static bool IsCustomPair(string abbreviation)
    {
        return IsCustomElementType(abbreviation, SynchronizedSkatingElementType.Pair);
    }

    private static bool IsCustomSynchronizedSpin(string abbreviation)
    {
        return IsCustomElementType(abbreviation, SynchronizedSkatingElementType.SynchronizedSpin);
    }

    private static bool IsCustomTraveling(string abbreviation)
    {
        return IsCustomElementType(abbreviation, SynchronizedSkatingElementType.TravelElement);
    }

    private static bool IsCustomTwizzle(string abbreviation)
    {
        return IsCustomElementType(abbreviation, SynchronizedSkatingElementType.Twizzle);
    }

    private static bool IsCustomWheel(string abbreviation)
    {
        // A custom wheel is any of the rotation, travel or artistic wheel types.
        return IsCustomElementType(abbreviation, SynchronizedSkatingElementType.RotationWheel) ||
               IsCustomElementType(abbreviation, SynchronizedSkatingElementType.TravelWheel) ||
               IsCustomElementType(abbreviation, SynchronizedSkatingElementType.ArtisticWheel);
    }

    private static bool IsGroupLift(string abbreviationNoLevel)
    {
        return abbreviationNoLevel.StartsWith("GL");
    }

    private static bool IsIntersection(string abbreviationNoLevel)
    {
        // Any name starting with 'I' matches, so the Intersection flag claims every such element.
        return abbreviationNoLevel.StartsWith("I");
    }

    private static bool IsLine(string abbreviationNoLevel)
    {
        // Names starting with "Cr" are excluded, so a creative element ending in 'L' is not also
        // taken as a line.
        return abbreviationNoLevel.EndsWith("L") && !abbreviationNoLevel.StartsWith("Cr");
    }

    private static bool IsMixed(string abbreviationNoLevel)
    {
        return abbreviationNoLevel.StartsWith("Mi");
    }

    private static bool IsMove(string abbreviationNoLevel)
    {
        return abbreviationNoLevel.StartsWith("ME");
    }

    private static bool IsNoHold(string abbreviationNoLevel)
    {
        return abbreviationNoLevel.StartsWith("NHE");
    }

    private static bool IsPair(string abbreviationNoLevel)
    {
        return abbreviationNoLevel.StartsWith("Pa");
    }

    private static bool IsSynchronizedSpin(string abbreviationNoLevel)
    {
        return abbreviationNoLevel.StartsWith("SySp");
    }

    private static bool IsTraveling(string abbreviationNoLevel)
    {
        return abbreviationNoLevel.StartsWith("TrE");
    }

    private static bool IsTwizzle(string abbreviationNoLevel)
    {
        // Both the "TE" and "TwE" prefixes count as a twizzle.
        return abbreviationNoLevel.StartsWith("TE") || abbreviationNoLevel.StartsWith("TwE");
    }

    private static bool IsWheel(string abbreviationNoLevel)
    {
        // Any level-free name ending in 'W' counts as a wheel.
        return abbreviationNoLevel.EndsWith("W");
    }
}
