/*
 * Wraps the list of accreditations that GetAccreditations returns.
 */
using System.Collections.Generic;

namespace ServiceContracts.Athletes.Accreditation
{
    public class GetAccreditationResponse
    {
        public IList<AccreditationDto> Accreditations { get; set; }
    }
}
