namespace MelbeVex.Print.ReportDocument
{
    /// <summary>
    /// One row of the dataGOE section: the panel's grade of execution of one element of a
    /// competitor (ID, as in dataAthlete and dataElements).
    /// </summary>
    public class dataGOE
    {
        public string ElementNo { get; set; }
        public string GOE { get; set; }
        public string ID { get; set; }
    }
}
