/*
 * Returns a segment's start list as StartListCompetitorDto entries.
 */
using System.Collections.Generic;

namespace ServiceContracts.Events.Segments
{
    public class GetStartListResponse : Response
    {
        public IList<StartListCompetitorDto> Entries { get; set; }
    }
}
