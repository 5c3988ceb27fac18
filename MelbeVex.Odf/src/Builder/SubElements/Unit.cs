/*
 * Builds ODF schedule units from segments, either one unit for a single segment or one per segment
 * of an event's competition setting. CreateResultFor fills codes, status, venue, dates and the
 * medal flag. It takes a common-codes instance and a schedule calculator from their factories and
 * hands each back through Dispose. The modification indicator given to the constructor is written
 * only for schedule update messages.
 */
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using MelbeVex.Infrastructure.CommonCodes;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.TimeSchedule;
using MelbeVex.Odf.Builder.Helper;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Odf.Schema;
using MelbeVex.Odf.OdfHandling;

namespace MelbeVex.Odf.Builder.SubElements.Units {
    public class Unit : IUnit {
        /// <summary>
        /// Fixed at construction; the one-argument constructor uses U.
        /// </summary>
        private readonly ModificationIndicatorType _modificationIndicator;
        private readonly OdfMessageParameter _odfMessageParameter;
        public ICommonCodesFactory CommonCodesFactory { get; set; }

        public IMapper Mapper { get; set; }

        public IOdfDateTimeFormatter OdfDateTimeFormatter { get; set; }

        public IResultSystemCode ResultSystemCode { get; set; }
        public ISegmentScheduleCalcFactory SegmentScheduleCalcFactory { get; set; }

        public Unit(OdfMessageParameter odfMessageParameter) {
            _odfMessageParameter = odfMessageParameter;
            _modificationIndicator = ModificationIndicatorType.U;
        }

        public Unit(OdfMessageParameter odfMessageParameter, ModificationIndicatorType modificationIndicator) {
            _odfMessageParameter = odfMessageParameter;
            _modificationIndicator = modificationIndicator;
        }

        public IList<scheduleUnitType> CreateUnitsFor(Segment segment) {
            return new List<scheduleUnitType> { CreateResultFor(segment) };
        }

        /// <summary>
        /// OrderBy is stable, so segments with equal start times keep the GetAllSegments order, and
        /// a null StartTime sorts before any value.
        /// </summary>
        public IList<scheduleUnitType> CreateUnitsFor(CompetitionEvent competitionEvent) {
            return competitionEvent.CompetitionSetting.GetAllSegments()
                .OrderBy(x => x.StartTime)
                .Select(CreateResultFor).ToList();
        }

        private scheduleUnitType CreateResultFor(Segment segment) {
            var category = segment.ParentCategory;
            var competitionEvent = segment.ParentCategory.ParentEvent;
            // Codes depend on the competition type; this instance is handed back to the factory
            // just before returning.
            var commonCodes = CommonCodesFactory.CreateCommonCodes(competitionEvent.CompetitionSetting.CompetitionType);

            // A segment without StartTime gets default(DateTime) formatted as its StartDate.
            // SessionCode is "FSK" followed by the formatted session number.
            var scheduleUnit = new scheduleUnitType {
                PhaseType = "3",
                Code = ResultSystemCode.GetFrom(segment, false),
                ScheduleStatus = Mapper.Map<scheduleStatusType>(segment.SegmentStatus),
                Location = commonCodes.GetLocationCode(),
                Venue = competitionEvent.CompetitionSetting.Odf?.VenueCode,
                VenueDescription = new venueDescriptionType {
                    VenueName = commonCodes.GetVenueName(),
                    LocationName = commonCodes.GetLocationName()
                },
                StartDate = OdfDateTimeFormatter.GetOdfDateTimeWithOffset(segment.StartTime.GetValueOrDefault()),
                StartDateSpecified = true,
                SessionCode = $"FSK{segment.SessionNumber.ToOdfSessionNumber()}",
                UnitNum = null
            };
            // The calculator is only needed for the computed schedule, so it is returned to the
            // factory right after CreateTimeSchedule.
            var segmentScheduleCalc = SegmentScheduleCalcFactory.Create();
            SegmentSchedule segmentSchedule = segmentScheduleCalc.CreateTimeSchedule(segment);
            SegmentScheduleCalcFactory.Dispose(segmentScheduleCalc);
            // ActualStartDate is emitted only once the segment has an actual start time; the
            // Specified flag makes the serializer write it.
            if (segment.ActualStartTime != null) {
                scheduleUnit.ActualStartDate = OdfDateTimeFormatter.GetOdfDateTimeWithOffset(segment.ActualStartTime.GetValueOrDefault());
                scheduleUnit.ActualStartDateSpecified = true;
            }

            // EndDate comes from the computed schedule, not from the segment itself, and is left
            // out when that schedule has no end time.
            if (segmentSchedule.EndTime != null) {
                scheduleUnit.EndDate = OdfDateTimeFormatter.GetOdfDateTimeWithOffset(segmentSchedule.EndTime.GetValueOrDefault());
                scheduleUnit.EndDateSpecified = true;
            }
            // The medal flag marks the unit that ends the category, or the last segment of a team
            // competition; either condition is enough.
            if (category.IsLastSegment(segment) || competitionEvent.IsTeamCompetitionLastSegment(segment)) {
                scheduleUnit.Medal = unitMedalType.Item1;
                scheduleUnit.MedalSpecified = true;
            }

            // The English item name uses the same result system code as the unit Code, so both
            // name the same unit.
            scheduleUnit.ItemName = new[] {
                new itemNameType {
                    Language = "ENG",
                    Value = commonCodes.GetEventUnitName(competitionEvent, ResultSystemCode.GetFrom(segment, false))
                }
            };

            // On schedule updates the indicator value is mapped and flagged as specified.
            if (_odfMessageParameter.MessageType == documentTypeType.DT_SCHEDULE_UPDATE) {
                scheduleUnit.ModificationIndicator = Mapper.Map<modificationIndicatorType>(_modificationIndicator);
                scheduleUnit.ModificationIndicatorSpecified = true;
            }
            CommonCodesFactory.Dispose(commonCodes);

            return scheduleUnit;
        }

    }
}
