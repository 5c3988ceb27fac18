/*
 * Returns competitions as a list of summary CompetitionDto objects.
 */
using System.Collections.Generic;

namespace ServiceContracts.Events
{
    public class GetCompetitionListResponse
    {
        public IList<CompetitionDto> Competitions { get; set; }
    }
}
