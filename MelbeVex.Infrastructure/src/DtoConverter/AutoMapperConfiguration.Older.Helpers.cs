/*
 * Static helpers shaped as AutoMapper before-map and after-map actions (source, destination,
 * resolution context), filling in what plain member mapping between the domain model and the
 * service DTOs does not cover. They rebuild child collections, set parent back-references, fold
 * ODF competition data into a flat competition DTO and back, and convert schedule dictionaries to
 * and from DTO lists. Several hand part of the work back to `context.Mapper.Map`, so the profile
 * must define the matching maps, such as SegmentParameterDto to Segment or Segment to
 * SegmentScheduleDto. The helpers keep no state of their own and only change the destination
 * objects passed in.
 */
using AutoMapper;
using System;
using System.Linq;
using System.Collections.Generic;
using ServiceContracts.Athletes.Couples;
using ServiceContracts.ContestResults;
using ServiceContracts.Events;
using ServiceContracts.Events.Categories;
using ServiceContracts.Events.IndirectCompetitionQualifiers;
using ServiceContracts.Events.Segments;
using ServiceContracts.Events.SegmentTimeSpans;
using ServiceContracts.Events.Segments.Presentation;
using ServiceContracts.Events.Entries;
using ServiceContracts.Events.TimeModification;
using ServiceContracts.Events.Segments.Parameter;
using ServiceContracts.ResultAdjustment;
using ServiceContracts.TimeSchedule;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Parameters;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Infrastructure.DomainModel.TimeSchedule;
using MelbeVex.Infrastructure.Common.NamesGenerators;
using AutoMapper.QueryableExtensions;
using CommonServiceLocator;
using ServiceContracts.Events.IndirectCategoryQualifier;
using SortOrder = ServiceContracts.SortOrder;
using MelbeVex.Infrastructure.DomainModel.Odf;
using ServiceContracts.Actions;
using ServiceContracts.Annotations;
using DomainModel.Qualification;
using ComponentFactorDto = ServiceContracts.Events.Segments.ComponentFactorDto;
using ServiceContracts.Reporting;
using ServiceContracts.Athletes.Couples.Teams;
using ServiceContracts.Athletes.Couples.Teams.CompetitorGroups;
using ServiceContracts.Cdn;
using ServiceContracts.Configurations;
using ServiceContracts.Configurations.Cdn;
using ServiceContracts.Configurations.RfidHardware;
using ServiceContracts.Events.LiveEntries;
using ServiceContracts.Events.TimeModification.TimeRules;
using ServiceContracts.ResultTable;
using ServiceContracts.Announcement;
using ServiceContracts.Athlete;
using ServiceContracts.Athletes;
using ServiceContracts.Athletes.Members;
using ServiceContracts.EventShortParameters;
using ServiceContracts.Events.Starter;
using ServiceContracts.Institution;
using ServiceContracts.Location;
using ServiceContracts.Statistics;

namespace MelbeVex.Infrastructure.DtoConverter
{
    public partial class AutoMapperConfiguration : Profile
    {
        /// <summary>
        /// Appends one mapped SegmentDeduction per deduction factor and one SegmentSkatingComponent
        /// per component factor. A null dto or a null list adds nothing. Existing items are not
        /// cleared, so running this twice on the same parameter adds each factor twice.
        /// </summary>
        private static void AfterFunction(SegmentParameterDto dto, SegmentParameter parameter, ResolutionContext context)
        {
            foreach (var deductionFactor in dto?.DeductionFactors ?? [])
            {
                parameter.SegmentDeductions.Add(
                    context.Mapper.Map<SegmentDeduction>(deductionFactor));
            }

            foreach (var componentFactor in dto?.ComponentFactors ?? [])
            {
                parameter.SegmentSkatingComponents.Add(
                    context.Mapper.Map<SegmentSkatingComponent>(componentFactor));
            }
        }

        private static void AfterMapCoupleToCoupleDto(Couple couple, CoupleDto dto)
        {
            // Takes the first accreditation entry. When there is none, the default entry has a
            // null Value, so AccreditationId keeps whatever value it already had.
            var accreditationPair = couple.Accreditations.FirstOrDefault();

            if (accreditationPair.Value != null)
            {
                dto.AccreditationId = accreditationPair.Value.AccreditationId;
            }
        }

        /// <summary>
        /// Clears the DTO's nested parameter when the segment has none, so the DTO carries no
        /// parameter object for such a segment.
        /// </summary>
        private static void BeforeMapParameter(SegmentDetailDto segmentDetailDto, Segment segment)
        {
            if (segment.SegmentParameter == null)
            {
                segmentDetailDto.SegmentParameter = null;
            }
        }

        private static void MapCategoryToDto(Category source, CategoryDto target)
        {
            var competitionEvent = source.ParentEvent;

            target.ParentEventId = competitionEvent.Id;
            // A team competition marks the category as belonging to a TeamEvent, and any other
            // competition as a StandardEvent.
            target.ParentEventType = competitionEvent.IsTeamCompetition ? ParentEventType.TeamEvent : ParentEventType.StandardEvent;
        }

        private static void MapCompetitionOdf(
            CompetitionEvent competitionEvent,
            CompetitionDto competitionDto,
            ResolutionContext context)
        {
            // Map also Odf
            context.Mapper.Map(competitionEvent.CompetitionSetting.Odf, competitionDto);
        }

        private static void MapDetailsToSegment(SegmentDetailDto segmentDetailDto, Segment segment, ResolutionContext context)
        {
            // Maps the nested parameter DTO onto the segment itself rather than onto a separate
            // parameter object.
            context.Mapper.Map(segmentDetailDto.SegmentParameter, segment);

            // GetValueOrDefault turns null into DateTime.MinValue, so both an unset time and
            // MinValue are stored as null.
            if (segment.StartTime.GetValueOrDefault() == default(DateTime))
            {
                segment.StartTime = null;
            }

            //set segmentParameter segment
            if (segment.SegmentParameter != null)
                segment.SegmentParameter.Segment = segment;
        }

        /// <summary>
        /// Reverse of MapCompetitionOdf. It updates an existing Odf in place, so its identity is
        /// kept, or creates a new one from the DTO's ODF fields.
        /// </summary>
        private static void MapOdfCompetition(
            CompetitionDto competitionDto,
            CompetitionSetting competitionSetting,
            ResolutionContext context)
        {
            // Map also Odf
            if (competitionSetting.Odf != null)
            {
                context.Mapper.Map(competitionDto, competitionSetting.Odf);
            }
            else
            {
                competitionSetting.Odf = context.Mapper.Map<OdfCompetition>(competitionDto);
            }

            // Links the Odf back to its owning setting, so the relation is set from both sides.
            if (competitionSetting.Odf != null)
            {
                competitionSetting.Odf.CompetitionSetting = competitionSetting;
            }
        }

        private static void MapPersonBirthDate(SavePerson savePerson, MelbeVex.Infrastructure.DomainModel.Athletes.Person person)
        {
            // Like StartTime in MapDetailsToSegment, a missing birth date or DateTime.MinValue is
            // stored as null.
            if (person.BirthDate.GetValueOrDefault() == default(DateTime))
            {
                person.BirthDate = null;
            }
        }

        private static void MapPreviousSegment(Segment source, SegmentDto target)
        {
            // The parent category decides which segment comes before this one. When there is none,
            // PreviousShortName becomes null.
            var previousSegment = source.ParentCategory.GetPreviousSegment(source);
            target.PreviousShortName = previousSegment?.ShortName;
        }

        private static void MapScheduleDtoToSegment(
            SaveSegmentScheduleDto saveSegmentScheduleDto,
            SegmentSchedule segmentSchedule,
            ResolutionContext context)
        {
            // Maps the DTO's segment fields onto the schedule's own segment before the
            // dictionaries are rebuilt.
            context.Mapper.Map(saveSegmentScheduleDto, segmentSchedule.Segment);

            // A null list leaves the existing dictionary untouched. A non-null list, even an empty
            // one, replaces the dictionary completely.
            if (saveSegmentScheduleDto.WarmupGroups != null)
            {
                segmentSchedule.WarmupGroups = new Dictionary<int, int>();

                foreach (var group in saveSegmentScheduleDto.WarmupGroups)
                {
                    // The first entry for a group number wins. For example, (1,6), (1,5), (2,6)
                    // gives {1:6, 2:6}.
                    if (!segmentSchedule.WarmupGroups.ContainsKey(group.GroupNumber))
                    {
                        segmentSchedule.WarmupGroups.Add(group.GroupNumber, group.GroupCount);
                    }
                }
            }

            if (saveSegmentScheduleDto.IceResurfacings != null)
            {
                segmentSchedule.IceResurfacings = new Dictionary<int, TimeSpan>();

                foreach (var pair in saveSegmentScheduleDto.IceResurfacings)
                {
                    // Duplicate group numbers are handled the same way as warm-up groups: the
                    // first duration is kept and later ones are ignored.
                    if (!segmentSchedule.IceResurfacings.ContainsKey(pair.GroupNumber))
                    {
                        segmentSchedule.IceResurfacings.Add(pair.GroupNumber, pair.Duration);
                    }
                }
            }
        }

        private static void MapSegmentInformation(Segment source, SegmentDto target)
        {
            // Only Finished and Running map directly. Every other domain status is reported as
            // NotStarted.
            if (source.SegmentStatus == Segment.ScheduleStatus.Finished)
            {
                target.SegmentStatus = ServiceContracts.Events.Segments.ScheduleStatusDto.Finished;
            }
            else if (source.SegmentStatus == Segment.ScheduleStatus.Running)
            {
                target.SegmentStatus = ServiceContracts.Events.Segments.ScheduleStatusDto.Running;
            }
            else
            {
                target.SegmentStatus = ServiceContracts.Events.Segments.ScheduleStatusDto.NotStarted;
            }

            // The pattern-dance flag comes from the segment itself, not from a stored field.
            target.IsPatternDance = source.IsPatternDanceSegment();
        }

        private static void MapSegmentToDetails(Segment segment, SegmentDetailDto segmentDetailDto, ResolutionContext context)
        {
            // Creates the nested DTO when it is absent, so the segment-to-parameter map has a
            // target to fill.
            segmentDetailDto.SegmentParameter ??= new SegmentParameterDto();
            context.Mapper.Map(segment, segmentDetailDto.SegmentParameter);
        }

        private static void MapSegmentToScheduleDto(SegmentSchedule segmentSchedule, SegmentScheduleDto segmentScheduleDto,
            ResolutionContext context)
        {
            // Fills the flat schedule DTO from the segment first, then turns each dictionary into
            // a list of DTOs. List order follows the dictionary's enumeration order. Select throws
            // if either dictionary is null.
            context.Mapper.Map(segmentSchedule.Segment, segmentScheduleDto);

            segmentScheduleDto.WarmupGroups = segmentSchedule.WarmupGroups.Select(group => new WarmupGroupDto
            {
                GroupNumber = group.Key,
                GroupCount = group.Value
            }).ToList();

            segmentScheduleDto.IceResurfacings = segmentSchedule.IceResurfacings.Select(pair => new IceResurfacingDto
            {
                GroupNumber = pair.Key,
                Duration = pair.Value
            }).ToList();
        }

        private static void MapTimeEntryToTimeEntryDto(TimeEntry timeEntry, TimeEntryDto timeEntryDto)
        {
            var competitorResult = timeEntry.CompetitorResult;
            var entry = competitorResult?.Entry;

            // Rows without a competitor (warm-up, ice resurfacing, or a competitor slot with no
            // entry) get a label chosen by type and neutral values. For example, WarmupGroup 3
            // gives "Warm-Up Group 3". An unknown type throws.
            if (entry?.Competitor == null)
            {
                switch (timeEntry.Type)
                {
                    case TimeEntry.Types.IceResurfacing:
                        timeEntryDto.DisplayName = "Ice Resurfacing";
                        break;
                    case TimeEntry.Types.Warmup:
                        timeEntryDto.DisplayName = "Warm-Up Group " + timeEntry.WarmupGroup;
                        break;
                    case TimeEntry.Types.Competitor:
                        timeEntryDto.DisplayName = string.Empty;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }

                timeEntryDto.NocCode = string.Empty;
                timeEntryDto.NoTimesCalculated = false;
                timeEntryDto.EnableNoTimesCalculated = false;
                timeEntryDto.CompetitorResultId = 0;
            }
            else
            {
                var segment = competitorResult.ParentSegment;
                // Picks the competitor that takes part in this segment; the competitor named on
                // the result is passed in as an argument.
                var representativeCompetitor = entry.Competitor.GetParticipatingCompetitor(segment, competitorResult.Competitor);

                // The names generator is resolved from the Windsor container through the service
                // locator, because a static mapping callback has no injected dependencies. It is
                // released right after use so the container stops tracking that instance.
                var container = ServiceLocator.Current.GetInstance<Castle.Windsor.IWindsorContainer>();
                var printNamesGenerator = container.Resolve<IPrintNamesGenerator>();
                timeEntryDto.DisplayName = printNamesGenerator.GetNameLongFrom(representativeCompetitor);
                container.Release(printNamesGenerator);

                // Null-conditional, so a null representative gives a null NocCode rather than an
                // exception.
                timeEntryDto.NocCode = representativeCompetitor?.GetNocCode();

                // The DTO flag holds the opposite of the domain result's NoTimesCalculated value.
                timeEntryDto.NoTimesCalculated = !competitorResult.NoTimesCalculated;

                // Only competitor rows allow the flag to be changed. Warm-up and resurfacing rows
                // that still carry a competitor do not, and an unknown type throws.
                switch (timeEntry.Type)
                {
                    case TimeEntry.Types.Competitor:
                        timeEntryDto.EnableNoTimesCalculated = true;
                        break;
                    case TimeEntry.Types.Warmup:
                    case TimeEntry.Types.IceResurfacing:
                        timeEntryDto.EnableNoTimesCalculated = false;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }

                timeEntryDto.CompetitorResultId = competitorResult.Id;
            }
        }
    }
}
