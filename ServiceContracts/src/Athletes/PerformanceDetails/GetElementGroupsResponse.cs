/*
 * Returns three lists: free and short element groups, and music groups.
 */
using ServiceContracts.Settings;
using System.Collections.Generic;

namespace ServiceContracts.Athletes.PerformanceDetails
{
    public class GetElementGroupsResponse
    {
        /// <summary>
        /// The free and short lists use the same element group type.
        /// </summary>
        public IList<ElementGroupDto> ElementGroupsFree { get; set; }
        public IList<ElementGroupDto> ElementGroupsShort { get; set; }
        public IList<MusicGroupDto> MusicGroups { get; set; }
    }
}
