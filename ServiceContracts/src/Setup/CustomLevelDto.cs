/*
 * Custom level definition that XmlSerializer writes under the element name CustomDifficulty. The
 * XmlElement Order values fix the element sequence as Name, ShortName, RscCode and MapIndex,
 * followed by the three flags: fall deduction, disable fall and bonus option.
 */
using System.Xml.Serialization;

namespace ServiceContracts.Setup
{
  [System.Serializable]
  [XmlType("CustomDifficulty")]
  public class CustomLevelDto
  {
    #region Properties

    [XmlElement(Order = 5)]
    public bool CalculateFallDeduction { get; set; }

    [XmlElement(Order = 6)]
    public bool DisableFallInDeduction { get; set; }
    
    [XmlElement(Order = 4)]
    public string MapIndex { get; set; }
    
    [XmlElement(Order = 1)]
    public string Name { get; set; }
    
    [XmlElement(Order = 3)]
    public string RscCode { get; set; }
    
    [XmlElement(Order = 2)]
    public string ShortName { get; set; }
    
    [XmlElement(Order = 7)]
    public bool ShowBonusOption { get; set; }
    #endregion // Properties

    /// <summary>
    /// Returns Name, which is null when it has not been set.
    /// </summary>
    public override string ToString()
    {
      return Name;
    }
  }
}
