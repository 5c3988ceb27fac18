/*
 * Reads and saves university names; saving returns the same response as reading.
 */
namespace ServiceContracts.Athletes.UniversityFields
{
    public interface IUniversityNames
    {
        GetUniversityNamesResponse GetUniversityNames(GetUniversityNamesRequest request);

        GetUniversityNamesResponse SaveUniversityNames(SaveUniversityNamesRequest request);
    }
}
