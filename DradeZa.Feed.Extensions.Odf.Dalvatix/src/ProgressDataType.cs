namespace DradeZa.Feed.Extensions.Odf.Dalvatix.Model
{
    using System;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute("progressDataType")]
    public partial class ProgressDataType {
        
        private Collection<ExtensionType> extensionField;
        
        private string lastUnitField;
        
        private int unitsTotalField;
        
        private bool unitsTotalFieldSpecified;
        
        private int unitsCompleteField;
        
        private bool unitsCompleteFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute("Extension")]
        public Collection<ExtensionType> Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LastUnit {
            get {
                return this.lastUnitField;
            }
            set {
                this.lastUnitField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="UnitsTotal")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int _UnitsTotal {
            get {
                return this.unitsTotalField;
            }
            set {
                this.unitsTotalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool _UnitsTotalSpecified {
            get {
                return this.unitsTotalFieldSpecified;
            }
            set {
                this.unitsTotalFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="UnitsComplete")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int _UnitsComplete {
            get {
                return this.unitsCompleteField;
            }
            set {
                this.unitsCompleteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool _UnitsCompleteSpecified {
            get {
                return this.unitsCompleteFieldSpecified;
            }
            set {
                this.unitsCompleteFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int? UnitsTotal {
            get {
                if ((this.unitsTotalFieldSpecified == true)) {
                    return this.unitsTotalField;
                }
                else {
                    return null;
                }
            }
            set {
                if ((value != null)) {
                    this.unitsTotalField = value.Value;
                    this.unitsTotalFieldSpecified = true;
                }
                else {
                    this.unitsTotalFieldSpecified = false;
                }
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int? UnitsComplete {
            get {
                if ((this.unitsCompleteFieldSpecified == true)) {
                    return this.unitsCompleteField;
                }
                else {
                    return null;
                }
            }
            set {
                if ((value != null)) {
                    this.unitsCompleteField = value.Value;
                    this.unitsCompleteFieldSpecified = true;
                }
                else {
                    this.unitsCompleteFieldSpecified = false;
                }
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeExtension() {
            return (this.Extension != null && this.Extension.Count > 0);
        }
    }
}
