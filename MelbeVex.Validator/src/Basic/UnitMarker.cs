/*
 * Extension methods that edit a unit's ElementName in place: they mark each part invalid, strip
 * invalid signs or the extra-element flag, and test whether the first part is an Axel jump.
 */
namespace MelbeVex.Validator.Basic;

using System;
using System.Linq;
using Infrastructure.DomainModel.Performance;

public static class UnitMarker
{
    public static bool CheckFirstElementIsAxelJump(this Unit unit)
    {
        // Only the part before the first '+' is checked; it must be a jump whose text contains
        // "A".
        return unit.ElementName.Split('+').Where((_, index) => index == 0)
            .Any(splitName => splitName.IsJump() && splitName.Contains("A"));
    }

    public static void MarkAsInvalid(this Unit unit)
    {
        //Added the invalid sign behind each element.
        var equivalents = string.Empty;
        // Clearing the old signs first means marking twice never adds a second star.
        unit.RemoveInvalidSigns();

        // Flag parts keep their text, and every other part gets a star; e.g. two non-flag parts A
        // and B give "A*+B*".
        foreach (var name in unit.ElementName.Split('+'))
            if (name.IsCombinationFlag() || name.IsSequenceFlag() || name.IsExtraElementFlag() || name.IsRepetitionFlag())
                equivalents += $"{name}+";
            else
                equivalents += $"{name}*+";

        unit.ElementName = equivalents.TrimEnd('+');
    }

    public static void RemoveExtraElement(this Unit unit)
    {
        unit.ElementName = unit.ElementName.RemoveExtraElementFlag();
    }

    public static void RemoveInvalidSigns(this Unit unit)
    {
        unit.ElementName = unit.ElementName.RemoveInvalidSigns();
    }
}
