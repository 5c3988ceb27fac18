namespace MelbeVex.Print.ReportDocument
{
    /// <summary>
    /// One row of the dataVers section.
    /// </summary>
    public class dataVers
    {
    }
}
