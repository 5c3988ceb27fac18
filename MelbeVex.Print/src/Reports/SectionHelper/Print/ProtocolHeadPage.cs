/*
 * For the ProtocolHeadPage code, returns a one-element list whose Print entry names the protocol
 * head layout file. No fields are kept, so every call produces an equivalent list.
 */
using System.Collections.Generic;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Print
{
    [OrisCode(PrintTable.ProtocolHeadPage)]
    public class ProtocolHeadPage : IPrintSectionCreator
    {
        public IList<MelbeVex.Print.ReportDocument.Print> CreatePrintSection()
        {
            var protocolHeadPage = new List<MelbeVex.Print.ReportDocument.Print>()
            {
                new MelbeVex.Print.ReportDocument.Print()
                {
                    Print1 = @"FMT_FSK\PH_ProtHead.fmt"
                }
            };
            return protocolHeadPage;
        }
    }
}
