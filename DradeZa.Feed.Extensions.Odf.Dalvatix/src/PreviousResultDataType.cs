namespace DradeZa.Feed.Extensions.Odf.Dalvatix.Model
{
    using System;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [System.SerializableAttribute()]
    public partial class PreviousResultDataType {
        
        private Collection<ExtendedResultsDataType> extendedResultsField;
        
        private Collection<PreviousPartialResultsDataType> partialField;
        
        private string unitField;
        
        private string orderField;
        
        private string opponentField;
        
        private string wLTField;
        
        private string resultField;
        
        private string oppResultField;
        
        private string resultTypeField;

        private string iRMField;

        [System.Xml.Serialization.XmlArrayItemAttribute("ExtendedResult", IsNullable=false)]
        public Collection<ExtendedResultsDataType> ExtendedResults {
            get {
                return this.extendedResultsField;
            }
            set {
                this.extendedResultsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Partial")]
        public Collection<PreviousPartialResultsDataType> Partial {
            get {
                return this.partialField;
            }
            set {
                this.partialField = value;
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
        public string Opponent {
            get {
                return this.opponentField;
            }
            set {
                this.opponentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string WLT {
            get {
                return this.wLTField;
            }
            set {
                this.wLTField = value;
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
        public string OppResult {
            get {
                return this.oppResultField;
            }
            set {
                this.oppResultField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ResultType {
            get {
                return this.resultTypeField;
            }
            set {
                this.resultTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string IRM {
            get {
                return this.iRMField;
            }
            set {
                this.iRMField = value;
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeExtendedResults() {
            return (this.ExtendedResults != null && this.ExtendedResults.Count > 0);
        }
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializePartial() {
            return (this.Partial != null && this.Partial.Count > 0);
        }
    }
}
