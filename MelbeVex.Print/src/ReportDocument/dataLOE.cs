namespace MelbeVex.Print.ReportDocument
{
    /// <summary>
    /// One row of the dataLOE section.
    /// </summary>
    public class dataLOE
    {
    }
}
