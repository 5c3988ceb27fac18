/*
 * Sends accreditations to save for one competitor, named by a plain int id and its type rather
 * than an Identifier.
 */
using System.Collections.Generic;

namespace ServiceContracts.Athletes.Accreditation
{
    public class SaveAccreditationsRequest
    {
        public IList<AccreditationDto> Accreditations { get; set; }
        public int CompetitorId { get; set; }

        public CompetitorType Type { get; set; }
    }
}
