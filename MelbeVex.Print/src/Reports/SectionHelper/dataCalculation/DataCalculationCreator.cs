/*
 * Builds one calculation-setup row per segment of a category. Each row combines event, category
 * and segment data with the factors of the segment's rule and the element checksum. The row under
 * construction is kept in a field that SetEventParameter and SetCategoryParameter write into, so
 * it is created first in each loop pass. The segment rule comes from SegmentRuleFactory and is
 * handed back to it after its values are read. ChecksumCalc, ElementCache and SegmentRuleFactory
 * must be set before CreateCalculationSetupData runs.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Print;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.dataCalculation;

[OrisCode(PrintTable.CALCULATION_SETUP)]
public class DataCalculationCreator : IDataCalculationCreator
{
    private readonly Category _category;
    private dataCalculationSetupDatas? _dataRow;

    public IChecksumCalc ChecksumCalc { get; set; }

    public IElementCache ElementCache { get; set; }

    public ISegmentRuleFactory SegmentRuleFactory { get; set; }

    public DataCalculationCreator(Category category)
    {
        _category = category;
    }

    public IList<dataCalculationSetupDatas> CreateCalculationSetupData()
    {
        var cal = new List<dataCalculationSetupDatas>();

        foreach (var segment in _category.Segments)
        {
            // A fresh row is made for each segment, and the helpers below fill it, so this
            // assignment must come before they are called.
            _dataRow = new dataCalculationSetupDatas();
            SetEventParameter(segment);
            SetCategoryParameter();

            _dataRow.SegmentName = segment.Name;

            _dataRow.Segment_id = segment.Id.ToString();

            _dataRow.StartTime2ndHalf = segment.StartSecondHalf.ToPrintMinutesSeconds();

            // The Isu rule prints as "ISU Rules", and any other rule prints its enum name.
            _dataRow.VerificationRule = segment.VerificationRule == VerificationRule.Isu
                ? "ISU Rules"
                : segment.VerificationRule.ToString();

            var segmentRule = SegmentRuleFactory.FindRuleFrom(segment);

            _dataRow.GeneralSegmentFactor = segmentRule.GeneralSegmentFactor.ToFactor();
            _dataRow.CreditForHighlight = segmentRule.CreditForHighlight.ToFactor();
            _dataRow.GeneralComponentFactor = segmentRule.GeneralComponentFactor.ToFactor();

            // Each of the five component factors is written only when the rule defines that
            // component, and a missing one stays as the new row had it.
            var skatingComponentRules = segmentRule.GetSkatingComponentRules();
            if (skatingComponentRules.ContainsKey(SkatingComponent.SkatingComponent1))
            {
                _dataRow.SkatingSkills = skatingComponentRules[SkatingComponent.SkatingComponent1].Factor.ToFactor();
            }

            if (skatingComponentRules.ContainsKey(SkatingComponent.SkatingComponent2))
            {
                _dataRow.Transistions = skatingComponentRules[SkatingComponent.SkatingComponent2].Factor.ToFactor();

            }

            if (skatingComponentRules.ContainsKey(SkatingComponent.SkatingComponent3))
            {
                _dataRow.Performance = skatingComponentRules[SkatingComponent.SkatingComponent3].Factor.ToFactor();
            }

            if (skatingComponentRules.ContainsKey(SkatingComponent.SkatingComponent4))
            {
                _dataRow.Composition = skatingComponentRules[SkatingComponent.SkatingComponent4].Factor.ToFactor();
            }

            if (skatingComponentRules.ContainsKey(SkatingComponent.SkatingComponent5))
            {
                _dataRow.InterpretationOfMusic = skatingComponentRules[SkatingComponent.SkatingComponent5].Factor.ToFactor();
            }

            _dataRow.CheckSumElemTable = ChecksumCalc.GetElementChecksum(segment.GetElementGroup());

            _dataRow.ProgramTime = segment.SegmentSchedule.Performance.ToPrintMinutesSeconds();
            // Only hydration time is appended to the performance time, separated by tabs. Any
            // other additional-time value leaves ProgramTime unchanged.
            if (segmentRule.AdditionalTime == Infrastructure.Common.AdditionalTime.HydrationTime)
            {
                _dataRow.ProgramTime += "\t\t" + segmentRule.AdditionalTime.GetDescriptionValue();
            }

            // The rule is released only after all its values, including AdditionalTime above, have
            // been read.
            SegmentRuleFactory.Dispose(segmentRule);
            _dataRow.yn_pattern = segment.IsPatternDanceSegment() ? "y" : "n";
            cal.Add(_dataRow);
            
        }

        return cal;
    }

    /// <summary>
    /// Male and female both map to Singles, the other listed types map to their display names, and
    /// an unlisted type gives an empty string.
    /// </summary>
    private static string GetCategoryType(Category.Types categoryType)
    {
        switch (categoryType)
        {
            case Category.Types.Male:
            case Category.Types.Female:
                return "Singles";
            case Category.Types.Pair:
                return "Pairs";
            case Category.Types.IceDance:
                return "Ice Dance";
            case Category.Types.SoloIceDance:
                return "Solo Ice Dance";
            case Category.Types.SynchronizedSkating:
                return "Synchronized Skating";
            case Category.Types.UsSingles:
                return "LANROTRO Singles";
            case Category.Types.UsCouples:
                return "LANROTRO Couples";
            case Category.Types.UsTeams:
                return "LANROTRO Teams";
        }

        return string.Empty;
    }

    private void SetCategoryParameter()
    {
        _dataRow.CategoryName = _category.Name;
        _dataRow.CategoryType = GetCategoryType(_category.Type);
        _dataRow.Gender = _category.GetEventGender().ToString();
        _dataRow.Level = _category.Level.GetDescriptionValue();
    }

    private void SetEventParameter(Segment segment)
    {
        // The version comes from the file version info of the running assembly, keeping only the
        // part before '+'. For example, "1.2.3+abc" gives "1.2.3", and a null ProductVersion gives
        // null.
        var fvi = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);

        _dataRow.SoftwareVersion = fvi.ProductVersion?.Split('+').FirstOrDefault();
        _dataRow.ElmXmlVersion = ElementCache.GetElementVersion();
        _dataRow.SysElmVersion = ElementCache.GetSynchronizedElementVersion();
        // A missing competition setting leaves CompetitionType and TrimmedMean null through the
        // null-conditional access.
        _dataRow.CompetitionType = _category.ParentEvent.CompetitionSetting?.CompetitionType.GetDescriptionValue();
        _dataRow.Calculation = "ISU Judging System";
        _dataRow.TrimmedMean = _category.ParentEvent.CompetitionSetting?.TrimmedMean.GetDescriptionValue();
        _dataRow.VerficiationRulesSeason = segment.ValidationYear.GetDescriptionValue();
    }
}
