namespace MelbeVex.Print.ReportDocument
{
    /// <summary>
    /// One row of the dataSetup section.
    /// </summary>
    public class dataSetup
    {
    }
}
