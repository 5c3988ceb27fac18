using System;
using System.Xml.Serialization;

namespace DradeZa.Feed.Extensions.Odf.Dalvatix.Model;

[Serializable]
[System.CodeDom.Compiler.GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("NDepend.Rules", "ND1905:DontUseTabInTextFiles", Justification = "Generated code")]
[System.Xml.Serialization.XmlTypeAttribute(TypeName="audioType")]
public class AudioType {

    private NewsRelatedType relatedField;

    private MediaType itemField;

    public NewsRelatedType Related {
        get {
            return this.relatedField;
        }
        set {
            this.relatedField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute("File")]
    public MediaType Item {
        get {
            return this.itemField;
        }
        set {
            this.itemField = value;
        }
    }
}
