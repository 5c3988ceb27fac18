/*
 * Derives the DTO type tag from an element's runtime type, reversing the subclass choice made in
 * ElementTypeConverter.
 */
using System;
using AutoMapper;
using MelbeVex.Infrastructure.DomainModel.Performance;
using ServiceContracts.Settings;

namespace MelbeVex.Infrastructure.DtoConverter
{
    public class ElementTypeResolver : IValueResolver<Element, ElementDto, ElementTypeDto>
    {
        public ElementTypeDto Resolve(Element source, ElementDto destination, ElementTypeDto destMember, ResolutionContext context)
        {
            // The comparison is on the exact type, so a subclass of one of the three named types
            // does not match it and falls through to SinglesPairs.
            var elementType = source.GetType();
            if (elementType == typeof(ElementSynchronizedSkating))
            {
                return ElementTypeDto.SynchronizedSkating;
            }
            if (elementType == typeof(ElementSoloIceDance))
            {
                return ElementTypeDto.SoloIceDance;
            }
            if (elementType == typeof(ElementIceDance))
            {
                return ElementTypeDto.IceDance;
            }

            // Anything that is not one of the three listed types is reported as SinglesPairs, including
            // ElementSinglePair.
            return ElementTypeDto.SinglesPairs;
        }
    }
}
