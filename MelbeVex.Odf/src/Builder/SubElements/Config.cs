/*
 * Builds the ODF config block for one segment: a single configType whose unit code comes from the
 * result system code. It holds a judge-count item, then qualification items, then a start-list
 * timeline derived from the computed segment schedule. The start list comes from walking the
 * schedule entries in order and emitting warm-up, resurfacing and group items. Three counters and
 * a flag, held in fields, are shared by the Add helpers during that walk. GetStartList resets that
 * state at the start of each call, so the helpers only make sense inside it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.TimeSchedule;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder.SubElements
{
    public class Config : IConfig
    {
        /// <summary>
        /// Running number given to every start-list item (groups, warm-ups and resurfacings alike)
        /// and passed as the third constructor argument; reset to 1 in GetStartList.
        /// </summary>
        private int _counter;
        /// <summary>
        /// True when the next competitor entry must open a new group; set after a warm-up or
        /// resurfacing and cleared once a group is opened.
        /// </summary>
        private bool _firstCompetitorInGroup;
        private int _iceResurfacingCounter;
        private int _warmupCounter;

        public IResultSystemCode ResultSystemCode { get; set; }
        public ISegmentScheduleCalcFactory SegmentScheduleCalcFactory { get; set; }

        public IExtendedConfigQualification ExtendedConfigQualification { get; set; }

        public configType[] CreateConfigFor(Segment segment)
        {
            List<configType> result = new List<configType>();

            configType configType = new configType();
            List<extendedConfigType> extedConfigTypes = new List<extendedConfigType>();

            configType.Unit = ResultSystemCode.GetFrom(segment, Level.Segment);
            // Items appear in ExtendedConfig in this order: judge count, qualification items, then
            // the start list.
            extedConfigTypes.Add(GetNumberJudges(segment));
            extedConfigTypes.AddRange(ExtendedConfigQualification.GetQualificationConfig(segment));
            extedConfigTypes.AddRange(GetStartList(segment));

            configType.ExtendedConfig = extedConfigTypes.ToArray();

            result.Add(configType);

            return result.ToArray(); ;
        }

        private extendedConfigType AddGroup(TimeEntry timeEntry)
        {
            // The group number comes from the entry's WarmupGroup, while the running _counter
            // sequences it among all start-list items.
            extendedConfigType result = new extendedConfigType("STARTLIST", "GROUP", _counter.ToString(), timeEntry.WarmupGroup.ToString());
            result.ExtendedConfigItem = GetStartEnd(timeEntry);
            _counter += 1;
            _firstCompetitorInGroup = false;
            return result;
        }

        private extendedConfigType AddResurfacing(TimeEntry timeEntry)
        {
            extendedConfigType result = new extendedConfigType("STARTLIST", "RESURFACING", _counter.ToString(), _iceResurfacingCounter.ToString());
            _iceResurfacingCounter += 1;
            _counter += 1;
            // Resurfacings are numbered separately by _iceResurfacingCounter; setting the flag
            // makes the next competitor open a new group.
            _firstCompetitorInGroup = true;
            result.ExtendedConfigItem = GetStartEnd(timeEntry);
            return result;
        }

        private extendedConfigType AddWarmUp(TimeEntry timeEntryDto)
        {
            extendedConfigType result = new extendedConfigType("STARTLIST", "WARMUP", _counter.ToString(), _warmupCounter.ToString());
            _warmupCounter += 1;
            _counter += 1;
            // Warm-ups are numbered by _warmupCounter, and the next competitor after one always
            // opens a new group.
            _firstCompetitorInGroup = true;
            result.ExtendedConfigItem = GetStartEnd(timeEntryDto);
            return result;
        }

        /// <summary>
        /// Moves a group's END to the end of the latest competitor, so a group spans from its first
        /// competitor's start to its last competitor's end. Index 1 is END because GetStartEnd
        /// builds START first.
        /// </summary>
        private static void ChangeEndTime(extendedConfigType groupItem, TimeEntry timeEntry)
        {
            // ExtendedConfigItem contains two extensionTypes: START and END
            groupItem.ExtendedConfigItem[1].Value = $"{timeEntry.End:H:mm:ss}";
        }

        private static extendedConfigType GetNumberJudges(Segment segment)
        {
            if (segment?.Officials == null)
            {
                return null;
            }

           // A judge count of zero or less from the officials falls back to the configured
           // NumberOfJudges. Referees are added on top, or one if none are found. E.g. 0 derived
           // judges, NumberOfJudges 9 and no referees gives 10; with 2 referees it gives 11.
           int numberJudges = segment.GetNumberOfJudges();
            if(numberJudges <= 0)
            {
                numberJudges = segment.NumberOfJudges;
            }

            int numberReferees = segment.GetNumberOfReferees();
            numberJudges += numberReferees > 0 ? numberReferees : 1;

            return new extendedConfigType("EC", "JUDGES", numberJudges.ToString());
        }

        private static extensionType[] GetStartEnd(TimeEntry timeEntryDto)
        {
            // Times use the H:mm:ss format, a 24-hour clock without a leading zero, e.g. 9:05:00
            // or 14:30:00.
            extensionType[] result = new [] { new extensionType("START", $"{timeEntryDto.Start:H:mm:ss}"),
                new extensionType("END", $"{timeEntryDto.End:H:mm:ss}")};
            return result;
        }

        private IEnumerable<extendedConfigType> GetStartList(Segment segment)
        {
            List<extendedConfigType> result = [];

            // The calculator is handed back to the factory for disposal once the schedule has been
            // computed; only the returned schedule is used afterwards.
            ISegmentScheduleCalc segmentScheduleCalc = SegmentScheduleCalcFactory.Create();
            SegmentSchedule schedule = segmentScheduleCalc.CreateTimeSchedule(segment);
            SegmentScheduleCalcFactory.Dispose(segmentScheduleCalc);

            // THe default competition starts with 1
            _counter = 1;
            _warmupCounter = 1;
            _iceResurfacingCounter = 1;

            // Holds the group currently being extended. The flag starts true, so the first
            // competitor always opens a group before ChangeEndTime can use this.
            extendedConfigType firstGroupItem = null;
            _firstCompetitorInGroup = true;

            if (schedule.Times != null)
            {
                foreach (TimeEntry timeEntry in schedule.Times)
                {
                    // E.g. Warmup, Competitor, Competitor, IceResurfacing, Competitor emits WARMUP
                    // (counter 1) and GROUP (counter 2), whose END moves to the second
                    // competitor's end. It then emits RESURFACING (counter 3, resurfacing 1) and
                    // GROUP (counter 4). Other entry types are ignored.
                    switch (timeEntry.Type)
                    {
                        case TimeEntry.Types.Competitor:
                            if (_firstCompetitorInGroup)
                            {
                                firstGroupItem = AddGroup(timeEntry);
                                result.Add(firstGroupItem);
                            }
                            else
                            {
                                ChangeEndTime(firstGroupItem, timeEntry);
                            }
                            break;
                        case TimeEntry.Types.IceResurfacing:
                            result.Add(AddResurfacing(timeEntry));
                            break;
                        case TimeEntry.Types.Warmup:
                            result.Add(AddWarmUp(timeEntry));
                            break;
                    }
                }
            }
            return result;
        }
    }
}
