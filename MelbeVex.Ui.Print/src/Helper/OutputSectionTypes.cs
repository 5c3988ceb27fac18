/*
 * Fixed kinds of output section, plus OutputGroup for user-defined groups. The Description
 * attributes hold display texts such as Starting Order.
 */
using System.ComponentModel;

namespace MelbeVex.Ui.Print.Helper
{
   public enum OutputSectionTypes
   {
      [Description("Entries")]
      Entries,

      [Description("Judges")]
      Judges,

      [Description("Starting Order")]
      StartingOrder,

      [Description("Judges Sheets")]
      JudgesSheets,

      [Description("Result")]
      Result,

      [Description("Protocol")]
      Protocol,

      [Description("Diplomas")]
      Diplomas,

      [Description("Evaluation")]
      Evaluation,

      [Description("Calculation Setup")]
      CalculationSetup,

      /// <summary>
      /// Marks user-defined groups; sections of this type take their name from the group DTO
      /// instead.
      /// </summary>
      [Description("Output Group")]
      OutputGroup
   }
}
