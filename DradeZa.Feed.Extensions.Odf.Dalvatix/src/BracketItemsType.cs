using System;
using System.Xml.Serialization;

namespace DradeZa.Feed.Extensions.Odf.Dalvatix.Model;

[Serializable]
[System.CodeDom.Compiler.GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("NDepend.Rules", "ND1905:DontUseTabInTextFiles", Justification = "Generated code")]
[System.Xml.Serialization.XmlTypeAttribute(TypeName="bracketItemsType")]
public class BracketItemsType {

    private System.Collections.ObjectModel.Collection<BracketItemType> bracketItemField;

    private string codeField;

    [System.Xml.Serialization.XmlElementAttribute("BracketItem")]
    public System.Collections.ObjectModel.Collection<BracketItemType> BracketItem {
        get {
            return this.bracketItemField;
        }
        set {
            this.bracketItemField = value;
        }
    }

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string Code {
        get {
            return this.codeField;
        }
        set {
            this.codeField = value;
        }
    }

    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public virtual bool ShouldSerializeBracketItem() => this.BracketItem != null && this.BracketItem.Count > 0;
}
