/*
 * Registers AutoMapper maps from internal ODF values to schema enums. Table categories, segments
 * and competitions, modification indicators and schedule statuses each go through a dedicated
 * converter class. Environment state and feed flags, and stored messages to XML DTOs, use
 * AutoMapper's conventions instead. Being a Profile, none of this takes effect until the profile
 * is added to a mapper configuration.
 */
using AutoMapper;
using MelbeVex.Infrastructure.DomainModel.Odf;
using MelbeVex.Odf.Builder.Helper;
using MelbeVex.Odf.Schema;
using MelbeVex.Odf.Versioning;
using ServiceContracts.Odf.Export;
using ServiceContracts.Odf.Models;
using ScheduleStatus = MelbeVex.Infrastructure.DomainModel.Competition.Segment.ScheduleStatus;

namespace MelbeVex.Odf.Installer;

public class OdfAutoMapperConfiguration : Profile
{
    public OdfAutoMapperConfiguration()
    {
        CreateMap<OdfTableCompetition, documentTypeType>().ConvertUsing<OdfTableCompetitionConverter>();
        CreateMap<OdfTableSegment, documentTypeType>().ConvertUsing<OdfTableSegmentConverter>();
        CreateMap<OdfTableCategory, documentTypeType>().ConvertUsing<OdfTableCategoryConverter>();
        CreateMap<OdfModificationIndicatorTypeDto, ModificationIndicatorType>().ConvertUsing<OdfModificationIndicatorConverter>();
        CreateMap<ScheduleStatus, scheduleStatusType>().ConvertUsing<OdfScheduleStatusConverter>();
        // These two maps run both ways and have no custom converter, so AutoMapper's default enum
        // mapping decides each value.
        CreateMap<EnvironmentState, feedFlagType>();
        CreateMap<feedFlagType, EnvironmentState>();
        CreateMap<OdfMessage, OdfXmlDto>();
    }
}
