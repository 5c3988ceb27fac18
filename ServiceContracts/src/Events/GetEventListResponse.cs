/*
 * Returns events as a list of the same CompetitionDto summary type.
 */
using System.Collections.Generic;

namespace ServiceContracts.Events
{
    public class GetEventListResponse
    {
        public IList<CompetitionDto> Events { get; set; }
    }
}
