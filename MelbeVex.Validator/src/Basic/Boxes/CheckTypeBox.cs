/*
 * Combinable check flags for boxes; None (0) sets no flag.
 */
using System;

namespace MelbeVex.Validator.Basic.Boxes;

[Flags]
public enum CheckTypeBox
{
    None = 0,
    Order = 1,
    OrderImmediately = 2
}
