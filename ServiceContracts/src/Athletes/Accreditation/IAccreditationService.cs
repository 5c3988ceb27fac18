/*
 * Reads a competitor's accreditations and saves a list of them; the save returns only a plain
 * Response.
 */
using ServiceContracts.Settings;

namespace ServiceContracts.Athletes.Accreditation
{
    public interface IAccreditationService
    {
        GetAccreditationResponse GetAccreditations(GetAccreditationsRequest request);

        Response SaveAccreditations(SaveAccreditationsRequest request);
    }
}
