using System;
using System.Collections.Generic;
using ServiceContracts.Lanrotro.Enums;

namespace ServiceContracts.Lanrotro
{
    /// <summary>
    /// The competition with its rinks and, when sent along, its categories. Season is text such
    /// as "2025/2026".
    /// </summary>
    public class LanrotroCompetitionDto
    {
        public List<LanrotroCategoryDto> Categories { get; set; }
        public string City { get; set; }
        public string CompetitionCode { get; set; }
        public int CompetitionId { get; set; }
        public string CountryCode { get; set; }
        public DateTime EndDate { get; set; }
        public EventStatusEnum? EventStatus { get; set; }
        public List<LanrotroIceRinkDto> IceRinks { get; set; }
        public string Name { get; set; }
        public string Season { get; set; }
        public string ShortName { get; set; }
        public DateTime StartDate { get; set; }
        public string VenueCode { get; set; }
    }

    /// <summary>
    /// One rink of the venue; the first three are stored.
    /// </summary>
    public class LanrotroIceRinkDto
    {
        public int? IceRinkId { get; set; }
        public string Name { get; set; }
        public string Size { get; set; }
    }
}
