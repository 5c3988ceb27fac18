/*
 * Each category type is a distinct power of two, so types combine with bitwise OR: Men | Ladies
 * gives 3.
 */
using System;

namespace MelbeVex.RunSegment.Rules
{
    [Flags]
    public enum CategoryType
    {
        Men = 1,
        Ladies = 2,
        Pairs = 4,
        IceDance = 8,
        SynchronizedSkating = 16,
        SoloIceDance = 32,
        UsSingles = 64,
        UsCouples = 128,
        UsTeams = 256,
    }
}
