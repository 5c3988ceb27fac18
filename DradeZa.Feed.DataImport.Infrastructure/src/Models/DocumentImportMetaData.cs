/*
 * Holds classification values for an imported record. The target system list is created once in
 * the constructor and cannot be replaced, so callers add entries to it.
 */
using DradeZa.Feed.DataImport.Infrastructure.Interfaces;
using System.Collections.Generic;

namespace DradeZa.Feed.DataImport.Infrastructure.Models
{
    /// <summary>
    /// Meta data for document import records
    /// </summary>
    public class DocumentImportMetaData : IBaseDocumentImportMetaData
    {
        public DocumentImportMetaData()
        {
            TargetSystems = new List<TargetSystemId>();
        }

        public SourceTypeId SourceType { get; set; }
        public DisciplineCodeId DisciplineCode { get; set; }
        public InputSourceTypeId InputSourceType { get; set; }
        public IList<TargetSystemId> TargetSystems { get; }
    }
}
