/*
 * Asks for one competition's details, naming it by an Identifier object.
 */
using ServiceContracts.Settings;

namespace ServiceContracts.Events
{
    public class GetCompetitionDetailsRequest
    {
        public Identifier Competition { get; set; }
    }
}
