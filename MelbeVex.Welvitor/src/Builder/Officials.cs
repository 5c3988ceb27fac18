/*
 * Turns a segment's officials into records with long and short television names and a position
 * label, sorted by OfficialsComparer. The position is mapped from the official's function, and
 * technical controllers with a judge id also carry that id.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Welvitor.Builder
{
    using System.Collections;
    using System.Linq;
    using AutoMapper;
    using MelbeVex.Infrastructure.Common.NamesGenerators;
    using Infrastructure.Common;
    using Infrastructure.DomainModel;
    using Schema;
    using Interfaces;

    public class Officials : ISegmentCreator
    {
        public IMapper Mapper { get; set; }
        public ITelevisionNamesGenerator TelevisionNamesGenerator { get; set; }

        public Officials(Segment segment)
        {
            _segment = segment;
        }

        public IList CreateMessage()
        {
            // Returns null, not an empty list, when the segment or its officials collection is
            // null.
            return _segment?.Officials == null ? null :
            _segment.Officials.OrderBy(x => x, new OfficialsComparer()).Select(GetOfficial).ToList();
        }
        
        private WelvitorOfficialsDto GetOfficial(OfficialInSegment officialInSegment)
        {
            var position = Mapper.Map<string>(officialInSegment?.Function);
            // A judge id of zero leaves the mapped text alone; a technical controller with id 2
            // gets the mapped function text followed by " 2".
            if (officialInSegment != null && officialInSegment.Function == SegmentOfficialFunction.TechnicalController && officialInSegment.JudgeId != 0)
            {
                position = $"{position} {officialInSegment.JudgeId}";
            }

            var result = new WelvitorOfficialsDto
            {
                LongTvName = TelevisionNamesGenerator.GetNameLongFrom(officialInSegment?.Person),
                ShortTvName = TelevisionNamesGenerator.GetNameShortFrom(officialInSegment?.Person),
                Position = position
            };

            return result;
        }

        private readonly Segment _segment;
    }
}
