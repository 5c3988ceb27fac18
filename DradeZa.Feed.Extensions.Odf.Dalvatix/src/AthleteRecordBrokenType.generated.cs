using System;
using System.Collections.ObjectModel;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;

namespace DradeZa.Feed.Extensions.Odf.Dalvatix.Model
{
    [GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [Serializable()]
    [XmlType(TypeName = "athleteRecordBrokenType")]
    public partial class AthleteRecordBrokenType
    {
        private AthleteDescriptionType descriptionField;
        private Collection<ExtRecordBrokenType> extRecordsField;
        private GuideType[] itemsField;
        private string codeField;
        private string orderField;
        
        public AthleteDescriptionType Description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                this.descriptionField = value;
            }
        }
        
        [XmlArrayItem("ExtRecord", IsNullable=false)]
        public Collection<ExtRecordBrokenType> ExtRecords
        {
            get
            {
                return this.extRecordsField;
            }
            set
            {
                this.extRecordsField = value;
            }
        }
        
        [XmlElement("Guide")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public GuideType[] _Items
        {
            get
            {
                return this.itemsField;
            }
            set
            {
                this.itemsField = value;
            }
        }
        
        [XmlAttribute()]
        public string Code
        {
            get
            {
                return this.codeField;
            }
            set
            {
                this.codeField = value;
            }
        }
        
        [XmlAttribute()]
        public string Order
        {
            get
            {
                return this.orderField;
            }
            set
            {
                this.orderField = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeExtRecords()
        {
            return ExtRecords != null && ExtRecords.Count > 0;
        }      
    }
}
