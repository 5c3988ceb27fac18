namespace MelbeVex.Print.ReportDocument
{
    /// <summary>
    /// One row of the dataPts section.
    /// </summary>
    public class dataPts
    {
    }
}
