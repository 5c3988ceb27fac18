/*
 * Returns competition settings entries as a list of CompetitionSettingsDto.
 */
using System.Collections.Generic;

namespace ServiceContracts.Events
{
    public class GetCompetitionSettingsResponse
    {
        public IList<CompetitionSettingsDto> Settings { get; set; }
    }
}
