/*
 * Exposes the import as a SignalR hub method. It passes the request's XML to the injected importer
 * synchronously and returns an empty Response only after the import has committed; parsing or
 * database exceptions reach the caller.
 */
using MelbeVex.Infrastructure;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Infrastructure.Extensions;
using Microsoft.AspNetCore.SignalR;
using ServiceContracts;
using ServiceContracts.Athletes;
using ServiceContracts.IsuCalcFsLegacy;

namespace MelbeVex.IsuCalcFsLegacy
{
  [AuthorizeClients(Clients = "FullAccess")]
  public class IsuCalcFsLegacyHub : Hub, IIsuCalcFsLegacy
  {
    public IIsuCalcFsImporter IsuCalcFsImporter { get; set; }

    #region IIsuCalcFsLegacy Members

    public Response ImportFromIsuCalcFs(ImportFromXmlRequest request)
    {
      IsuCalcFsImporter.Import(request.ImportXml);
      return new Response();
    }

    #endregion
  }
}
