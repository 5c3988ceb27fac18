/*
 * Declares import metadata: settable source and input source types, and a target-system list whose
 * property is get-only but whose contents callers can still change.
 */
using System.Collections.Generic;
using DradeZa.Feed.DataImport.Infrastructure.Models;

namespace DradeZa.Feed.DataImport.Infrastructure.Interfaces
{
    public interface IBaseDocumentImportMetaData
    {
        SourceTypeId SourceType { get; set; }
        
        InputSourceTypeId InputSourceType { get; set; }

        IList<TargetSystemId> TargetSystems { get; }
    }
}
