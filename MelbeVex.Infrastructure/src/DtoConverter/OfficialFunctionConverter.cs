/*
 * Turns an official function into display text by mapping it to its DTO enum and taking that
 * value's description.
 */
using AutoMapper;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using ServiceContracts.Events.Officials;

namespace MelbeVex.Infrastructure.DtoConverter
{
    public class OfficialFunctionConverter : ITypeConverter<OfficialFunction, string>
    {
        public string Convert(OfficialFunction source, string destination, ResolutionContext context)
        {
            // The assessment commission gets a fixed abbreviation, and the team delegates are
            // folded into their non-team counterparts before mapping, so each shares its
            // counterpart's description.
            switch (source)
            {
                case OfficialFunction.OfficialsAssessmentCommission:
                    return "OAC";
                case OfficialFunction.TeamTechnicalDelegate:
                    source = OfficialFunction.TechnicalDelegate;
                    break;
                case OfficialFunction.TeamIfDelegate:
                    source = OfficialFunction.IfDelegate;
                    break;
            }

            return context.Mapper.Map<OfficialFunctionDto>(source).Description();
        }
    }
}
