using System;
using AutoMapper;
using MelbeVex.Odf.Schema;
using ServiceContracts.Odf.Models;

namespace MelbeVex.Odf.Installer;

public class OdfTableSegmentConverter : ITypeConverter<OdfTableSegment, documentTypeType>
{
    public documentTypeType Convert(OdfTableSegment source, documentTypeType destination, ResolutionContext context)
    {
        // Purely name-based: each segment table value must have a matching DT_ member, or
        // Enum.Parse throws.
        string type = "DT_" + source.ToString().ToUpper();
        return (documentTypeType)Enum.Parse(typeof(documentTypeType), type);
    }
}
