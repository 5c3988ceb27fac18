namespace MelbeVex.Print.ReportDocument
{
    /// <summary>
    /// One row of the dataLength section; the property names are the section's column names.
    /// </summary>
    public class dataLength
    {
        public string PName1_Length { get; set; }

        public string PName2_Length { get; set; }

        public string SCBName1_Length { get; set; }

        public string SCBName2_Length { get; set; }

        public string SCBName3_Length { get; set; }

        public string TVFamilyName_Length { get; set; }

        public string TVName1_Length { get; set; }

        public string TVName2_Length { get; set; }

        public string WFName_Length { get; set; }

        public string WName_Length { get; set; }
    }
}
