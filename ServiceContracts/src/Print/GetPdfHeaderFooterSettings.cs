/*
 * Reads the PDF header and footer options for one competition settings record. The response
 * extends the request, so it echoes CompetitionSettingsId next to the flags, and neither class
 * derives from Request.
 */
using ServiceContracts.Settings;

namespace ServiceContracts.Print
{
    public class GetPdfHeaderFooterSettingsRequest
    {
        
        public int CompetitionSettingsId { get; set; }
    }
    public class GetPdfHeaderFooterSettingsResponse : GetPdfHeaderFooterSettingsRequest
    {
        public bool PdfUseHeader { get; set; }
        public bool PdfUseFooter { get; set; }
        public bool PdfShowEventTitle { get; set; }
        public bool OneAthletePerPage { get; set; }
        public bool PdfUseOfficialCityState { get; set; }
    }
}
