using System;
using System.Xml.Serialization;

namespace DradeZa.Feed.Extensions.Odf.Dalvatix.Model;

[Serializable]
[System.CodeDom.Compiler.GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("NDepend.Rules", "ND1905:DontUseTabInTextFiles", Justification = "Generated code")]
[System.Xml.Serialization.XmlTypeAttribute(TypeName="coachType")]
public class CoachType {

    private CoachDescriptionType descriptionField;

    private System.Collections.ObjectModel.Collection<ExtCoachType> extCoachField;

    private string codeField;

    private string functionField;

    private string orderField;

    private string bibField;

    public CoachDescriptionType Description {
        get {
            return this.descriptionField;
        }
        set {
            this.descriptionField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute("ExtCoach")]
    public System.Collections.ObjectModel.Collection<ExtCoachType> ExtCoach {
        get {
            return this.extCoachField;
        }
        set {
            this.extCoachField = value;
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

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string Function {
        get {
            return this.functionField;
        }
        set {
            this.functionField = value;
        }
    }

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string Order {
        get {
            return this.orderField;
        }
        set {
            this.orderField = value;
        }
    }

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string Bib {
        get {
            return this.bibField;
        }
        set {
            this.bibField = value;
        }
    }

    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public virtual bool ShouldSerializeExtCoach() => this.ExtCoach != null && this.ExtCoach.Count > 0;
}
