/*
 * Converts an element DTO into the Element subclass chosen by its type tag and lets the mapper
 * fill that subclass's fields. It then merges the DTO's long names into the element's
 * additional-names dictionary, keyed by output type name. An unknown type tag throws
 * ArgumentOutOfRangeException.
 */
using System;
using System.Linq;
using AutoMapper;
using MelbeVex.Infrastructure.DomainModel.Performance;
using ServiceContracts.Settings;

namespace MelbeVex.Infrastructure.DtoConverter
{
    public class ElementTypeConverter : ITypeConverter<ElementDto, Element>
    {
        public Element Convert(ElementDto source, Element destination, ResolutionContext context)
        {
            Element element;
            switch (source.Type)
            {
                case ElementTypeDto.SinglesPairs:
                    element = context.Mapper.Map<ElementSinglePair>(source);
                    break;
                case ElementTypeDto.IceDance:
                    element = context.Mapper.Map<ElementIceDance>(source);
                    break;
                case ElementTypeDto.SoloIceDance:
                    element = context.Mapper.Map<ElementSoloIceDance>(source);
                    break;
                case ElementTypeDto.SynchronizedSkating:
                    element = context.Mapper.Map<ElementSynchronizedSkating>(source);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // Without names, the mapped element is returned unchanged.
            if (source.Names == null)
            {
                return element;
            }

            foreach (var entry in source.Names)
            {
                // Only the first LongName-typed output name of each entry counts; an entry without
                // non-empty content is skipped, so any existing name under that key stays.
                var content = entry.Names.FirstOrDefault(outputName => outputName.OutputType == ServiceContracts.Names.OutputNamesType.LongName)?.Content;
                if (string.IsNullOrEmpty(content))
                {
                    continue;
                }

                // For an existing key, only LongName is overwritten and the rest of that
                // ElementName is kept; if the DTO repeats a key, the last entry's content wins.
                if (element.AdditionalNames.ContainsKey(entry.OutputTypeName))
                {
                    element.AdditionalNames[entry.OutputTypeName].LongName = content;
                }
                else
                {
                    element.AdditionalNames.Add(entry.OutputTypeName, new DomainModel.Mapping.Performance.ElementName() { LongName = content });
                }
            }

            return element;
        }
    }
}
