/*
 * AutoMapper profile that maps segment tree wrappers to and from segment DTOs, copies category
 * DTOs, and converts between int ids and Identifier objects.
 */
using AutoMapper;
using MelbeVex.Ui.Infrastructure.ViewModels;
using ServiceContracts.Events.Categories;
using ServiceContracts.Events.Segments;
using ServiceContracts.Settings;

namespace MelbeVex.Ui.Infrastructure.Installer
{

  public class AutoMapperConfiguration : Profile
  {
    public AutoMapperConfiguration()
    {
      CreateMap<SegmentTreeItemWrapper, SegmentDto>();
      CreateMap<SegmentDto, SegmentTreeItemWrapper>();

      // Leaves the destination's Segments untouched.
      CreateMap<CategoryDto, CategoryDto>()
        .ForMember(d => d.Segments, expression => expression.Ignore()); // we don't want to map the tree

      CreateMap<int, Identifier>().ForMember(
        identifier => identifier.Id, 
        expression =>
        {
          expression.MapFrom(target=>target);
        });
      // For example, 7 maps to an Identifier with Id 7 and back to 7; a null Identifier becomes 0.
      CreateMap<Identifier, int>().ConvertUsing(identifier => identifier == null ? 0 : identifier.Id);

    }
  }
}
