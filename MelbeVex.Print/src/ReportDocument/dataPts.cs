namespace MelbeVex.Print.ReportDocument
{
    /// <summary>
    /// One row of the dataPts section: the base value and the panel's score of one element of a
    /// competitor (ID, as in dataAthlete and dataElements).
    /// </summary>
    public class dataPts
    {
        public string BaseValue { get; set; }
        public string ElementNo { get; set; }
        public string ID { get; set; }
        public string Pts { get; set; }
    }
}
