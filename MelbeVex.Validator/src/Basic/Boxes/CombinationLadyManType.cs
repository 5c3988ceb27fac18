/*
 * Element kinds that a combination rule can tell apart; None is 0.
 */
namespace MelbeVex.Validator.Basic.Boxes;

public enum CombinationLadyManType
{
    None,
    PatternDanceTypeStepSequence,
    OneFootTurnsStepSequence,
    OneFootStepSequence,
    StepSequence,
    Twizzle
}
