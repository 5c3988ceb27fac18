namespace MelbeVex.Print.ReportDocument
{
    /// <summary>
    /// One row of the dataDedProto section.
    /// </summary>
    public class dataDedProto
    {
    }
}
