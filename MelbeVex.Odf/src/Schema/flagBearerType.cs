namespace MelbeVex.Odf.Schema
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class flagBearerDescriptionType
    {
        private string givenNameField;

        private string familyNameField;

        private string genderField;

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
    public class flagBearerType
    {
        private flagBearerDescriptionType descriptionField;

        private int orderField;

        private string organisationField;

        private string codeField;

        private string volunteerField;

        private string disciplineField;

        private string embargoField;

        private string commentField;

        public flagBearerType()
        {
            this.organisationField = "";
            this.codeField = "";
            this.volunteerField = "";
            this.disciplineField = "";
            this.embargoField = "";
            this.commentField = "";
        }

        public flagBearerDescriptionType Description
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

        [XmlAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string Organisation
        {
            get
            {
                return this.organisationField;
            }
            set
            {
                this.organisationField = value;
            }
        }

        [XmlAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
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
        [System.ComponentModel.DefaultValueAttribute("")]
        public string Volunteer
        {
            get
            {
                return this.volunteerField;
            }
            set
            {
                this.volunteerField = value;
            }
        }

        [XmlAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string Discipline
        {
            get
            {
                return this.disciplineField;
            }
            set
            {
                this.disciplineField = value;
            }
        }

        [XmlAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string Embargo
        {
            get
            {
                return this.embargoField;
            }
            set
            {
                this.embargoField = value;
            }
        }

        [XmlAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string Comment
        {
            get
            {
                return this.commentField;
            }
            set
            {
                this.commentField = value;
            }
        }
    }
}
