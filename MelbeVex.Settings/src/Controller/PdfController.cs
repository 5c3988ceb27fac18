/*
 * Receives a raw PDF posted to pdf/upload and copies the whole request body into memory. It
 * answers 400 when the body is empty, and otherwise hands the bytes to the settings service's
 * scale-of-values import.
 */
using Microsoft.AspNetCore.Mvc;
using ServiceContracts.Settings;

namespace MelbeVex.Settings.Controller
{
    [ApiController]
    [Route("pdf")]
    public class PdfController : ControllerBase
    {
        private readonly ISettings _settings;

        public PdfController(ISettings settings)
        {
            _settings = settings;
        }

        [HttpPost("upload")]
        public async Task<IActionResult> Upload()
        {
            using var ms = new MemoryStream();
            await Request.Body.CopyToAsync(ms);

            var pdf = ms.ToArray();

            if (pdf.Length == 0)
            {
                return BadRequest("Empty request body.");
            }

            var request = new ImportFromPdfRequest { PdfInput = pdf };

            var response = _settings.ImportScaleOfValuesFromPdf(request);

            // The client gets only the response's Count as the 200 body.
            return Ok(response.Count);
        }
    }
}
