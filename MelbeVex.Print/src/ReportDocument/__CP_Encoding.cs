namespace MelbeVex.Print.ReportDocument
{
    /// <summary>
    /// One row of the __CP_Encoding section.
    /// </summary>
    public class __CP_Encoding
    {
    }
}
