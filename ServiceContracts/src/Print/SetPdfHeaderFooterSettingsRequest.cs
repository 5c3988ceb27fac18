/*
 * PDF switches for one competition settings id: header, footer, event title, one athlete per page,
 * and official city and state.
 */
namespace ServiceContracts.Print
{
    public class SetPdfHeaderFooterSettingsRequest : Request
    {
        public int CompetitionSettingsId { get; set; }
        public bool PdfUseHeader { get; set; }
        public bool PdfUseFooter { get; set; }
        public bool PdfShowEventTitle { get; set; }
        public bool OneAthletePerPage { get; set; }
        public bool PdfUseOfficialCityState { get; set; }
    }
}
