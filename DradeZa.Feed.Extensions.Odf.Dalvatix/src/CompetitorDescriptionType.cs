using System;
using System.Xml.Serialization;

namespace DradeZa.Feed.Extensions.Odf.Dalvatix.Model;

[Serializable]
[System.CodeDom.Compiler.GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("NDepend.Rules", "ND1905:DontUseTabInTextFiles", Justification = "Generated code")]
[System.Xml.Serialization.XmlTypeAttribute(TypeName="competitorDescriptionType")]
public class CompetitorDescriptionType {

    private System.Collections.ObjectModel.Collection<ExtendedDescriptionType> extendedDescriptionField;

    private string teamNameField;

    private string iFIdField;

    [System.Xml.Serialization.XmlElementAttribute("ExtendedDescription")]
    public System.Collections.ObjectModel.Collection<ExtendedDescriptionType> ExtendedDescription {
        get {
            return this.extendedDescriptionField;
        }
        set {
            this.extendedDescriptionField = value;
        }
    }

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string TeamName {
        get {
            return this.teamNameField;
        }
        set {
            this.teamNameField = value;
        }
    }

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string IFId {
        get {
            return this.iFIdField;
        }
        set {
            this.iFIdField = value;
        }
    }

    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public virtual bool ShouldSerializeExtendedDescription() => this.ExtendedDescription != null && this.ExtendedDescription.Count > 0;
}
