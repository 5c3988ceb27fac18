using System.IO;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;

namespace MelbeVex.Odf.Controller
{
    /// <summary>
    /// Takes data feed documents over HTTP (the raw XML as request body) and hands them to the
    /// import hub: a schedule creates the competition, a teams document its teams.
    /// </summary>
    [ApiController]
    [Route("odf")]
    public class OdfController : ControllerBase
    {
        private readonly OdfImportHub _importHub;

        public OdfController(OdfImportHub importHub)
        {
            _importHub = importHub;
        }

        [HttpPost("schedule")]
        public async Task<IActionResult> ImportSchedule()
        {
            var input = await ReadBodyAsync();
            if (string.IsNullOrWhiteSpace(input))
            {
                return BadRequest("Empty request body.");
            }

            _importHub.ImportDtSchedule(input);
            return Ok();
        }

        [HttpPost("teams")]
        public async Task<IActionResult> ImportTeams()
        {
            var input = await ReadBodyAsync();
            if (string.IsNullOrWhiteSpace(input))
            {
                return BadRequest("Empty request body.");
            }

            _importHub.ImportDtParticTeams(input);
            return Ok();
        }

        private async Task<string> ReadBodyAsync()
        {
            using var reader = new StreamReader(Request.Body);
            return await reader.ReadToEndAsync();
        }
    }
}
