/*
 * Builds the minus side of an element's grade-of-execution scale from the DTO's five GoeMinus
 * fields, storing each value as its magnitude.
 */
using System;
using AutoMapper;
using MelbeVex.Infrastructure.DomainModel.Performance;
using ServiceContracts.Settings;

namespace MelbeVex.Infrastructure.DtoConverter
{
    class GoeMinusResolver : IValueResolver<ElementDto, Element, ScaleOfValueGradeOfExecution>
    {
        public ScaleOfValueGradeOfExecution Resolve(ElementDto source, Element destination, ScaleOfValueGradeOfExecution destMember, ResolutionContext context)
        {
            // Math.Abs makes each step positive whatever sign the DTO uses, so -2 and 2 both
            // become 2.
            return new ScaleOfValueGradeOfExecution
            {
                One = Math.Abs(source.GoeMinusOne),
                Two = Math.Abs(source.GoeMinusTwo),
                Three = Math.Abs(source.GoeMinusThree),
                Four = Math.Abs(source.GoeMinusFour),
                Five = Math.Abs(source.GoeMinusFive),
            };
        }
    }
}
