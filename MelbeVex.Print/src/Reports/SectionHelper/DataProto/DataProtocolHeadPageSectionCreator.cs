/*
 * Builds the data-protocol header records for one category's report, one ReportDocument.dataProto
 * per printed segment. Each record holds rink settings, entry counts, performance durations, the
 * segment factor and up to five component names and factors. CreateDataProtocols chooses between a
 * per-segment path and a team path. The team path pulls segments from sibling categories of the
 * parent event by category type. Rule and schedule objects come from the two factory properties
 * and are handed back to them after each use, so both properties must be assigned before any
 * record is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Infrastructure.DomainModel.TimeSchedule;
using MelbeVex.Print.Installer;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.DataProto
{
    [OrisCode(PrintTable.Datens1Db)]
    public class DataProtocolHeadPageSectionCreator : IDataProtocolHeadPageSectionCreator
    {
        /// <summary>
        /// Category whose report is being built; its entries supply the entry counts, even when a
        /// team record reads its segment from another category.
        /// </summary>
        private readonly Category _category;

        /// <summary>
        /// Supplies the rule for a segment; every rule obtained here is handed back through Dispose
        /// on this factory once its values have been read.
        /// </summary>
        public ISegmentRuleFactory SegmentRuleFactory { get; set; }

        /// <summary>
        /// Supplies schedule calculators; each one created is handed back through Dispose on this
        /// factory after its last use.
        /// </summary>
        public ISegmentScheduleCalcFactory SegmentScheduleCalcFactory { get; set; }

        public DataProtocolHeadPageSectionCreator(Category category)
        {
            _category = category;
        }

        /// <summary>
        /// Team events take the team path unless the competition type is Interclubpokal2016, which
        /// is printed like an individual event with one record per segment.
        /// </summary>
        public IList<ReportDocument.dataProto> CreateDataProtocols()
        {
            bool isSpecialCategory = _category.ParentEvent.CompetitionSetting.CompetitionType ==
                                     CompetitionType.Interclubpokal2016;
            if (_category.ParentEvent.IsTeamCompetition && !isSpecialCategory)
            {
                return CreateTeamEvent();
            }
            return CreateNonTeamEvent();
        }

        /// <summary>
        /// True when at least one of this category's own segments has the given type; only
        /// _category is checked, not the sibling categories that CreateDataProto reads from.
        /// </summary>
        private bool CategoryHasSegmentType(Segment.Types segmentType)
        {
            return _category.Segments.FirstOrDefault(x => x.SegmentType == segmentType) != null;
        }

        /// <summary>
        /// Builds one team record. The segment is looked up by category type across the whole
        /// parent event, so it is null when no matching category or segment exists, and Event then
        /// stays null.
        /// </summary>
        private ReportDocument.dataProto CreateDataProto(Category.Types catType, Segment.Types segmentType)
        {
            Segment segment = GetSegment(catType, segmentType);

            var result = new ReportDocument.dataProto()
                         {
                             ArenaSize = _category.ParentEvent.CompetitionSetting.RinkSize,
                             IceCond = _category.ParentEvent.CompetitionSetting.IceCondition,
                             NoEntries = _category.Entries.Count.ToString(),
                             NoParti = _category.Entries.Count(x => x.Status != EntryStatus.EntryWithdrawn).ToString(),
                             Event = segment?.Name
                         };
            // Fills names from the looked-up segment; durations and per-discipline factors come
            // from the Set calls below instead of GetComponentFactors.
            GetComponentNames(result, segment);

            // One calculator serves every discipline lookup of this record and is handed back
            // after them.
            ISegmentScheduleCalc scheduleCalc = SegmentScheduleCalcFactory.Create();
            // Any type other than Age_Pairs gets Men, Ladies and Pairs columns, each from that
            // discipline's own segment of the same segment type. Age_Pairs fills only the pairs
            // column. Each Set call overwrites SegmentFac, so the value kept comes from the last
            // call (Pairs or Age_Pairs).
            if (catType != Category.Types.Age_Pairs)
            {
                SetMen(scheduleCalc, result, Category.Types.Men, segmentType);
                SetLady(scheduleCalc, result, Category.Types.Ladies, segmentType);
                SetPair(scheduleCalc, result, Category.Types.Pairs, segmentType);
            }
            else
            {
                SetPair(scheduleCalc, result, Category.Types.Age_Pairs, segmentType);
            }
            SegmentScheduleCalcFactory.Dispose(scheduleCalc);

            return result;
        }

        /// <summary>
        /// Produces one record per segment of this category, in the category's segment order; an
        /// empty segment list gives an empty result.
        /// </summary>
        private List<ReportDocument.dataProto> CreateNonTeamEvent()
        {
            var result = new List<ReportDocument.dataProto>();
            // Created once for the whole loop and handed back after the last segment.
            ISegmentScheduleCalc scheduleCalc = SegmentScheduleCalcFactory.Create();

            foreach (Segment segment in _category.Segments)
            {
                SegmentSchedule schedule = scheduleCalc.CreateTimeSchedule(segment);
                // NoEntries counts every entry, while NoParti leaves out withdrawn ones: 10
                // entries with 2 withdrawn print as 10 and 8.
                var dataProto = new ReportDocument.dataProto()
                                {
                                    Event = segment.Name,
                                    ArenaSize = _category.ParentEvent.CompetitionSetting.RinkSize,
                                    IceCond = _category.ParentEvent.CompetitionSetting.IceCondition,
                                    NoEntries = _category.Entries.Count.ToString(),
                                    NoParti = _category.Entries.Count(x => x.Status != EntryStatus.EntryWithdrawn).ToString(),
                                    Duration = schedule.Performance.ToPrintMinutesSeconds()
                                };
                // Both calls set SegmentFac from the same segment's rule, so their order does not
                // change that value.
                GetComponentNames(dataProto, segment);
                GetComponentFactors(dataProto, segment);
                result.Add(dataProto);
            }
            SegmentScheduleCalcFactory.Dispose(scheduleCalc);
            return result;
        }

        /// <summary>
        /// Segment types are checked in a fixed order (Free, Short, KB, KP), which becomes the
        /// order of the records. Free and Short each yield one Age_Pairs record. KB and KP each
        /// yield a Men record, which also carries Ladies and Pairs columns, followed by an
        /// Age_Pairs record.
        /// </summary>
        private List<ReportDocument.dataProto> CreateTeamEvent()
        {
            var result = new List<ReportDocument.dataProto>();

            if (CategoryHasSegmentType(Segment.Types.Free))
            {
                result.Add(CreateDataProto(Category.Types.Age_Pairs, Segment.Types.Free));
            }

            if (CategoryHasSegmentType(Segment.Types.Short))
            {
                result.Add(CreateDataProto(Category.Types.Age_Pairs, Segment.Types.Short));
            }

            if (CategoryHasSegmentType(Segment.Types.KB))
            {
                result.Add(CreateDataProto(Category.Types.Men, Segment.Types.KB));
                result.Add(CreateDataProto(Category.Types.Age_Pairs, Segment.Types.KB));
            }

            if (CategoryHasSegmentType(Segment.Types.KP))
            {
                result.Add(CreateDataProto(Category.Types.Men, Segment.Types.KP));
                result.Add(CreateDataProto(Category.Types.Age_Pairs, Segment.Types.KP));
            }

            // A category with none of the four types gives an empty list.
            return result;
        }

        /// <summary>
        /// Fills single-discipline factors: the general segment factor and up to five component
        /// factors, placed to line up with the names written by GetComponentNames.
        /// </summary>
        private void GetComponentFactors(ReportDocument.dataProto dataProto, Segment segment)
        {
            ISegmentRule segmentRule = SegmentRuleFactory.FindRuleFrom(segment);
            dataProto.SegmentFac =
                segmentRule.GeneralSegmentFactor.ToFactor();
            SegmentRuleFactory.Dispose(segmentRule);
            IList<decimal?> pcFactors = GetTotalSkatingComponentFactors(segment);

            // ElementAtOrDefault gives null past the end of the list and ?. keeps it null, so a
            // segment with three named components leaves Pc4_Fac and Pc5_Fac null.
            dataProto.Pc1_Fac = pcFactors.ElementAtOrDefault(0)?.ToFactor();
            dataProto.Pc2_Fac = pcFactors.ElementAtOrDefault(1)?.ToFactor();
            dataProto.Pc3_Fac = pcFactors.ElementAtOrDefault(2)?.ToFactor();
            dataProto.Pc4_Fac = pcFactors.ElementAtOrDefault(3)?.ToFactor();
            dataProto.Pc5_Fac = pcFactors.ElementAtOrDefault(4)?.ToFactor();
        }

        /// <summary>
        /// Writes the segment factor and up to five component names into the record.
        /// </summary>
        private void GetComponentNames(ReportDocument.dataProto dataProto, Segment segment)
        {
            ISegmentRule segmentRule = SegmentRuleFactory.FindRuleFrom(segment);
            dataProto.SegmentFac = segmentRule.GeneralSegmentFactor.ToFactor();
            SegmentRuleFactory.Dispose(segmentRule);

            var pcNames = GetComponentNames(segment);
            // Names are packed without gaps. If component 2 has no name but the others do,
            // components 1, 3, 4 and 5 land in Pc1_Name to Pc4_Name, and Pc5_Name stays null.
            dataProto.Pc1_Name = pcNames.ElementAtOrDefault(0);
            dataProto.Pc2_Name = pcNames.ElementAtOrDefault(1);
            dataProto.Pc3_Name = pcNames.ElementAtOrDefault(2);
            dataProto.Pc4_Name = pcNames.ElementAtOrDefault(3);
            dataProto.Pc5_Name = pcNames.ElementAtOrDefault(4);
        }

        /// <summary>
        /// Asks the rule for the names of components 1 to 5 in turn and keeps only non-empty ones,
        /// so the list holds between zero and five names in component order.
        /// </summary>
        private IList<string> GetComponentNames(Segment segment)
        {
            var result = new List<string>();

            ISegmentRule segmentRule = SegmentRuleFactory.FindRuleFrom(segment);
            string segmentComponentName =
                segmentRule.GetSkatingComponentNameFor(SkatingComponent.SkatingComponent1);
            if (!string.IsNullOrEmpty(segmentComponentName))
            {
                result.Add(segmentComponentName);
            }

            segmentComponentName = segmentRule.GetSkatingComponentNameFor(SkatingComponent.SkatingComponent2);
            if (!string.IsNullOrEmpty(segmentComponentName))
            {
                result.Add(segmentComponentName);
            }

            segmentComponentName = segmentRule.GetSkatingComponentNameFor(SkatingComponent.SkatingComponent3);
            if (!string.IsNullOrEmpty(segmentComponentName))
            {
                result.Add(segmentComponentName);
            }

            segmentComponentName = segmentRule.GetSkatingComponentNameFor(SkatingComponent.SkatingComponent4);
            if (!string.IsNullOrEmpty(segmentComponentName))
            {
                result.Add(segmentComponentName);
            }

            segmentComponentName = segmentRule.GetSkatingComponentNameFor(SkatingComponent.SkatingComponent5);
            if (!string.IsNullOrEmpty(segmentComponentName))
            {
                result.Add(segmentComponentName);
            }

            // Every name is read before the rule is handed back to the factory.
            SegmentRuleFactory.Dispose(segmentRule);

            return result;
        }

        /// <summary>
        /// Searches every category of the parent event with the given type, flattening their
        /// segments, and returns the first segment of the given type or null. When several
        /// categories match, the earlier one in the event's order wins.
        /// </summary>
        private Segment GetSegment(Category.Types catTypes, Segment.Types segTypes)
        {
            return
                _category.ParentEvent.Categories.Where(x => x.Type == catTypes)
                    .SelectMany(x => x.Segments)
                    .FirstOrDefault(x => x.SegmentType == segTypes);
        }

        /// <summary>
        /// Applies the same name test as GetComponentNames, so index i here belongs to the
        /// component whose name sits at index i there. A component without a name contributes no
        /// factor.
        /// </summary>
        private IList<decimal?> GetTotalSkatingComponentFactors(Segment segment)
        {
            IList<decimal?> result = new List<decimal?>();
            ISegmentRule segmentRule = SegmentRuleFactory.FindRuleFrom(segment);
            string segmentComponentNameFor = segmentRule.GetSkatingComponentNameFor(SkatingComponent.SkatingComponent1);
            if (!string.IsNullOrEmpty(segmentComponentNameFor))
            {
                result.Add(segmentRule.GetTotalSkatingComponentFactorFor(SkatingComponent.SkatingComponent1));
            }

            segmentComponentNameFor = segmentRule.GetSkatingComponentNameFor(SkatingComponent.SkatingComponent2);
            if (!string.IsNullOrEmpty(segmentComponentNameFor))
            {
                result.Add(segmentRule.GetTotalSkatingComponentFactorFor(SkatingComponent.SkatingComponent2));
            }

            segmentComponentNameFor = segmentRule.GetSkatingComponentNameFor(SkatingComponent.SkatingComponent3);
            if (!string.IsNullOrEmpty(segmentComponentNameFor))
            {
                result.Add(segmentRule.GetTotalSkatingComponentFactorFor(SkatingComponent.SkatingComponent3));
            }

            segmentComponentNameFor = segmentRule.GetSkatingComponentNameFor(SkatingComponent.SkatingComponent4);
            if (!string.IsNullOrEmpty(segmentComponentNameFor))
            {
                result.Add(segmentRule.GetTotalSkatingComponentFactorFor(SkatingComponent.SkatingComponent4));
            }

            segmentComponentNameFor = segmentRule.GetSkatingComponentNameFor(SkatingComponent.SkatingComponent5);
            if (!string.IsNullOrEmpty(segmentComponentNameFor))
            {
                result.Add(segmentRule.GetTotalSkatingComponentFactorFor(SkatingComponent.SkatingComponent5));
            }
            // The rule is handed back only after all five components have been checked.
            SegmentRuleFactory.Dispose(segmentRule);
            return result;
        }

        /// <summary>
        /// Fills the ladies' duration and factor columns from the Ladies-type segment of the given
        /// segment type. SetMen and SetPair follow the same steps with their own target fields.
        /// </summary>
        private void SetLady(ISegmentScheduleCalc segmentScheduleCalc,
            ReportDocument.dataProto dataProto,
            Category.Types categoryType,
            Segment.Types segmentType)
        {
            Segment segment = GetSegment(categoryType, segmentType);

            // The schedule is computed for the sibling category's segment, not for _category's.
            SegmentSchedule schedule = segmentScheduleCalc.CreateTimeSchedule(segment);
            dataProto.DurationLad = schedule.Performance.ToPrintMinutesSeconds();

            ISegmentRule segmentRule = SegmentRuleFactory.FindRuleFrom(segment);
            // Overwrites the SegmentFac written by SetMen; the following SetPair call overwrites
            // it again.
            dataProto.SegmentFac = segmentRule.GeneralSegmentFactor.ToFactor();
            SegmentRuleFactory.Dispose(segmentRule);
            IList<decimal?> pcFactors = GetTotalSkatingComponentFactors(segment);

            dataProto.Pc1_Fac_Lad = pcFactors.ElementAtOrDefault(0)?.ToFactor();
            dataProto.Pc2_Fac_Lad = pcFactors.ElementAtOrDefault(1)?.ToFactor();
            dataProto.Pc3_Fac_Lad = pcFactors.ElementAtOrDefault(2)?.ToFactor();
            dataProto.Pc4_Fac_Lad = pcFactors.ElementAtOrDefault(3)?.ToFactor();
            dataProto.Pc5_Fac_Lad = pcFactors.ElementAtOrDefault(4)?.ToFactor();
        }

        /// <summary>
        /// Fills the men's duration and factor columns from the Men-type segment of the given
        /// segment type. It runs first among the Set calls, so its SegmentFac value never survives.
        /// </summary>
        private void SetMen(ISegmentScheduleCalc segmentScheduleCalc,
            ReportDocument.dataProto dataProto,
            Category.Types categoryType,
            Segment.Types segmentType)
        {
            Segment segment = GetSegment(categoryType, segmentType);
            SegmentSchedule schedule = segmentScheduleCalc.CreateTimeSchedule(segment);
            dataProto.DurationMen = schedule.Performance.ToPrintMinutesSeconds();

            ISegmentRule segmentRule = SegmentRuleFactory.FindRuleFrom(segment);
            dataProto.SegmentFac = segmentRule.GeneralSegmentFactor.ToFactor();
            SegmentRuleFactory.Dispose(segmentRule);
            IList<decimal?> pcFactors = GetTotalSkatingComponentFactors(segment);

            dataProto.Pc1_Fac_Men = pcFactors.ElementAtOrDefault(0)?.ToFactor();
            dataProto.Pc2_Fac_Men = pcFactors.ElementAtOrDefault(1)?.ToFactor();
            dataProto.Pc3_Fac_Men = pcFactors.ElementAtOrDefault(2)?.ToFactor();
            dataProto.Pc4_Fac_Men = pcFactors.ElementAtOrDefault(3)?.ToFactor();
            dataProto.Pc5_Fac_Men = pcFactors.ElementAtOrDefault(4)?.ToFactor();
        }

        /// <summary>
        /// Fills the pairs columns. It is used both as the last column of a full team record and,
        /// with Age_Pairs, as the only discipline column.
        /// </summary>
        private void SetPair(ISegmentScheduleCalc segmentScheduleCalc,
            ReportDocument.dataProto dataProto,
            Category.Types categoryType,
            Segment.Types segmentType)
        {
            Segment segment = GetSegment(categoryType, segmentType);
            SegmentSchedule schedule = segmentScheduleCalc.CreateTimeSchedule(segment);
            dataProto.DurationPai = schedule.Performance.ToPrintMinutesSeconds();

            ISegmentRule segmentRule = SegmentRuleFactory.FindRuleFrom(segment);
            // Being the last Set call, its SegmentFac is the value that stays in the record.
            dataProto.SegmentFac = segmentRule.GeneralSegmentFactor.ToFactor();
            SegmentRuleFactory.Dispose(segmentRule);
            IList<decimal?> pcFactors = GetTotalSkatingComponentFactors(segment);

            // Positions follow the packed factor list, so a segment with four named components
            // leaves Pc5_Fac_Pai null.
            dataProto.Pc1_Fac_Pai = pcFactors.ElementAtOrDefault(0)?.ToFactor();
            dataProto.Pc2_Fac_Pai = pcFactors.ElementAtOrDefault(1)?.ToFactor();
            dataProto.Pc3_Fac_Pai = pcFactors.ElementAtOrDefault(2)?.ToFactor();
            dataProto.Pc4_Fac_Pai = pcFactors.ElementAtOrDefault(3)?.ToFactor();
            dataProto.Pc5_Fac_Pai = pcFactors.ElementAtOrDefault(4)?.ToFactor();
        }
    }
}
