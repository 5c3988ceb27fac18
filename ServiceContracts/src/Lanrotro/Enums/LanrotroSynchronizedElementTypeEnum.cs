/*
 * Element kinds for synchronized skating, numbered implicitly from None at 0 up to TravelElement
 * at 22.
 */
namespace ServiceContracts.Lanrotro.Enums
{
    public enum LanrotroSynchronizedElementTypeEnum
    {
        None,
        PivotBlock,
        RotationCircle,
        LinearLine,
        Intersection,
        SynchronizedSpin,
        Pair,
        NoHold,
        TravelWheel,
        Creative,
        GroupLift,
        Move,
        PivotLine,
        TravelCircle,
        Mixed,
        /// <summary>
        /// Twizzle is 15 here but 8 in the regular element enum, so casting between the two types
        /// by number does not keep the meaning.
        /// </summary>
        Twizzle,
        LinearBlock,
        RotationWheel,
        ArtisticBlock,
        ArtisticLine,
        ArtisticCircle,
        ArtisticWheel,
        TravelElement
    }
}
