using System.Collections.Generic;

namespace ServiceContracts.Lanrotro
{
    /// <summary>
    /// An entry of a category: a person (with a registered partner for couples) or a team.
    /// WarmupGroupNumber is text and applied only when it is numeric.
    /// </summary>
    public class LanrotroCompetitorDto
    {
        public string Coaches { get; set; }
        public List<ParticipantSegmentInformationDto> ParticipantSegmentInformations { get; set; }
        public int? PersonId { get; set; }
        public int? RegisteredPartnerPersonId { get; set; }
        public int? TeamId { get; set; }
        public string WarmupGroupNumber { get; set; }
    }

    /// <summary>
    /// What an entry brings to one segment: music, planned elements (as element codes), start
    /// order and best scores. SegmentId is the federation's segment id.
    /// </summary>
    public class ParticipantSegmentInformationDto
    {
        public string MusicName { get; set; }
        public decimal? PersonalBest { get; set; }
        public List<string> PlannedElements { get; set; }
        public decimal? SeasonBest { get; set; }
        public int SegmentId { get; set; }
        public int? StartOrder { get; set; }
    }
}
