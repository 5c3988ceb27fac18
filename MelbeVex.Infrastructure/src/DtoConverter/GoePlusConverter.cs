/*
 * Builds the plus side of an element's grade-of-execution scale by copying the DTO's five GoePlus
 * fields one to one.
 */
using AutoMapper;
using MelbeVex.Infrastructure.DomainModel.Performance;
using ServiceContracts.Settings;

namespace MelbeVex.Infrastructure.DtoConverter
{
    class GoePlusConverter : IValueResolver<ElementDto, Element, ScaleOfValueGradeOfExecution>
    {
        public ScaleOfValueGradeOfExecution Resolve(ElementDto source, Element destination, ScaleOfValueGradeOfExecution destMember, ResolutionContext context)
        {
            // Unlike the minus resolver, values keep their sign here, so a negative input stays
            // negative.
            return new ScaleOfValueGradeOfExecution
            {
                One = source.GoePlusOne,
                Two = source.GoePlusTwo,
                Three = source.GoePlusThree,
                Four = source.GoePlusFour,
                Five = source.GoePlusFive,
            };
        }
    }
}
