/*
 * Optional is 0, so an unset TriState defaults to Optional.
 */
namespace MelbeVex.Validator.Basic;

public enum TriState
{
    Optional = 0,
    Yes = 1,
    No = 2
}
