/*
 * Each category level is a distinct power of two, so levels combine with bitwise OR: Senior |
 * Junior gives 3.
 */
using System;

namespace MelbeVex.RunSegment.Rules
{
    [Flags]
    public enum CategoryLevel
    {
        Senior = 1,
        Junior = 2,
        BasicNovice = 4,
        IntermediateNovice = 8,
        AdvancedNovice = 16,
        Adult = 32,
        MixedAge = 64,
        SeniorElite12 =128,
        Masters = 256,
    }
}
