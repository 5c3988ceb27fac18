/*
 * Settings for the draw display: three custom official data strings, the displayed official
 * functions held as one string, background, custom image and two logo paths, free text, and flags
 * that choose whether the logos, flags and custom officials appear, with custom officials
 * optionally listed first.
 */
namespace ServiceContracts.Settings
{
  public class DrawSettingsRequest
  {
    #region Properties

    public string CustomOfficialData1 { get; set; }
    public string CustomOfficialData2 { get; set; }
    public string CustomOfficialData3 { get; set; }
    public string DisplayedOfficialFunctions { get; set; }
    public string DrawBackgroundPath { get; set; }
    public string DrawCustomImagePath { get; set; }
    public string DrawFreeText { get; set; }
    public string DrawLogoOnePath { get; set; }
    public string DrawLogoTwoPath { get; set; }
    public bool ShowCustomOfficialsFirst { get; set; }
    public bool ShowIsuFlags { get; set; }
    public bool ShowLogoOne { get; set; }
    public bool ShowLogoTwo { get; set; }

    #endregion // Properties
  }
}
