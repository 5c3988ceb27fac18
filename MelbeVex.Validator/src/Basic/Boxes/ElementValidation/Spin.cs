/*
 * Checks a spin's flying entrance, change of foot and position against the configured
 * requirements; a unit passes only when all three hold. Unlike SpecialValidationRule, Validate
 * returns true for every passing unit, not just the first.
 */
using System;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Validator.Basic.Boxes.ElementValidation;

public class Spin : ISpinSpecialValidationRule
{
    [Flags]
    public enum SpinType
    {
        None = 0,
        Layback = 1,
        Camel = 2,
        Sit = 4,
        Upright = 8,
        /// <summary>
        /// NoChangeOfPosition covers every single-position type (value 15); All adds
        /// ChangeOfPosition (value 31).
        /// </summary>
        NoChangeOfPosition = Layback | Camel | Sit | Upright,
        ChangeOfPosition = 16,
        All = NoChangeOfPosition | ChangeOfPosition
    }

    private readonly bool _noPositionSpinAllowed;

    public Spin(TriState flyEntrance = TriState.Optional, SpinType move = SpinType.All, TriState changeOfFoot = TriState.Optional, bool noPositionSpinAllowed = true)
    {
        Fly = flyEntrance;
        ChangeOfFoot = changeOfFoot;
        Move = move;
        _noPositionSpinAllowed = noPositionSpinAllowed;
    }

    public TriState ChangeOfFoot { get; }

    public TriState Fly { get; }

    public bool IsValidated { get; set; }

    public SpinType Move { get; }

    public bool Validate(Unit unit)
    {
        if (!ValidateRule(unit))
        {
            return false;
        }

        IsValidated = true;
        return true;
    }

    public bool ValidateRule(Unit unit)
    {
        return ValidateFly(unit) && ValidateChangeOfFoot(unit) && ValidatePosition(unit);
    }

    private static SpinType GetSpinType(Unit unit)
    {
        // The substrings are tested in this order and the first hit wins; a name with none of
        // these codes gives None.
        var spinType = SpinType.None;
        if (unit.ElementName.Contains("USp"))
        {
            spinType = SpinType.Upright;
        }
        else if (unit.ElementName.Contains("LSp"))
        {
            spinType = SpinType.Layback;
        }
        else if (unit.ElementName.Contains("CSp"))
        {
            spinType = SpinType.Camel;
        }
        else if (unit.ElementName.Contains("SSp"))
        {
            spinType = SpinType.Sit;
        }
        else if (unit.ElementName.Contains("CoSp"))
        {
            spinType = SpinType.ChangeOfPosition;
        }
        else if (unit.ElementName.Contains("Sp"))
        {
            spinType = SpinType.None;
        }

        return spinType;
    }

    /// <summary>
    /// Optional skips the check, Yes requires a change of foot, and No forbids one; ValidateFly
    /// follows the same pattern.
    /// </summary>
    private bool ValidateChangeOfFoot(Unit unit)
    {
        if (ChangeOfFoot == TriState.Optional)
        {
            return true;
        }

        var changeOfFoot = ElementExtension.CheckSpinChangeOfFoot(unit.ElementName);
        if (ChangeOfFoot == TriState.Yes)
        {
            return changeOfFoot;
        }

        return !changeOfFoot;
    }

    private bool ValidateFly(Unit unit)
    {
        if (Fly == TriState.Optional)
        {
            return true;
        }

        var fly = ElementExtension.CheckSpinFly(unit.ElementName);

        if (Fly == TriState.Yes)
        {
            return fly;
        }

        return !fly;
    }

    private bool ValidatePosition(Unit unit)
    {
        var spinType = GetSpinType(unit);
        // A spin with no recognised position fails only when noPositionSpinAllowed was false;
        // otherwise it passes whatever Move is. E.g. Move = Camel | Sit accepts a name containing
        // "CSp" and rejects one containing "USp".
        if (spinType == SpinType.None && !_noPositionSpinAllowed)
        {
            return false;
        }

        return spinType == SpinType.None || Move.HasFlag(spinType);
    }
}
