/*
 * Provides a SignalR hub method, limited to FullAccess clients, that loads a segment inside an
 * NHibernate session and transaction. It generates the segment's start list text and writes it out
 * as a text-file export.
 */
using MelbeVex.Infrastructure;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.DomainModel.Competition;
using Microsoft.AspNetCore.SignalR;
using NHibernate;
using ServiceContracts;
using ServiceContracts.TextOutput;

namespace MelbeVex.TextOutput;

[AuthorizeClients(Clients = "FullAccess")]
public class TextOutputHub : Hub, ITextOutputHub
{
    public IStartListTextFileGenerator StartListTextFileGenerator { get; set; }
    public IExportFolderNameCreator ExportFolderNameCreator { get; set; }
    public ISessionManager SessionManager { get; set; }

    public Response CreateStartListTextFile(CreateStartListTextFileRequest request)
    {
        using (var session = SessionManager.GetSession())
        {
            using (var trans = session.BeginTransaction())
            {
                // Load can return an uninitialized proxy, so a missing segment raises an exception
                // only when the generator first reads from it.
                var segment = session.Load<Segment>(request.SegmentIdentifier.Id);
                var startListText = StartListTextFileGenerator.GenerateStartListTextFile(segment);
                ExportFolderNameCreator.WriteFile(segment, ExportType.TextFile, startListText, 1);
                // Rolling back keeps anything changed in the session from being committed, but the
                // file that was already written is not undone.
                trans.Rollback();
            }
        }

        return new Response();
    }
}
