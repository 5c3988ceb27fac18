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
    public class extendedResultsDataType {
        
        private extensionType[] extensionField;
        
        private string typeField;
        
        private string codeField;

        private string posField;
        
        private string valueField;
        
        private string value2Field;
        
        private string valueTypeField;
        
        private string iRMField;
        
        private string rankField;

        private rankEqualType rankEqualField;

        private bool rankEqualFieldSpecified;

        private string sortOrderField;
        
        private string diffField;
        
        private string speedField;
        
        private string moveField;
        
        private string ptyField;
        
        private string discardField;
        
        private string arriveField;

        private UncheckedType uncheckedField;

        private bool uncheckedFieldSpecified;

        /// <remarks/>
        public extendedResultsDataType(string type, string code, string value) {
            this.Type = type;
            this.Code = code;
            this.Value = value;
        }

        /// <remarks/>
        public extendedResultsDataType(string type, string code) {
            this.Type = type;
            this.Code = code;
        }

        /// <remarks/>
        public extendedResultsDataType() {
            this.valueTypeField = "";
            this.iRMField = "";
            this.rankField = "";
            this.diffField = "";
            this.speedField = "";
            this.moveField = "";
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
        [DefaultValueAttribute("")]
        public string ValueType {
            get {
                return this.valueTypeField;
            }
            set {
                this.valueTypeField = value;
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        [DefaultValueAttribute("")]
        public string IRM {
            get {
                return this.iRMField;
            }
            set {
                this.iRMField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        [DefaultValueAttribute("")]
        public string Rank {
            get {
                return this.rankField;
            }
            set {
                this.rankField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public rankEqualType RankEqual {
            get {
                return this.rankEqualField;
            }
            set {
                this.rankEqualField = value;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool RankEqualSpecified {
            get {
                return this.rankEqualFieldSpecified;
            }
            set {
                this.rankEqualFieldSpecified = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute(DataType="integer")]
        public string SortOrder {
            get {
                return this.sortOrderField;
            }
            set {
                this.sortOrderField = value;
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        [DefaultValueAttribute("")]
        public string Diff {
            get {
                return this.diffField;
            }
            set {
                this.diffField = value;
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        [DefaultValueAttribute("")]
        public string Speed {
            get {
                return this.speedField;
            }
            set {
                this.speedField = value;
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        [DefaultValueAttribute("")]
        public string Move {
            get {
                return this.moveField;
            }
            set {
                this.moveField = value;
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Pty {
            get {
                return this.ptyField;
            }
            set {
                this.ptyField = value;
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Discard {
            get {
                return this.discardField;
            }
            set {
                this.discardField = value;
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Arrive {
            get {
                return this.arriveField;
            }
            set {
                this.arriveField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public UncheckedType Unchecked {
            get {
                return this.uncheckedField;
            }
            set {
                this.uncheckedField = value;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool UncheckedSpecified {
            get {
                return this.uncheckedFieldSpecified;
            }
            set {
                this.uncheckedFieldSpecified = value;
            }
        }
    }
}
