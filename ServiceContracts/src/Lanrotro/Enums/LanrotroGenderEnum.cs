/*
 * Gender values where 0, the default, is Undefined.
 */
namespace ServiceContracts.Lanrotro.Enums
{
    public enum LanrotroGenderEnum
    {
        Undefined,
        Female,
        Male
    }
}
