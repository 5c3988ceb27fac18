/*
 * Returns the full competition details together with its competition parameter object, as two
 * separate properties.
 */
using ServiceContracts.Events.Parameter;

namespace ServiceContracts.Events
{
    public class GetCompetitionDetailsResponse
    {
        public CompetitionDetailsDto Competition { get; set; }

        public CompetitionParameterDto CompetitionParameter { get; set; }
    }
}
