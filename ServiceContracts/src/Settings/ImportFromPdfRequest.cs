/*
 * Request carrying the raw bytes of a PDF to import.
 */
namespace ServiceContracts.Settings
{
  public class ImportFromPdfRequest
  {
    public byte[] PdfInput { get; set; }
  }
}
