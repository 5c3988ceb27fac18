using System;
using System.Xml.Serialization;

namespace DradeZa.Feed.Extensions.Odf.Dalvatix.Model;

[Serializable]
[System.CodeDom.Compiler.GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("NDepend.Rules", "ND1905:DontUseTabInTextFiles", Justification = "Generated code")]
[System.Xml.Serialization.XmlTypeAttribute(TypeName="bracketItemType")]
public class BracketItemType {

    private System.Collections.ObjectModel.Collection<ExtBracketItemType> extBracketItemsField;

    private System.Collections.ObjectModel.Collection<BracketCompetitorPlaceType> competitorPlaceField;

    private string codeField;

    private string orderField;

    private int positionField;

    private string dateField;

    private string timeField;

    private string resultField;

    private string unitField;

    private System.DateTimeOffset timeStampField;

    private bool timeStampFieldSpecified;

    [System.Xml.Serialization.XmlArrayItemAttribute("ExtBracketItem", IsNullable=false)]
    public System.Collections.ObjectModel.Collection<ExtBracketItemType> ExtBracketItems {
        get {
            return this.extBracketItemsField;
        }
        set {
            this.extBracketItemsField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute("CompetitorPlace")]
    public System.Collections.ObjectModel.Collection<BracketCompetitorPlaceType> CompetitorPlace {
        get {
            return this.competitorPlaceField;
        }
        set {
            this.competitorPlaceField = value;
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

    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string Order {
        get {
            return this.orderField;
        }
        set {
            this.orderField = value;
        }
    }

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public int Position {
        get {
            return this.positionField;
        }
        set {
            this.positionField = value;
        }
    }

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string Date {
        get {
            return this.dateField;
        }
        set {
            this.dateField = value;
        }
    }

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string Time {
        get {
            return this.timeField;
        }
        set {
            this.timeField = value;
        }
    }

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string Result {
        get {
            return this.resultField;
        }
        set {
            this.resultField = value;
        }
    }

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string Unit {
        get {
            return this.unitField;
        }
        set {
            this.unitField = value;
        }
    }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    public System.DateTimeOffset _TimeStamp {
        get {
            return this.timeStampField;
        }
        set {
            this.timeStampField = value;
        }
    }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public bool _TimeStampSpecified {
        get {
            return this.timeStampFieldSpecified;
        }
        set {
            this.timeStampFieldSpecified = value;
        }
    }

    [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="TimeStamp")]
    public string TimeStamp {
        get {
            if (this.timeStampFieldSpecified)
            {
                return this.timeStampField.ToString("yyyy-MM-ddTHH:mm:sszzz");
            }
            return null;
        }
        set {
            this.timeStampFieldSpecified = value != null;
            if (value != null)
            {
                this.timeStampField = System.DateTimeOffset.Parse(value);
            }
        }
    }

    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public virtual bool ShouldSerializeExtBracketItems() => this.ExtBracketItems != null && this.ExtBracketItems.Count > 0;
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public virtual bool ShouldSerializeCompetitorPlace() => this.CompetitorPlace != null && this.CompetitorPlace.Count > 0;
}
