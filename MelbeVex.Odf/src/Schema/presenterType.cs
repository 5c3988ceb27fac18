namespace MelbeVex.Odf.Schema
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class presenterDetailType
    {
        private string languageField;

        private string presenterNameField;

        private string presenterLongNameField;

        private string roleField;

        private string highlightField;

        private string valueField;

        [XmlAttribute()]
        public string Language
        {
            get
            {
                return this.languageField;
            }
            set
            {
                this.languageField = value;
            }
        }

        [XmlAttribute()]
        public string PresenterName
        {
            get
            {
                return this.presenterNameField;
            }
            set
            {
                this.presenterNameField = value;
            }
        }

        [XmlAttribute()]
        public string PresenterLongName
        {
            get
            {
                return this.presenterLongNameField;
            }
            set
            {
                this.presenterLongNameField = value;
            }
        }

        [XmlAttribute()]
        public string Role
        {
            get
            {
                return this.roleField;
            }
            set
            {
                this.roleField = value;
            }
        }

        [XmlAttribute()]
        public string Highlight
        {
            get
            {
                return this.highlightField;
            }
            set
            {
                this.highlightField = value;
            }
        }

        [XmlText()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class presenterDescriptionType
    {
        private string givenNameField;

        private string familyNameField;

        private string genderField;

        private string nationalityField;

        private string valueField;

        [XmlAttribute()]
        public string GivenName
        {
            get
            {
                return this.givenNameField;
            }
            set
            {
                this.givenNameField = value;
            }
        }

        [XmlAttribute()]
        public string FamilyName
        {
            get
            {
                return this.familyNameField;
            }
            set
            {
                this.familyNameField = value;
            }
        }

        [XmlAttribute()]
        public string Gender
        {
            get
            {
                return this.genderField;
            }
            set
            {
                this.genderField = value;
            }
        }

        [XmlAttribute()]
        public string Nationality
        {
            get
            {
                return this.nationalityField;
            }
            set
            {
                this.nationalityField = value;
            }
        }

        [XmlText()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class presenterType
    {
        private presenterDescriptionType descriptionField;

        private presenterDetailType[] detailField;

        private string codeField;

        private int medalRankField;

        private bool medalRankFieldSpecified;

        private string functionField;

        private int orderField;

        public presenterDescriptionType Description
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

        [XmlElement("Detail")]
        public presenterDetailType[] Detail
        {
            get
            {
                return this.detailField;
            }
            set
            {
                this.detailField = value;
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
        public int MedalRank
        {
            get
            {
                return this.medalRankField;
            }
            set
            {
                this.medalRankField = value;
            }
        }

        [XmlIgnore()]
        public bool MedalRankSpecified
        {
            get
            {
                return this.medalRankFieldSpecified;
            }
            set
            {
                this.medalRankFieldSpecified = value;
            }
        }

        [XmlAttribute()]
        public string Function
        {
            get
            {
                return this.functionField;
            }
            set
            {
                this.functionField = value;
            }
        }

        [XmlAttribute()]
        public int Order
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class presentationType
    {
        private presenterType[] presenterField;

        private string eventField;

        private string eventNameField;

        public presentationType()
        {
            this.eventNameField = "";
        }

        [XmlElement("Presenter")]
        public presenterType[] Presenter
        {
            get
            {
                return this.presenterField;
            }
            set
            {
                this.presenterField = value;
            }
        }

        [XmlAttribute()]
        public string Event
        {
            get
            {
                return this.eventField;
            }
            set
            {
                this.eventField = value;
            }
        }

        [XmlAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string EventName
        {
            get
            {
                return this.eventNameField;
            }
            set
            {
                this.eventNameField = value;
            }
        }
    }
}
