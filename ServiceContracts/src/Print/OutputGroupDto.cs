/*
 * Models a named output group that bundles print outputs, each with its print table, mode, copy
 * count and SortOrder. Both classes inherit from Identifier.
 */
using ServiceContracts.Settings;
using System.Collections.Generic;

namespace ServiceContracts.Print
{
    public class OutputGroupDto : Identifier
    {
        public string Name { get; set; }
        public IList<OutputInGroupDto> Outputs { get; set; }
    }

    public class OutputInGroupDto : Identifier
    {
        public bool Distribute { get; set; }
        public OutputMode Mode { get; set; }
        public int NumberOfCopies { get; set; }
        public PrintTable OutputId { get; set; }
        public bool ReOpen { get; set; }
        public int SortOrder { get; set; }
    }
}
