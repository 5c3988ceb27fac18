using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.DomainModel.Odf;
using ServiceContracts.Odf.Export;

namespace MelbeVex.Odf;

public partial class OdfExportHub
{
    /// <summary>
    /// The stored messages in the order collected, each mapped to its transfer form, under the
    /// competition code (null when the competition has no feed settings).
    /// </summary>
    private OdfExportXmlResponse GetExportOdfMessagesResponse(IEnumerable<OdfMessage> messages, string competitionCode)
    {
        return new OdfExportXmlResponse
        {
            CompetitionCode = competitionCode,
            OdfXmls = messages.Select(message => Mapper.Map<OdfXmlDto>(message)).ToList()
        };
    }
}
