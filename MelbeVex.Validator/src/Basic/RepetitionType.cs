/*
 * Repetition check kinds; None is 0 and thus the default value.
 */
namespace MelbeVex.Validator.Basic;

public enum RepetitionType
{
    None,
    Twice,
    DifferentNature,
    NotAllFromTheSameGroup,
    CheckGroups
}
