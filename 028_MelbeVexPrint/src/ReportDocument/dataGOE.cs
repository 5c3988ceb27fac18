namespace MelbeVex.Print.ReportDocument
{
    /// <summary>
    /// One row of the dataGOE section.
    /// </summary>
    public class dataGOE
    {
    }
}
