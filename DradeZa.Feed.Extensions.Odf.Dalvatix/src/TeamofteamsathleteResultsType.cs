using System;
using System.Xml.Serialization;

namespace DradeZa.Feed.Extensions.Odf.Dalvatix.Model;

[Serializable]
[System.CodeDom.Compiler.GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("NDepend.Rules", "ND1905:DontUseTabInTextFiles", Justification = "Generated code")]
[System.Xml.Serialization.XmlTypeAttribute(TypeName="teamofteamsathleteResultsType")]
public class TeamofteamsathleteResultsType {

    private AthleteDescriptionType descriptionField;

    private System.Collections.ObjectModel.Collection<EventUnitEntryType> eventUnitEntryField;

    private System.Collections.ObjectModel.Collection<ExtendedResultsDataType> extendedResultsField;

    private System.Collections.ObjectModel.Collection<ExtendedDataType> extAthMedalsField;

    private System.Collections.ObjectModel.Collection<EntryExtendedEntry> extendedEntryField;

    private string codeField;

    private string orderField;

    private string startSortOrderField;

    private string startOrderField;

    private string bibField;

    private string entryStatusField;

    private string substituteField;

    public AthleteDescriptionType Description {
        get {
            return this.descriptionField;
        }
        set {
            this.descriptionField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute("EventUnitEntry")]
    public System.Collections.ObjectModel.Collection<EventUnitEntryType> EventUnitEntry {
        get {
            return this.eventUnitEntryField;
        }
        set {
            this.eventUnitEntryField = value;
        }
    }

    [System.Xml.Serialization.XmlArrayItemAttribute("ExtendedResult", IsNullable=false)]
    public System.Collections.ObjectModel.Collection<ExtendedResultsDataType> ExtendedResults {
        get {
            return this.extendedResultsField;
        }
        set {
            this.extendedResultsField = value;
        }
    }

    [System.Xml.Serialization.XmlArrayItemAttribute("ExtAthMedal", IsNullable=false)]
    public System.Collections.ObjectModel.Collection<ExtendedDataType> ExtAthMedals {
        get {
            return this.extAthMedalsField;
        }
        set {
            this.extAthMedalsField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute("ExtendedEntry")]
    public System.Collections.ObjectModel.Collection<EntryExtendedEntry> ExtendedEntry {
        get {
            return this.extendedEntryField;
        }
        set {
            this.extendedEntryField = value;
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
    public string Order {
        get {
            return this.orderField;
        }
        set {
            this.orderField = value;
        }
    }

    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string StartSortOrder {
        get {
            return this.startSortOrderField;
        }
        set {
            this.startSortOrderField = value;
        }
    }

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string StartOrder {
        get {
            return this.startOrderField;
        }
        set {
            this.startOrderField = value;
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

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string EntryStatus {
        get {
            return this.entryStatusField;
        }
        set {
            this.entryStatusField = value;
        }
    }

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string Substitute {
        get {
            return this.substituteField;
        }
        set {
            this.substituteField = value;
        }
    }

    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public virtual bool ShouldSerializeEventUnitEntry() => this.EventUnitEntry != null && this.EventUnitEntry.Count > 0;

    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public virtual bool ShouldSerializeExtendedResults() => this.ExtendedResults != null && this.ExtendedResults.Count > 0;

    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public virtual bool ShouldSerializeExtAthMedals() => this.ExtAthMedals != null && this.ExtAthMedals.Count > 0;

    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public virtual bool ShouldSerializeExtendedEntry() => this.ExtendedEntry != null && this.ExtendedEntry.Count > 0;
}
