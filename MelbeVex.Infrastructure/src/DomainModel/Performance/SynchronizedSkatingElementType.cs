/*
 * Synchronized skating element types with decimal values and hex forms in trailing comments,
 * declared out of value order; the values are 32 and then 68 to 117 with gaps. Several match
 * SkatingElementType: None 32, SynchronizedSpin 79, NoHold 83 against StepSequence, and
 * TravelElement 117 against EdgeElement. Twizzle, though, is 110 here and 84 there. So a stored
 * number alone does not say which element is meant until its enum is known, and converting by
 * value between the two enums mixes up different elements.
 */
using System.ComponentModel;

namespace MelbeVex.Infrastructure.DomainModel.Performance;

public enum SynchronizedSkatingElementType
{
    [Description("None")]
    None = 32, // 0x20

    [Description("Pivot Block")]
    PivotBlock = 68, // 0x44

    [Description("Rotation Circle")]
    RotationCircle = 69, // 0x45

    [Description("Linear Line")]
    LinearLine = 70, // 0x46

    [Description("Trave lWheel")]
    TravelWheel = 87, // 0x57

    [Description("Intersection")]
    Intersection = 73, // 0x49

    [Description("Move")]
    Move = 104, // 0x68

    [Description("Synchronized Spin")]
    SynchronizedSpin = 79, // 0x4F

    [Description("No Hold")]
    NoHold = 83, // 0x53

    [Description("Linear Block")]
    LinearBlock = 111, // 0x6F

    [Description("Rotation Wheel")]
    RotationWheel = 112, // 0x70

    [Description("Artistic Block")]
    ArtisticBlock = 113, // 0x71

    [Description("Artistic Line")]
    ArtisticLine = 114, // 0x72

    [Description("Artistic Circle")]
    ArtisticCircle = 115, // 0x73

    [Description("Artistic Wheel")]
    ArtisticWheel = 116, // 0x74

    [Description("Twizzle")]
    Twizzle = 110, // 0x6E

    [Description("Travel Circle")]
    TravelCircle = 108, // 0x6C

    [Description("Pivot Line")]
    PivotLine = 107, // 0x6B

    [Description("Group Lift")]
    GroupLift = 103, // 0x67

    [Description("Creative")]
    Creative = 102, // 0x66

    [Description("Mixed")]
    Mixed = 109, // 0x6D

    [Description("Pair")]
    Pair = 80, // 0x50

    [Description("Travel Element")]
    TravelElement = 117 // 0x75
}
