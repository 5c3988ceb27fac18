/*
 * Lists the ODF document types an implementation handles; OdfSelector reads it to pick
 * implementations.
 */
using System;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Installer;

public class OdfMessageTypeAttribute : Attribute
{
    public documentTypeType[] AllowedTypes { get; }

    public OdfMessageTypeAttribute (params documentTypeType[] dtResult)
    {
        AllowedTypes = dtResult;
    }
}
