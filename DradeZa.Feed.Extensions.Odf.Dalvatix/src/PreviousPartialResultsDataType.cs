namespace DradeZa.Feed.Extensions.Odf.Dalvatix.Model
{
    using System;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute("previousPartialResultsDataType")]
    public partial class PreviousPartialResultsDataType {
        
        private string codeField;
        
        private string scoreField;
        
        private string oppScoreField;
        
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
        public string Score {
            get {
                return this.scoreField;
            }
            set {
                this.scoreField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string OppScore {
            get {
                return this.oppScoreField;
            }
            set {
                this.oppScoreField = value;
            }
        }
    }
}
