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
    public class unitActionsType {
        
        private unitActionType[] actionField;
        
        private string homeField;
        
        private string awayField;

        /// <remarks/>
        public unitActionsType() {
            this.homeField = "";
            this.awayField = "";
        }

        /// <remarks/>
        [XmlElementAttribute("Action")]
        public unitActionType[] Action {
            get {
                return this.actionField;
            }
            set {
                this.actionField = value;
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        [DefaultValueAttribute("")]
        public string Home {
            get {
                return this.homeField;
            }
            set {
                this.homeField = value;
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        [DefaultValueAttribute("")]
        public string Away {
            get {
                return this.awayField;
            }
            set {
                this.awayField = value;
            }
        }
    }
}
