namespace DradeZa.Feed.Extensions.Odf.Dalvatix.Model
{
    using System;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System.ComponentModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute("unitDateTimeType")]
    public partial class UnitDateTimeType {
        
        private System.DateTimeOffset startDateField;
        
        private bool startDateFieldSpecified;
        
        private System.DateTimeOffset endDateField;
        
        private bool endDateFieldSpecified;
        
        private string durationField;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public System.DateTimeOffset _StartDate {
            get {
                return this.startDateField;
            }
            set {
                this.startDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool _StartDateSpecified {
            get {
                return this.startDateFieldSpecified;
            }
            set {
                this.startDateFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public System.DateTimeOffset _EndDate {
            get {
                return this.endDateField;
            }
            set {
                this.endDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool _EndDateSpecified {
            get {
                return this.endDateFieldSpecified;
            }
            set {
                this.endDateFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Duration {
            get {
                return this.durationField;
            }
            set {
                this.durationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="StartDate")]
        public string StartDate {
            get {
                if ((this.startDateFieldSpecified == true)) {
                    return this.startDateField.ToString("yyyy-MM-ddTHH:mm:sszzz");
                }
                else {
                    return null;
                }
            }
            set {
                this.startDateFieldSpecified = value != null;
                if ((value != null)) {
                    this.startDateField = System.DateTimeOffset.Parse(value);
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="EndDate")]
        public string EndDate {
            get {
                if ((this.endDateFieldSpecified == true)) {
                    return this.endDateField.ToString("yyyy-MM-ddTHH:mm:sszzz");
                }
                else {
                    return null;
                }
            }
            set {
                this.endDateFieldSpecified = value != null;
                if ((value != null)) {
                    this.endDateField = System.DateTimeOffset.Parse(value);
                }
            }
        }
    }
}
