/*
 * Asks for accreditations, naming the competitor by its kind and identifier.
 */
using ServiceContracts.Settings;

namespace ServiceContracts.Athletes.Accreditation
{
    public class GetAccreditationsRequest
    {
        public CompetitorType CompetitorType { get; set; }
        public Identifier Identifier { get; set; }
    }
}
