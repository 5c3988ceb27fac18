namespace DradeZa.Feed.Extensions.Odf.Dalvatix.Model
{
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [System.Xml.Serialization.XmlType(TypeName = "athleteDescriptionType")]
    public class AthleteDescriptionType
    {

        private System.Collections.ObjectModel.Collection<ExtendedDescriptionType> extendedDescriptionField;
        private string givenNameField;
        private string familyNameField;
        private string genderField;
        private string organisationField;
        private string birthDateField;
        private string iFIdField;
        private string classField;
        private string horseField;
        [System.Xml.Serialization.XmlElement("ExtendedDescription")]
        public System.Collections.ObjectModel.Collection<ExtendedDescriptionType> ExtendedDescription
        {
            get
            {
                return this.extendedDescriptionField;
            }
            set
            {
                this.extendedDescriptionField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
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

        [System.Xml.Serialization.XmlAttribute()]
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

        [System.Xml.Serialization.XmlAttribute()]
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

        [System.Xml.Serialization.XmlAttribute()]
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

        [System.Xml.Serialization.XmlAttribute()]
        public string BirthDate
        {
            get
            {
                return this.birthDateField;
            }
            set
            {
                this.birthDateField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string IFId
        {
            get
            {
                return this.iFIdField;
            }
            set
            {
                this.iFIdField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Class
        {
            get
            {
                return this.classField;
            }
            set
            {
                this.classField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Horse
        {
            get
            {
                return this.horseField;
            }
            set
            {
                this.horseField = value;
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeExtendedDescription()
        {
        return this.ExtendedDescription != null && this.ExtendedDescription.Count > 0;
        }
    }
}
