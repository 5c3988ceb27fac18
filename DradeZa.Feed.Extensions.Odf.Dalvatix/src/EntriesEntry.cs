namespace DradeZa.Feed.Extensions.Odf.Dalvatix.Model
{
    using System;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [System.SerializableAttribute()]
    public partial class EntriesEntry {
        
        private CompetitorDescriptionType descriptionField;
        
        private Collection<CoachType> coachesField;
        
        private Collection<EntryExtendedEntry> extendedEntryField;
        
        private CompositionResultsType compositionField;
        
        private string bibField;
        
        private string entryStatusField;
        
        private string substituteField;
        
        private string codeField;
        
        private CompetitorTypeType typeField;
        
        private string organisationField;
        
        private string sortOrderField;
        
        public CompetitorDescriptionType Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Coach", IsNullable=false)]
        public Collection<CoachType> Coaches {
            get {
                return this.coachesField;
            }
            set {
                this.coachesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ExtendedEntry")]
        public Collection<EntryExtendedEntry> ExtendedEntry {
            get {
                return this.extendedEntryField;
            }
            set {
                this.extendedEntryField = value;
            }
        }
        
        public CompositionResultsType Composition {
            get {
                return this.compositionField;
            }
            set {
                this.compositionField = value;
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
        public CompetitorTypeType Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Organisation {
            get {
                return this.organisationField;
            }
            set {
                this.organisationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string SortOrder {
            get {
                return this.sortOrderField;
            }
            set {
                this.sortOrderField = value;
            }
        }
        
        [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeCoaches() {
            return (this.Coaches != null && this.Coaches.Count > 0);
        }
        
        [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeExtendedEntry() {
            return (this.ExtendedEntry != null && this.ExtendedEntry.Count > 0);
        }
    }
}
