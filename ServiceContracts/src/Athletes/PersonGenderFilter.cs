/*
 * Filter by partner role; Ignore is 0, so it is the default of an unset filter.
 */
namespace ServiceContracts.Athletes
{
    public enum PersonGenderFilter
    {
        Ignore,

        Lady,
        Man
    }
}
