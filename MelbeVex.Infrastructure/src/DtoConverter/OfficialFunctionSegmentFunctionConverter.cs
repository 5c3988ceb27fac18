/*
 * Converts a segment official function to text by returning its Description extension value, with
 * no special cases.
 */
using AutoMapper;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Infrastructure.DtoConverter
{
    public class OfficialFunctionSegmentFunctionConverter : ITypeConverter<SegmentOfficialFunction, string>
    {
        public string Convert(SegmentOfficialFunction source, string destination, ResolutionContext context)
        {
            return source.Description();
        }
    }
}
