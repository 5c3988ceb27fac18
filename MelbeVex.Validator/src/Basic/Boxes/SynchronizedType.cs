/*
 * Lists synchronized element kinds as single-bit flags, so one value can combine several kinds
 * with bitwise OR.
 */
using System;

namespace MelbeVex.Validator.Basic.Boxes
{
    [Flags]
    public enum SynchronizedType
    {
        /// <summary>
        /// No member has the value zero, so an empty combination has no name.
        /// </summary>
        Wheel = 0x0001,
        Circle = 0x0002,
        Block = 0x0004,
        Creative = 0x0008,
        GroupLift = 0x0010,
        Intersection = 0x0020,
        Mixed = 0x0040,
        NoHold = 0x0080,
        Pair = 0x0100,
        Move = 0x0200,
        Twizzle = 0x0400,
        SynchronizedSpin = 0x0800,
        Line = 0x1000,
        Traveling = 0x2000
    }
}
