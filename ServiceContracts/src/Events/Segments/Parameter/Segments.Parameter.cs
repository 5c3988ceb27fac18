using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Xml;
using System.Xml.Serialization;
using ServiceContracts.Settings;
using ServiceContracts.Validator;

namespace ServiceContracts.Events.Segments.Parameter;

public class EditSegmentParameterRequest : Request
{
    public int SegmentId { get; set; }
}

public class EditSegmentParameterResponse : Response
{
    public SegmentDetailDto? Detail { get; set; }
}

public class ResetSegmentParameterRequest : Request
{
    public int SegmentId { get; set; }
}

public class ResetSegmentParameterResponse : Response
{
    public SegmentDetailDto? Detail { get; set; }
}

/// <summary>
/// XML shape of a segment's settings; Order values fix element sequence, so renumbering changes the
/// file layout that imports expect.
/// </summary>
[XmlType("Segment")]
[Serializable]
public class SegmentParameterDto : Identifier // Name in DB: SystemValueSet
{
    /// <summary>
    /// Order numbers here run 1 to 19 across the class and must stay unique for XmlSerializer.
    /// </summary>
    [XmlElement(Order = 3)] public AdditionalTimeDto? AdditionalTime { get; set; }

    [XmlArray("ComponentFactors", Order = 15)]
    [XmlArrayItem("ComponentFactor")]
    public List<ComponentFactorDto> ComponentFactors { get; set; } = null!;

    [XmlElement(Order = 4)] public decimal CreditForHighlight { get; set; }

    /// <summary>
    /// ValidationName will be searched in customized validations, not their Targets
    /// </summary>
    [XmlElement("CustomVerificationName", Order = 18)]
    public virtual string CustomValidationName { get; set; } = null!;

    /// <summary>
    /// [XmlIgnore] so the validations are deserialized in localization.json based on localized select lists.
    /// In some cases the system configuration defines addional validations that are not in localization.json and not editable.
    /// </summary>
    [XmlIgnore]
    public virtual IList<ValidationDto>? CustomValidations { get; set; }

    [XmlArray("DeductionFactors", Order = 16)]
    [XmlArrayItem("DeductionFactor")]
    public List<DeductionFactorDto> DeductionFactors { get; set; } = null!;

    [XmlElement(Order = 5)] public decimal GeneralComponentFactor { get; set; }
    [XmlElement(Order = 6)] public decimal GeneralSegmentFactor { get; set; }

    /// <summary>
    /// Not serialized in order to find translated values in select lists at import
    /// </summary>
    [XmlIgnore]
    public bool IsCustom { get; set; } // Name in DB: CustomLevel

    [XmlElement(Order = 1)] public string Name { get; set; } = null!;

    /// <summary>
    /// TimeSpan is not written directly; PerformanceTimeSerialized carries it to XML instead.
    /// </summary>
    [XmlIgnore] public TimeSpan? PerformanceTime { get; set; } // Name in DB: PerformanceTime as String in HH:mm:ss

    /// <summary>
    /// Hidden from designers and IntelliSense because it exists only for XmlSerializer.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [XmlElement("PerformanceTime", Order = 8)]
    public string PerformanceTimeSerialized
    {
        // A null PerformanceTime is written as the zero duration, so null and zero look the same
        // once serialized.
        get => XmlConvert.ToString(PerformanceTime!.GetValueOrDefault());
        // Empty or missing text reads back as TimeSpan.Zero, not null; malformed text throws from
        // XmlConvert.ToTimeSpan.
        set => PerformanceTime = string.IsNullOrEmpty(value) ? TimeSpan.Zero : XmlConvert.ToTimeSpan(value);
    }

    [XmlElement(Order = 7)] public PriorityDto Priority { get; set; }
    [XmlElement(Order = 12)] public decimal RepetitionFactor { get; set; }
    [XmlElement(Order = 13)] public decimal SequenceFactor { get; set; }

    [XmlElement(Order = 2)] public string ShortName { get; set; } = null!;

    [XmlIgnore] public TimeSpan? StartSecondHalf { get; set; } // Name in DB: StartSecondHalf as String in HH:mm:ss 

    [System.ComponentModel.Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [XmlElement("StartSecondHalf", Order = 9)]
    public string StartSecondHalfSerialized
    {
        // Same rule as PerformanceTimeSerialized: null becomes zero on write.
        get => XmlConvert.ToString(StartSecondHalf!.GetValueOrDefault());
        // An empty element restores zero, so a round trip never yields null.
        set => StartSecondHalf = string.IsNullOrEmpty(value) ? TimeSpan.Zero : XmlConvert.ToTimeSpan(value);
    }

    /// <summary>
    /// ValidationName will be searched in default validations, not their Targets
    /// </summary>
    [XmlElement("VerificationByName", Order = 19)]
    public virtual string ValidationName { get; set; } = null!;

    /// <summary>
    /// [XmlIgnore] so the validations are deserialized in localization.json based on localized select lists.
    /// </summary>
    [XmlIgnore]
    public virtual IList<string>? Validations { get; set; }


    [XmlElement(Order = 14)] public bool VarietyBonus { get; set; }

    [XmlElement(Order = 17)] public virtual VerificationRuleDto? VerificationRule { get; set; }

    [XmlIgnore] public TimeSpan? WarmupGroup { get; set; } // Name in DB: WarmupGroup as String in HH:mm:ss

    [System.ComponentModel.Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [XmlElement("WarmupGroup", Order = 10)]
    public string WarmupGroupSerialized
    {
        // Null WarmupGroup serializes as the zero duration.
        get => XmlConvert.ToString(WarmupGroup!.GetValueOrDefault());
        set => WarmupGroup = string.IsNullOrEmpty(value) ? TimeSpan.Zero : XmlConvert.ToTimeSpan(value);
    }

    /// <summary>
    /// int.MaxValue marks "no limit"; with DefaultValue the element is omitted when the value
    /// equals it, and the initializer restores it on read.
    /// </summary>
    [XmlElement(Order = 11)]
    [DefaultValue(int.MaxValue)]
    public int SecondHalfBonusJumpCount { get; set; } = int.MaxValue;
}
