using System;
using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Xml.Serialization;

namespace DradeZa.Feed.Extensions.Odf.Dalvatix.Model;

#pragma warning disable 1591

[GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[Serializable()]
[XmlType(TypeName="extendedCodesType")]
public class ExtendedCodesType
{
    private Collection<ExtendedCodeType> extendedCodeField;

    [XmlElement("ExtendedCode")]
    public Collection<ExtendedCodeType> ExtendedCode {
        get {
            return extendedCodeField;
        }
        set {
            extendedCodeField = value;
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public virtual bool ShouldSerializeExtendedCode()
    {
        return (ExtendedCode != null && ExtendedCode.Count > 0);
    }
}

#pragma warning restore 1591
