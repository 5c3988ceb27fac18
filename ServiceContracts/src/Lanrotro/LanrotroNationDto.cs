namespace ServiceContracts.Lanrotro
{
    /// <summary>
    /// A nation; Code is the three-letter code the nation is stored under.
    /// </summary>
    public class LanrotroNationDto
    {
        public string Code { get; set; }
        public string LongName { get; set; }
        public string ShortName { get; set; }
        public string SortCode { get; set; }
    }
}
