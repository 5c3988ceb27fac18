namespace DradeZa.Feed.Extensions.Odf.Dalvatix.Model
{
    using System;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute("dateTimeType")]
    public partial class DateTimeType {
        
        private string updateField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Update {
            get {
                return this.updateField;
            }
            set {
                this.updateField = value;
            }
        }
    }
}
