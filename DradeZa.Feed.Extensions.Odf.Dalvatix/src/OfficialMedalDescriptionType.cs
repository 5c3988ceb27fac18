namespace DradeZa.Feed.Extensions.Odf.Dalvatix.Model
{
    using System;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute("officialMedalDescriptionType")]
    public partial class OfficialMedalDescriptionType {
        
        private Collection<ExtendedDescriptionType> extendedDescriptionField;
        
        private string givenNameField;
        
        private string familyNameField;
        
        private string genderField;
        
        private string nationalityField;
        
        [System.Xml.Serialization.XmlElementAttribute("ExtendedDescription")]
        public Collection<ExtendedDescriptionType> ExtendedDescription {
            get {
                return this.extendedDescriptionField;
            }
            set {
                this.extendedDescriptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string GivenName {
            get {
                return this.givenNameField;
            }
            set {
                this.givenNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string FamilyName {
            get {
                return this.familyNameField;
            }
            set {
                this.familyNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Gender {
            get {
                return this.genderField;
            }
            set {
                this.genderField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Nationality {
            get {
                return this.nationalityField;
            }
            set {
                this.nationalityField = value;
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeExtendedDescription() {
            return (this.ExtendedDescription != null && this.ExtendedDescription.Count > 0);
        }
    }
}
