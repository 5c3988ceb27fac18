/*
 * Element types with decimal values and their hex forms in trailing comments, declared out of
 * value order. Several values match SynchronizedSkatingElementType, such as Spin and
 * SynchronizedSpin at 79, but Twizzle is 84 here and 110 there, so a raw number alone does not
 * identify the enum.
 */
using System.ComponentModel;

namespace MelbeVex.Infrastructure.DomainModel.Performance;

public enum SkatingElementType
{
    [Description("None")]
    None = 32, // 0x20

    [Description("Jump")]
    Jump = 74, // 0x4A

    [Description("Spin")]
    Spin = 79, //0x4F

    [Description("Pair Spin")]
    PairSpin = 81, //0x51

    [Description("Step Sequence")]
    StepSequence = 83, // 0x53

    [Description("Twizzle")]
    Twizzle = 84, // 0x54

    [Description("Choreographic Element")]
    ChoreographicElement = 119, // 0x77

    [Description("Lift")]
    Lift = 77, // 0x4D

    [Description("Twist Lift")]
    TwistLift = 78, // 0x4E

    [Description("Throw")]
    Throw = 86, // 0x56

    [Description("Death Spiral")]
    DeathSpiral = 65, // 0x41

    [Description("Pivot Figure")]
    PivotFigure = 89, // 0x59

    [Description("Edge Element")]
    EdgeElement = 117 // 0x75
}
