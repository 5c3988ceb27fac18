/*
 * Helpers for the DTO mapping: an age worked out from a birth date, lookups from a nullable
 * category type to the element group of its free or short segment and to its music group, and an
 * extension that adds the GoeMinus and GoePlus resolvers to an element map. Each lookup returns
 * None for null or for any type it does not list.
 */
using System;
using AutoMapper;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using ServiceContracts.Settings;

namespace MelbeVex.Infrastructure.DtoConverter
{
  public static class AutoMapperExtensions
  {
    public static int CalculateAge(this DateTime birthDate)
    {
      var today = DateTime.Today;
      // Start from the difference in years and take one off if the birthday has not come yet this
      // year. For example, a difference of 24 with the birthday still months ahead gives 23. Only
      // the date part of birthDate is compared, so a time of day has no effect.
      int age = today.Year - birthDate.Year;
      // Go backwards by the age in years which will give us a date in the past
      if (birthDate.Date > today.AddYears(-age)) age--;

      return age;
    }

    /// <summary>
    /// Pairs, Men and Ladies map the same way here as in GetElementGroupShort. Ice dance, solo ice
    /// dance and synchronized skating get their free dance or free skating group instead. Men and
    /// Ladies share Singles.
    /// </summary>
    public static ElementGroup GetElementGroupFree(Category.Types? categoryType)
    {
      if (categoryType == null)
        return ElementGroup.None;
      switch (categoryType)
      {
        case Category.Types.Pairs:
          return ElementGroup.Pairs;
        case Category.Types.IceDance:
          return ElementGroup.FreeDance;
        case Category.Types.SoloIceDance:
          return ElementGroup.SoloFreeDance;
        case Category.Types.Men:
        case Category.Types.Ladies:
          return ElementGroup.Singles;
        case Category.Types.SynchronizedSkating:
          return ElementGroup.SynchronizedSkatingFreeSkating;
      }

      return ElementGroup.None;
    }

    /// <summary>
    /// Ice dance and solo ice dance give the rhythm dance groups, and synchronized skating gives
    /// its short program group. The other listed types match GetElementGroupFree.
    /// </summary>
    public static ElementGroup GetElementGroupShort(Category.Types? categoryType)
    {
      if (categoryType == null)
        return ElementGroup.None;
      switch (categoryType)
      {
        case Category.Types.Pairs:
          return ElementGroup.Pairs;
        case Category.Types.IceDance:
          return ElementGroup.RhythmDance;
        case Category.Types.SoloIceDance:
          return ElementGroup.SoloRhythmDance;
        case Category.Types.Men:
        case Category.Types.Ladies:
          return ElementGroup.Singles;
        case Category.Types.SynchronizedSkating:
          return ElementGroup.SynchronizedSkatingShortProgram;
      }

      return ElementGroup.None;
    }

    /// <summary>
    /// The music group of a category type, as callers read it from the type itself.
    /// </summary>
    public static MusicGroup GetMusicGroupFromCategoryType(this Category.Types categoryType) =>
      GetMusicGroupFromCategoryType((Category.Types?)categoryType);

    /// <summary>
    /// The extension above calls this overload through its cast to a nullable. Passing the plain
    /// enum would pick the extension itself again and recurse without end.
    /// </summary>
    public static MusicGroup GetMusicGroupFromCategoryType(Category.Types? categoryType)
    {
      if (categoryType == null)
        return MusicGroup.None;
      switch (categoryType)
      {
        case Category.Types.Pairs:
          return MusicGroup.Pairs;
        case Category.Types.IceDance:
          return MusicGroup.IceDance;
        case Category.Types.SoloIceDance:
          return MusicGroup.SoloIceDance;
        case Category.Types.Men:
        case Category.Types.Ladies:
          return MusicGroup.Singles;
        case Category.Types.SynchronizedSkating:
          return MusicGroup.SynchronizedSkating;
      }

      return MusicGroup.None;
    }

    /// <summary>
    /// Adds the GoeMinus and GoePlus member maps to an ElementDto map for any Element subtype. It
    /// returns the same expression, so callers can keep chaining ForMember calls.
    /// </summary>
    public static IMappingExpression<ElementDto, TDestination> MapBase<TDestination>(
      this IMappingExpression<ElementDto, TDestination> mapping) where TDestination : Element =>
      mapping.ForMember(element => element.GoeMinus, expression => expression.MapFrom<GoeMinusResolver>())
        .ForMember(element => element.GoePlus, expression => expression.MapFrom<GoePlusConverter>());
  }
}
