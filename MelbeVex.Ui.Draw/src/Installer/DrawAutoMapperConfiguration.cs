/*
 * AutoMapper profile that turns entry, official and start list DTOs into the draw module's wrapper
 * view models. The constructor takes the flag provider from the global service locator, so the
 * locator must be set up before this profile is built. Members not configured here map by
 * AutoMapper's name convention.
 */
using AutoMapper;
using Castle.MicroKernel.SubSystems.Conversion;
using MelbeVex.Ui.Infrastructure.Converters;
using Microsoft.Practices.ServiceLocation;
using ServiceContracts.Events.Entries;
using ServiceContracts.Events.Officials;
using ServiceContracts.Events.Segments;
using DradeZa.Flags;
using System;
using System.Globalization;

namespace MelbeVex.Ui.Draw.Installer
{
    public class DrawAutoMapperConfiguration : Profile
    {
        public IFlagsProvider Flags { get; set; }

        public DrawAutoMapperConfiguration()
        {
            var enumTypeConverter = new EnumValueToDescriptionConverter { EnumType = typeof(SegmentOfficialType) };

            // The mapping lambdas below read this property each time a map runs, so the flag
            // provider they use is the one held at that moment.
            Flags = ServiceLocator.Current.GetInstance<IFlagsProvider>();


            // A null or empty NocCode gives a null Flag and skips the lookup; any other code goes
            // straight to the provider's indexer.
            CreateMap<SaveEntryDto, ViewModels.EntryWrapper>()
                .ForMember(wrapper => wrapper.ShortenedDisplayName, expression => expression.MapFrom(dto => dto.DisplayName))
                .ForMember(wrapper => wrapper.Flag, expression => expression.MapFrom(dto => string.IsNullOrEmpty(dto.NocCode) ? null : Flags[dto.NocCode]));

            CreateMap<CoupleEntryDto, ViewModels.EntryWrapper>()
                .ForMember(wrapper => wrapper.Flag, expression => expression.MapFrom(dto => string.IsNullOrEmpty(dto.NocCode) ? null : Flags[dto.NocCode]));

            CreateMap<SynchronizedTeamEntryDto, ViewModels.EntryWrapper>()
                .ForMember(wrapper => wrapper.Flag, expression => expression.MapFrom(dto => string.IsNullOrEmpty(dto.NocCode) ? null : Flags[dto.NocCode]));

            // When NocCode is non-empty and NationIsIsu is set, the flag comes from the fixed key
            // ISU. DisplayFunction is the type's description, with the index added only for
            // technical controllers: TechnicalController with OfficialIndex 2 gives the
            // description followed by " (2)".
            CreateMap<SegmentOfficialDto, ViewModels.OfficialWrapper>()
                .ForMember(wrapper => wrapper.Flag,
                    expression => expression.MapFrom(dto => string.IsNullOrEmpty(dto.NocCode)
                        ? null
                        : dto.NationIsIsu
                            ? Flags["ISU"]
                            : Flags[dto.NocCode]))
                .ForMember(wrapper => wrapper.DisplayFunction, expression => expression.MapFrom(dto => $"{enumTypeConverter.Convert(dto.OfficialType, null, null, CultureInfo.InvariantCulture)}{(dto.OfficialType == SegmentOfficialType.TechnicalController ? $" ({dto.OfficialIndex})" : string.Empty)}"));

            // StartNumber becomes Index, and the flag comes from Noc under the same empty-code
            // rule.
            CreateMap<StartListCompetitorDto, ViewModels.CompetitorWrapper>
                (
                #region Expression

                ).ForMember(wrapper => wrapper.Flag, expression => expression.MapFrom(dto => string.IsNullOrEmpty(dto.Noc) ? null : Flags[dto.Noc]))
                .ForMember(wrapper => wrapper.Index, expression => expression.MapFrom(dto => dto.StartNumber));
                #endregion


            // These maps are convention only: they match members by name, and the second maps a
            // StartListCompetitorDto onto another of the same type.
            CreateMap<SetStartListCompetitorDto, StartListCompetitorDto>();
            CreateMap<StartListCompetitorDto, StartListCompetitorDto>();
        }
    }
}
