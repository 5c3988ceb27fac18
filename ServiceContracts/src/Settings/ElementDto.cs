/*
 * Element definition for the settings service, with abbreviation, base values, ten Goe values,
 * group, type, sort code and localized names. It derives from Identifier, so two elements are
 * equal only when both are ElementDto and share an Id. Data annotations check it: the Abbreviation
 * and the plus and minus one steps are required, and the sign pattern on every Goe property
 * rejects a leading minus, so the minus values are stored as positive magnitudes.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using ServiceContracts.Names;

namespace ServiceContracts.Settings
{
  public class ElementDto : Identifier
  {
    /// <summary>
    /// Names starts as an empty list so callers can add to it at once; DifficultyCombinations gets
    /// no list here and stays null until it is set.
    /// </summary>
    public ElementDto() : base()
    {
      Names = new List<GetNameEntry>();
    }

    #region Properties

    [Required(ErrorMessage = "An Abbreviation for an Element is Required.")]
    public string Abbreviation { get; set; }

    [Required(ErrorMessage = "All Elements need a BaseValue")]
    public decimal BaseValue { get; set; }

    public decimal BaseValueCalc { get; set; }

    public IList<DifficultyCombinationDto> DifficultyCombinations { get; set; }

    /// <summary>
    /// The pattern allows an optional plus, digits, and an optional dot followed by digits, so a
    /// text form of 0.5 or +1 passes and -0.5 fails; the minus is already in the property name, so
    /// store the magnitude here.
    /// </summary>
    [RegularExpression(@"^[+]?\d+([.]\d+)?$", ErrorMessage = "Negating a negative value would be positive. So GoeMinus needs to be a positive number because the minus is already in the name.")]
    public decimal GoeMinusFive { get; set; }

    [RegularExpression(@"^[+]?\d+([.]\d+)?$", ErrorMessage = "Negating a negative value would be positive. So GoeMinus needs to be a positive number because the minus is already in the name.")]
    public decimal GoeMinusFour { get; set; }

    /// <summary>
    /// Together with GoePlusOne, this is one of the two Goe steps marked Required; the others carry
    /// only the sign pattern.
    /// </summary>
    [Required(ErrorMessage = "Include at least the One Goe Values")]
    [RegularExpression(@"^[+]?\d+([.]\d+)?$", ErrorMessage = "Negating a negative value would be positive. So GoeMinus needs to be a positive number because the minus is already in the name.")]
    public decimal GoeMinusOne { get; set; }

    [RegularExpression(@"^[+]?\d+([.]\d+)?$", ErrorMessage = "Negating a negative value would be positive. So GoeMinus needs to be a positive number because the minus is already in the name.")]
    public decimal GoeMinusThree { get; set; }

    [RegularExpression(@"^[+]?\d+([.]\d+)?$", ErrorMessage = "Negating a negative value would be positive. So GoeMinus needs to be a positive number because the minus is already in the name.")]
    public decimal GoeMinusTwo { get; set; }

    /// <summary>
    /// The plus side uses the same pattern as the minus side, so every Goe value is held as a
    /// non-negative number.
    /// </summary>
    [RegularExpression(@"^[+]?\d+([.]\d+)?$", ErrorMessage = "Only Positive Goe Values")]
    public decimal GoePlusFive { get; set; }

    [RegularExpression(@"^[+]?\d+([.]\d+)?$", ErrorMessage = "Only Positive Goe Values")]
    public decimal GoePlusFour { get; set; }

    [Required(ErrorMessage = "Include at least the One Goe Values")]
    [RegularExpression(@"^[+]?\d+([.]\d+)?$", ErrorMessage = "Only Positive Goe Values")]
    public decimal GoePlusOne { get; set; }

    [RegularExpression(@"^[+]?\d+([.]\d+)?$", ErrorMessage = "Only Positive Goe Values")]
    public decimal GoePlusThree { get; set; }

    [RegularExpression(@"^[+]?\d+([.]\d+)?$", ErrorMessage = "Only Positive Goe Values")]
    public decimal GoePlusTwo { get; set; }

    public ElementGroupDto Group { get; set; }

    public IList<GetNameEntry> Names { get; set; }

    public SkatingElementTypeDto SkatingElementTypes { get; set; }

    public string SortCode { get; set; }
    public ElementTypeDto Type { get; set; }

    #endregion // Properties
  }
}
