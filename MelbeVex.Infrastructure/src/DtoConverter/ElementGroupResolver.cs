/*
 * Maps an element's DTO group to the domain group while checking it against the element's type. A
 * group that belongs to the type maps through the configured ElementGroupDto to ElementGroup map.
 * Any other group collapses to the catch-all group for that type.
 */
using AutoMapper;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.DomainModel.Performance;
using ServiceContracts.Settings;

namespace MelbeVex.Infrastructure.DtoConverter
{
  public class ElementGroupResolver : IValueResolver<ElementDto, Element, ElementGroup>
  {
    public ElementGroup Resolve(ElementDto source, Element destination, ElementGroup destMember, ResolutionContext context)
    {
      // None is mapped straight away, whatever the type.
      if (source.Group == ElementGroupDto.None)
        return context.Mapper.Map<ElementGroup>(source.Group);
      // For example, type IceDance with group RhythmDance falls through to the normal map below.
      // IceDance with group Singles returns AllIceDance instead.
      switch (source.Type)
      {
        case ElementTypeDto.IceDance:
          if (source.Group != ElementGroupDto.PatternDanceWithKeyPoint && source.Group != ElementGroupDto.PatternDanceWithoutKeyPoint
              && source.Group != ElementGroupDto.RhythmDance && source.Group != ElementGroupDto.FreeDance)
            return ElementGroup.AllIceDance;
          break;
        case ElementTypeDto.SoloIceDance:
          if (source.Group != ElementGroupDto.SoloPatternDanceWithKeyPoint && source.Group != ElementGroupDto.SoloPatternDanceWithoutKeyPoint
              && source.Group != ElementGroupDto.SoloRhythmDance && source.Group != ElementGroupDto.SoloFreeDance)
            return ElementGroup.AllSoloIceDance;
          break;
        case ElementTypeDto.SinglesPairs:
          if (source.Group != ElementGroupDto.Singles && source.Group != ElementGroupDto.Pairs)
            return ElementGroup.AllSinglesPairs;
          break;
        case ElementTypeDto.SynchronizedSkating:
          if (source.Group != ElementGroupDto.SynchronizedSkatingShortProgram
              && source.Group != ElementGroupDto.SynchronizedSkatingFreeSkating)
            return ElementGroup.AllSynchronizedSkating;
          break;
      }
      // This is reached by matching groups and by types not listed in the switch. It needs a map
      // from ElementGroupDto to ElementGroup in the mapper configuration.
      return context.Mapper.Map<ElementGroup>(source.Group);
    }
  }
}
