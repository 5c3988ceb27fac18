/*
 * Carries one segment's starting order: its name, external segment and category identifiers, a
 * generation stamp kept as a string, and the competitor entries.
 */
using System.Collections.Generic;

namespace ServiceContracts.Lanrotro
{
    public class LanrotroStartingOrderPackageDto
    {
        public string SegmentName { get; set; }
        public string ExternalSegmentId { get; set; }
        public int ExternalCategoryId { get; set; }
        public string GeneratedAt { get; set; }
        /// <summary>
        /// Created as an empty list, so a newly constructed package has no null list.
        /// </summary>
        public List<LanrotroStartingOrderEntryDto> Competitors { get; set; } = new List<LanrotroStartingOrderEntryDto>();
    }
}
