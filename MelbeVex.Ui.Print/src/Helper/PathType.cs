namespace MelbeVex.Ui.Print.Helper
{
   /// <summary>
   /// Typ des Save dialogs bearbeiten.
   /// </summary>
   /// <remarks>Export Dialog für Ausgabepfad ListTool Results</remarks>
   /// <remarks>
   ///  Path Dialog für den Ausgabepfad des MelbeVex.Ui.Platform.Print.ListTool
   /// </remarks>
   public enum PathType
   {
      ListToolOutputPath,
      PdfOutputPath
   }
}
