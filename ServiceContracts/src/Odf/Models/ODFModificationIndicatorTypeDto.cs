/*
 * Modification indicator for ODF messages; the explicit 5 on Start matches its position after
 * Reset.
 */
namespace ServiceContracts.Odf.Models
{
    public enum OdfModificationIndicatorTypeDto
    {
        New,

        Update,

        Change,
        Pending,
        Reset,
        Start = 5,
    }
}
