using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace MelbeVex.Odf.Schema {
    
    
    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class extendedDataType {
        
        private extensionType[] extensionField;
        
        private unitInfoCompetitorType[] competitorField;
        
        private string typeField;
        
        private string codeField;

        private string posField;
        
        private string valueField;

        /// <remarks/>
        public extendedDataType(string type, string code, string value)
        {
            Code = code;
            Type = type;
            Value = value;
        }

        /// <remarks/>
        public extendedDataType(string type, string code, string pos, string value)
        {
            Code = code;
            Type = type;
            Pos  = pos;
            Value = value;
        }

        /// <remarks/>
        public extendedDataType() {
        }
        
        /// <remarks/>
        [XmlElementAttribute("Extension")]
        public extensionType[] Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute("Competitor")]
        public unitInfoCompetitorType[] Competitor {
            get {
                return this.competitorField;
            }
            set {
                this.competitorField = value;
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }

        [XmlAttribute]
        public string Pos {
            get { return posField; }
            set
            {
                posField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
}
