/*
 * Identifies one of five skating component slots, valued 0 to 4.
 */
namespace ServiceContracts.Events.Segments
{
    public enum SkatingComponentTypeEnum
    {
        SkatingComponent1,

        SkatingComponent2,

        SkatingComponent3,

        SkatingComponent4,

        SkatingComponent5,
    }
}
