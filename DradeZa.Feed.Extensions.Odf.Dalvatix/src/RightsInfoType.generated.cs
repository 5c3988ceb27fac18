using System;
using System.Collections.ObjectModel;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;

namespace DradeZa.Feed.Extensions.Odf.Dalvatix.Model
{
    [GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [Serializable()]
    public partial class RightsInfoType
    {
        private Collection<ExtensionType> extensionField;
        private string copyrightHolderField;
        private string noticeField;
        private string usageField;
        
        [XmlElement("Extension")]
        public Collection<ExtensionType> Extension
        {
            get
            {
                return this.extensionField;
            }
            set
            {
                this.extensionField = value;
            }
        }
        
        [XmlAttribute()]
        public string CopyrightHolder
        {
            get
            {
                return this.copyrightHolderField;
            }
            set
            {
                this.copyrightHolderField = value;
            }
        }
        
        [XmlAttribute()]
        public string Notice
        {
            get
            {
                return this.noticeField;
            }
            set
            {
                this.noticeField = value;
            }
        }
        
        [XmlAttribute()]
        public string Usage
        {
            get
            {
                return this.usageField;
            }
            set
            {
                this.usageField = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeExtension()
        {
            return Extension != null && Extension.Count > 0;
        }      
    }
}
