namespace DradeZa.Feed.Extensions.Odf.Dalvatix.Model
{
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [System.Xml.Serialization.XmlType(TypeName = "guideType")]
    public class GuideType
    {

        private string guideIDField;
        private string guideFamilyNameField;
        private string guideGivenNameField;
        private string orderField;
        [System.Xml.Serialization.XmlAttribute()]
        public string GuideID
        {
            get
            {
                return this.guideIDField;
            }
            set
            {
                this.guideIDField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string GuideFamilyName
        {
            get
            {
                return this.guideFamilyNameField;
            }
            set
            {
                this.guideFamilyNameField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string GuideGivenName
        {
            get
            {
                return this.guideGivenNameField;
            }
            set
            {
                this.guideGivenNameField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute(DataType = "integer")]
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
    }
}
