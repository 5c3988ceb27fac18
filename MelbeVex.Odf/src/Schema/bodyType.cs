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
    [XmlRootAttribute("OdfBody", Namespace="", IsNullable=false)]
    public class bodyType {
        
        private competitionType competitionField;
        
        private string noteField;

        private string competitionCodeField;
        
        private string documentCodeField;
        
        private string documentSubcodeField;

        private documentTypeType documentTypeField;

        private string documentSubtypeField;

        private int versionField;

        private resultStatusType resultStatusField;

        private bool resultStatusFieldSpecified;

        private string languageField;

        private feedFlagType feedFlagField;

        private string dateField;
        
        private string timeField;
        
        private string logicalDateField;
        
        private string sourceField;
        
        private string commandParam1Field;
        
        private string commandParam2Field;
        
        private string commandParam3Field;
        
        private string commandParam4Field;
        
        private string commandParam5Field;

        /// <remarks/>
        public competitionType Competition {
            get {
                return this.competitionField;
            }
            set {
                this.competitionField = value;
            }
        }
        
        /// <remarks/>
        public string Note {
            get {
                return this.noteField;
            }
            set {
                this.noteField = value;
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        public string CompetitionCode {
            get {
                return this.competitionCodeField;
            }
            set {
                this.competitionCodeField = value;
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        public string DocumentCode {
            get {
                return this.documentCodeField;
            }
            set {
                this.documentCodeField = value;
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        public string DocumentSubcode {
            get {
                return this.documentSubcodeField;
            }
            set {
                this.documentSubcodeField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public documentTypeType DocumentType {
            get {
                return this.documentTypeField;
            }
            set {
                this.documentTypeField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string DocumentSubtype {
            get {
                return this.documentSubtypeField;
            }
            set {
                this.documentSubtypeField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public int Version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public resultStatusType ResultStatus {
            get {
                return this.resultStatusField;
            }
            set {
                this.resultStatusField = value;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool ResultStatusSpecified {
            get {
                return this.resultStatusFieldSpecified;
            }
            set {
                this.resultStatusFieldSpecified = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Language {
            get {
                return this.languageField;
            }
            set {
                this.languageField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public feedFlagType FeedFlag {
            get {
                return this.feedFlagField;
            }
            set {
                this.feedFlagField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Date {
            get {
                return this.dateField;
            }
            set {
                this.dateField = value;
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Time {
            get {
                return this.timeField;
            }
            set {
                this.timeField = value;
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        public string LogicalDate {
            get {
                return this.logicalDateField;
            }
            set {
                this.logicalDateField = value;
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Source {
            get {
                return this.sourceField;
            }
            set {
                this.sourceField = value;
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        public string CommandParam1 {
            get {
                return this.commandParam1Field;
            }
            set {
                this.commandParam1Field = value;
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        public string CommandParam2 {
            get {
                return this.commandParam2Field;
            }
            set {
                this.commandParam2Field = value;
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        public string CommandParam3 {
            get {
                return this.commandParam3Field;
            }
            set {
                this.commandParam3Field = value;
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        public string CommandParam4 {
            get {
                return this.commandParam4Field;
            }
            set {
                this.commandParam4Field = value;
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        public string CommandParam5 {
            get {
                return this.commandParam5Field;
            }
            set {
                this.commandParam5Field = value;
            }
        }
    }
}
