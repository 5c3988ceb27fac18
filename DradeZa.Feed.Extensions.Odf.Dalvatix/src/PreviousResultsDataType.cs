namespace DradeZa.Feed.Extensions.Odf.Dalvatix.Model
{
    using System;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute("previousResultsDataType")]
    public partial class PreviousResultsDataType {
        
        private Collection<PreviousResultDataType> previousResultField;
        
        private string codeField;
        
        private string winField;
        
        private string lossField;
        
        private string tieField;
        
        [System.Xml.Serialization.XmlElementAttribute("PreviousResult")]
        public Collection<PreviousResultDataType> PreviousResult {
            get {
                return this.previousResultField;
            }
            set {
                this.previousResultField = value;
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
        public string Win {
            get {
                return this.winField;
            }
            set {
                this.winField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Loss {
            get {
                return this.lossField;
            }
            set {
                this.lossField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Tie {
            get {
                return this.tieField;
            }
            set {
                this.tieField = value;
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializePreviousResult() {
            return (this.PreviousResult != null && this.PreviousResult.Count > 0);
        }
    }
}
