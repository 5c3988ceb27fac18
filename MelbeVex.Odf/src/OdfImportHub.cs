/*
 * Exposes a SignalR hub that takes ODF XML as a string, deserializes its body and hands it to the
 * competition importer. The importer either creates a competition from a schedule or creates
 * teams. Both methods parse the input the same way and return an empty Response once the importer
 * returns.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using MelbeVex.Odf.Builder;
using Microsoft.AspNetCore.SignalR;
using MelbeVex.Infrastructure;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Odf;
using MelbeVex.Infrastructure.Event.Connections;
using MelbeVex.Infrastructure.Extensions;
using MelbeVex.Odf.Importer;
using MelbeVex.Odf.Schema;
using ServiceContracts;
using ServiceContracts.Odf;
using ServiceContracts.Odf.Import;
using ServiceContracts.Odf.Models;

namespace MelbeVex.Odf
{
    [AuthorizeClients(Clients = "FullAccess")]
    public class OdfImportHub : Hub, IOdfImporter
    {
        public ICompetitionImporter Importer { get; set; }

        public Response ImportDtSchedule(string input)
        {
            var serializer = new XmlSerializer(typeof(bodyType));
            using (var reader = new StringReader(input))
            using (var xmlReader = XmlReader.Create(reader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null }))
            {
                // Malformed XML makes Deserialize throw before the importer is called.
                var deserializedObject = serializer.Deserialize(xmlReader) as bodyType;
                this.Importer.CreateCompetitionFrom(deserializedObject);
            }

            return new Response();
        }

        public Response ImportDtParticTeams(string input)
        {
            // Parses exactly like ImportDtSchedule; only the importer call differs.
            var serializer = new XmlSerializer(typeof(bodyType));
            using (var reader = new StringReader(input))
            using (var xmlReader = XmlReader.Create(reader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null }))
            {
                var deserializedObject = serializer.Deserialize(xmlReader) as bodyType;
                this.Importer.CreateTeamsFrom(deserializedObject);
            }

            return new Response();
        }
    }
}
