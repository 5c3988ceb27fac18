/*
 * How a segment's results are verified; None is the zero default.
 */
namespace ServiceContracts.Lanrotro.Enums
{
    public enum VerificationTypeEnum
    {
        None,
        Isu,
        Custom
    }
}
