/*
 * Both is Solo | Combo, i.e. 3; an enum member may refer to later members.
 */
using System;

namespace MelbeVex.Validator.Basic;

[Flags]
public enum ElementLevel
{
    Both = Solo | Combo,
    Solo = 1,
    Combo = 2
}
