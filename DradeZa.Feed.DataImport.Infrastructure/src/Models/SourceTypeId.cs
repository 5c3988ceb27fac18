/*
 * Lists import source kinds, each carrying a Description text that differs from its member name.
 */
using System.ComponentModel;

namespace DradeZa.Feed.DataImport.Infrastructure.Models
{
    public enum SourceTypeId
    {
        [Description("ODF")]
        Odf = 1,

        [Description("OBSSTATIC")]
        WelvitorStatic = 2,

        [Description("PSCBSTATIC")]
        PcsbStatic = 3
    }
}
