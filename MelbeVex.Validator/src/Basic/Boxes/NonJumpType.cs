/*
 * Categories for non-jump elements; Throw is 0 and thus the default.
 */
namespace MelbeVex.Validator.Basic.Boxes;

public enum NonJumpType
{
    Throw,
    Lift,
    TwistLift,
    DeathSpiral,
    StepSequence,
    Spin,
    ChoreographicElement,
    Sequence,
    EdgeElement
}
