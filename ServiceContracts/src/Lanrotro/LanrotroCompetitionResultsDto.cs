/*
 * Root of the results JSON, a single "categories" array that starts empty, so a fresh instance
 * writes [] rather than null.
 */
using System.Collections.Generic;

namespace ServiceContracts.Lanrotro
{
    public class LanrotroCompetitionResultsDto
    {
        [Newtonsoft.Json.JsonProperty("categories")]
        public List<LanrotroResultCategoryDto> Categories { get; set; } = new List<LanrotroResultCategoryDto>();
    }
}
