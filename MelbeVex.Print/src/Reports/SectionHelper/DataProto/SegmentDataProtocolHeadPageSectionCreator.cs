/*
 * Builds the one head-page row of a segment's data protocol printout from the segment, its parent
 * category and event settings, its computed time schedule and its scoring rule.
 * CreateDataProtocols gets a schedule calculator from SegmentScheduleCalcFactory, fills the row,
 * then adds component names and factors, with each helper looking up the rule through
 * SegmentRuleFactory and handing it back with Dispose. Both factory properties are used without
 * null checks, so they must be set before CreateDataProtocols runs. Names and factors are gathered
 * only for components that have a name, which keeps the two lists aligned by position.
 */
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Infrastructure.DomainModel.TimeSchedule;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.DataProto;

//Section data registration
[OrisCode(PrintTable.DataProtocolHeadPageSectionData)]
public class SegmentDataProtocolHeadPageSectionCreator : IDataProtocolHeadPageSectionCreator
{
    #region Fields declaration

    /// <summary>
    /// Segment to print, fixed at construction; every method here reads it or its parent category
    /// and event.
    /// </summary>
    private readonly Segment _segment;

    #endregion

    #region Properties declaration

    /// <summary>
    /// Each FindRuleFrom call in this class is paired with a Dispose call on this factory before
    /// the method returns.
    /// </summary>
    public ISegmentRuleFactory SegmentRuleFactory { get; set; }
    public ISegmentScheduleCalcFactory SegmentScheduleCalcFactory { get; set; }

    #endregion

    #region Constructors declaration
    public SegmentDataProtocolHeadPageSectionCreator(Segment segment)
    {
        _segment = segment;
    }
    #endregion

    #region Methods declaration
    /// <summary>
    /// The returned list always holds exactly one row, built by the non-team path.
    /// </summary>
    public IList<dataProto> CreateDataProtocols()
    {
        return CreateNonTeamEvent();
    }

    private List<dataProto> CreateNonTeamEvent()
    {
        var res = new List<dataProto>();
        // The calculator is handed back to the factory only after the row has been built from its
        // schedule.
        var calc = SegmentScheduleCalcFactory.Create();
        SegmentSchedule schedule = calc.CreateTimeSchedule(_segment);

        // NoEntries counts every entry in the category, while NoParti leaves out cancelled ones;
        // 12 entries with 2 cancelled print as "12" and "10".
        var dataProto = new dataProto
                        {
                            Event = _segment.Name,
                            ArenaSize = _segment.ParentCategory.ParentEvent.CompetitionSetting.RinkSize,
                            IceCond = _segment.ParentCategory.ParentEvent.CompetitionSetting.IceCondition,
                            NoEntries = _segment.ParentCategory.Entries.Count.ToString(),
                            NoParti = _segment.ParentCategory.Entries.Count(x => x.Status != EntryStatus.Cancelled).ToString(),
                            Duration = schedule.Performance.ToPrintMinutesSeconds()
                        };


        // Both helpers assign SegmentFac from the same rule, so their order does not change the
        // result.
        GetComponentNames(dataProto, _segment);
        GetComponentFactors(dataProto, _segment);


        res.Add(dataProto);
        SegmentScheduleCalcFactory.Dispose(calc);
        return res;
    }

    private void GetComponentFactors(dataProto dataProto, Segment segment)
    {
        var segRule = SegmentRuleFactory.FindRuleFrom(segment);
        dataProto.SegmentFac = segRule.GeneralSegmentFactor.ToFactor();
        SegmentRuleFactory.Dispose(segRule);
        var facs = GetTotalSkatingComponentFactors(segment);
        // ElementAtOrDefault yields null past the list's end and ?. keeps that slot null; with
        // three named components, Pc4_Fac and Pc5_Fac stay null. A factor the rule returns as null
        // also stays null.
        dataProto.Pc1_Fac = facs.ElementAtOrDefault(0)?.ToFactor();
        dataProto.Pc2_Fac = facs.ElementAtOrDefault(1)?.ToFactor();
        dataProto.Pc3_Fac = facs.ElementAtOrDefault(2)?.ToFactor();
        dataProto.Pc4_Fac = facs.ElementAtOrDefault(3)?.ToFactor();
        dataProto.Pc5_Fac = facs.ElementAtOrDefault(4)?.ToFactor();
    }

    private void GetComponentNames(dataProto dataProto, Segment segment)
    {
        //find rule components for segment
        var segRule = SegmentRuleFactory.FindRuleFrom(segment);

        //fetch factors for segment
        dataProto.SegmentFac = segRule.GeneralSegmentFactor.ToFactor();
        SegmentRuleFactory.Dispose(segRule);
        // The overload taking only a segment returns names already filtered to the components that
        // are set.
        var compNames = GetComponentNames(segment);

        //assign component names to dataProto
        dataProto.Pc1_Name = compNames.ElementAtOrDefault(0);
        dataProto.Pc2_Name = compNames.ElementAtOrDefault(1);
        dataProto.Pc3_Name = compNames.ElementAtOrDefault(2);
        // Unnamed components are skipped, not left as gaps, so later names move down: with names
        // only for components 1, 2 and 4, Pc3_Name holds component 4's name and Pc4_Name is null.
        dataProto.Pc4_Name = compNames.ElementAtOrDefault(3);
        dataProto.Pc5_Name = compNames.ElementAtOrDefault(4);
    }

    private IList<string> GetComponentNames(Segment segment)
    {
        var names = new List<string>();

        //find rule components for segment
        var segRule = SegmentRuleFactory.FindRuleFrom(segment);

        //fetch component names, but only those which are set
        var skCompName = segRule.GetSkatingComponentNameFor(SkatingComponent.SkatingComponent1);
        // Null or empty names are dropped; this test matches the one in
        // GetTotalSkatingComponentFactors.
        if (!string.IsNullOrEmpty(skCompName))
        {
            names.Add(skCompName);
        }

        skCompName = segRule.GetSkatingComponentNameFor(SkatingComponent.SkatingComponent2);
        if (!string.IsNullOrEmpty(skCompName))
        {
            names.Add(skCompName);
        }

        skCompName = segRule.GetSkatingComponentNameFor(SkatingComponent.SkatingComponent3);
        if (!string.IsNullOrEmpty(skCompName))
        {
            names.Add(skCompName);
        }

        skCompName = segRule.GetSkatingComponentNameFor(SkatingComponent.SkatingComponent4);
        if (!string.IsNullOrEmpty(skCompName))
        {
            names.Add(skCompName);
        }

        skCompName = segRule.GetSkatingComponentNameFor(SkatingComponent.SkatingComponent5);
        if (!string.IsNullOrEmpty(skCompName))
        {
            names.Add(skCompName);
        }

        SegmentRuleFactory.Dispose(segRule);
        return names;
    }

    /// <summary>
    /// A factor is added only when its component's name is set, so index i here matches index i of
    /// the names list and Pc1_Fac pairs with Pc1_Name. The factor itself may still be null.
    /// </summary>
    private IList<decimal?> GetTotalSkatingComponentFactors(Segment segment)
    {
        var components = new List<decimal?>();

        //find rule components for segment
        var segRule = SegmentRuleFactory.FindRuleFrom(segment);

        //fetch total skating component factors, but only those which are set
        if (!string.IsNullOrEmpty(segRule.GetSkatingComponentNameFor(SkatingComponent.SkatingComponent1)))
        {
            components.Add(segRule.GetTotalSkatingComponentFactorFor(SkatingComponent.SkatingComponent1));
        }
        if (!string.IsNullOrEmpty(segRule.GetSkatingComponentNameFor(SkatingComponent.SkatingComponent2)))
        {
            components.Add(segRule.GetTotalSkatingComponentFactorFor(SkatingComponent.SkatingComponent2));
        }
        if (!string.IsNullOrEmpty(segRule.GetSkatingComponentNameFor(SkatingComponent.SkatingComponent3)))
        {
            components.Add(segRule.GetTotalSkatingComponentFactorFor(SkatingComponent.SkatingComponent3));
        }
        if (!string.IsNullOrEmpty(segRule.GetSkatingComponentNameFor(SkatingComponent.SkatingComponent4)))
        {
            components.Add(segRule.GetTotalSkatingComponentFactorFor(SkatingComponent.SkatingComponent4));
        }
        if (!string.IsNullOrEmpty(segRule.GetSkatingComponentNameFor(SkatingComponent.SkatingComponent5)))
        {
            components.Add(segRule.GetTotalSkatingComponentFactorFor(SkatingComponent.SkatingComponent5));
        }

        // The rule goes back to the factory once all five components have been read.
        SegmentRuleFactory.Dispose(segRule);
        return components;
    }

    #endregion



}
