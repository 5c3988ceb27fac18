using System;
using AutoMapper;
using MelbeVex.Odf.Schema;
using ServiceContracts.Odf.Models;

namespace MelbeVex.Odf.Installer;

public class OdfTableSegmentConverter : ITypeConverter<OdfTableSegment, documentTypeType>
{
    public documentTypeType Convert(OdfTableSegment source, documentTypeType destination, ResolutionContext context)
    {
        switch (source)
        {
            // Detailed results and start lists are both built by the result message (IsStartList
            // picks the start list), the overall wizard is the configuration message and the
            // screen message is the current one.
            case OdfTableSegment.DtDetailedResult:
            case OdfTableSegment.DtDetailedStartlist:
                return documentTypeType.DT_RESULT;
            case OdfTableSegment.DtOvWizard:
                return documentTypeType.DT_CONFIG;
            case OdfTableSegment.DtAtScreen:
                return documentTypeType.DT_CURRENT;
        }

        // The rest go by name: each must have a matching DT_ member, or Enum.Parse throws.
        string type = "DT_" + source.ToString().ToUpper();
        return (documentTypeType)Enum.Parse(typeof(documentTypeType), type);
    }
}
