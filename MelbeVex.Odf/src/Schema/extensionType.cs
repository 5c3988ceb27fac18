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
    public class extensionType {
        
        private string codeField;

        private string posField;
        
        private string valueField;
        
        private string value2Field;
        
        private string classField;
        /// <remarks/>
        public extensionType(string code, string value)
        {
            Code = code;
            Value = value;
        }

        /// <remarks/>
        public extensionType(string code, string pos, string value)
        {
            Code = code;
            Pos  = pos;
            Value = value;
        }

        /// <remarks/>
        public extensionType(string code, string pos, string value, string value2)
        {
            Code = code;
            Pos  = pos;
            Value = value;
            Value2 = value2;
        }

        public extensionType() {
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
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Value2 {
            get {
                return this.value2Field;
            }
            set {
                this.value2Field = value;
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Class {
            get {
                return this.classField;
            }
            set {
                this.classField = value;
            }
        }
    }
}
