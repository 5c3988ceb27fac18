/*
 * Names five registration kinds; as numbers they run from 0 to 4 in declaration order.
 */
namespace MelbeVex.TimingScoringFeed.Transport
{
    public enum RegistrationType
    {
        Person,
        Team,
        Entry,
        EventOfficial,
        SegmentOfficial
    }
}
