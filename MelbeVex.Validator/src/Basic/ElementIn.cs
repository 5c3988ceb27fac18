/*
 * Flags that place an element solo, in a combo, or both combined.
 */
using System;

namespace MelbeVex.Validator.Basic;

[Flags]
public enum ElementIn
{
    Solo = 1,
    Combo = 2
}
