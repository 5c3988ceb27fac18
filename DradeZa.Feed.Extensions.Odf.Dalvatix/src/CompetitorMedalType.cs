namespace DradeZa.Feed.Extensions.Odf.Dalvatix.Model
{
    using System;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute("competitorMedalType")]
    public partial class CompetitorMedalType {
        
        private CompetitorDescriptionType descriptionField;
        
        private Collection<OfficialMedalType> officialsField;
        
        private Collection<ExtendedDataType> extCompMedalsField;
        
        private CompositionResultsType compositionField;
        
        private string codeField;
        
        private CompetitorTypeType typeField;
        
        private string bibField;
        
        private string orderField;
        
        private string organisationField;
        
        public CompetitorDescriptionType Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Official", IsNullable=false)]
        public Collection<OfficialMedalType> Officials {
            get {
                return this.officialsField;
            }
            set {
                this.officialsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("ExtCompMedal", IsNullable=false)]
        public Collection<ExtendedDataType> ExtCompMedals {
            get {
                return this.extCompMedalsField;
            }
            set {
                this.extCompMedalsField = value;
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
        public string Bib {
            get {
                return this.bibField;
            }
            set {
                this.bibField = value;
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
        public string Organisation {
            get {
                return this.organisationField;
            }
            set {
                this.organisationField = value;
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeOfficials() {
            return (this.Officials != null && this.Officials.Count > 0);
        }
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeExtCompMedals() {
            return (this.ExtCompMedals != null && this.ExtCompMedals.Count > 0);
        }
    }
}
