/*
 * Element kinds for non-synchronized disciplines; None is 0 and the others follow declaration
 * order, so inserting a member shifts every later number.
 */
namespace ServiceContracts.Lanrotro.Enums
{
    public enum LanrotroRegularElementTypeEnum
    {
        None,
        DeathSpiral,
        Jump,
        Lift,
        TwistLift,
        Spin,
        PairSpin,
        StepSequence,
        Twizzle,
        Throw,
        PivotFigure,
        EdgeElement,
        ChoreographicElement
    }
}
