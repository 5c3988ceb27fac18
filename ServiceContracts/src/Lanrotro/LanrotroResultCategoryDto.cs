/*
 * One category in the results JSON. It holds the catalogs of officials and persons, the
 * participants with their performances, and the segment definitions. All four lists start empty,
 * so a category with no data still writes each key as [].
 */
using ServiceContracts.Events.Segments;
using ServiceContracts.Lanrotro.Enums;
using System.Collections.Generic;

namespace ServiceContracts.Lanrotro
{
    public class LanrotroResultCategoryDto
    {
        /// <summary>
        /// Omitted from the JSON when null, whereas the non-nullable internalId is always written.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("categoryId", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? CategoryId { get; set; }

        [Newtonsoft.Json.JsonProperty("gender")]
        public string Gender { get; set; }

        [Newtonsoft.Json.JsonProperty("internalId")]
        public int InternalId { get; set; }

        [Newtonsoft.Json.JsonProperty("name")]
        public string Name { get; set; }

        [Newtonsoft.Json.JsonProperty("officials")]
        public List<LanrotroOfficialCatalogDto> Officials { get; set; } = new List<LanrotroOfficialCatalogDto>();

        [Newtonsoft.Json.JsonProperty("participants")]
        public List<LanrotroResultParticipantDto> Participants { get; set; } = new List<LanrotroResultParticipantDto>();

        [Newtonsoft.Json.JsonProperty("persons")]
        public List<LanrotroPersonCatalogDto> Persons { get; set; } = new List<LanrotroPersonCatalogDto>();

        [Newtonsoft.Json.JsonProperty("segments")]
        public List<LanrotroResultSegmentDto> Segments { get; set; } = new List<LanrotroResultSegmentDto>();
    }
}
