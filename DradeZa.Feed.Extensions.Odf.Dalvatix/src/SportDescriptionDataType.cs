namespace DradeZa.Feed.Extensions.Odf.Dalvatix.Model
{
    using System;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute("sportDescriptionDataType")]
    public partial class SportDescriptionDataType {
        
        private string disciplineNameField;
        
        private string eventNameField;
        
        private string subEventNameField;
        
        private string genderField;
        
        private string unitNumField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DisciplineName {
            get {
                return this.disciplineNameField;
            }
            set {
                this.disciplineNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string EventName {
            get {
                return this.eventNameField;
            }
            set {
                this.eventNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SubEventName {
            get {
                return this.subEventNameField;
            }
            set {
                this.subEventNameField = value;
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
        public string UnitNum {
            get {
                return this.unitNumField;
            }
            set {
                this.unitNumField = value;
            }
        }
    }
}
