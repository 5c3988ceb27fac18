using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace DradeZa.Feed.Extensions.Odf.Dalvatix.Model
{
    [GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [Serializable()]
    [XmlType(TypeName = "teamBIOType")]
    public partial class TeamBIOType
    {
        private TeamBIOLanguageType languageField;
        private BIODisciplineType disciplineField;
        private string genderField;
        private string organisationField;
        private string nameField;
        private string currentField;
        private string externalCodeField;
        private string codeField;
        
        public TeamBIOLanguageType Language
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
        
        public BIODisciplineType Discipline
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
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }
        
        [XmlAttribute()]
        public string Current
        {
            get
            {
                return this.currentField;
            }
            set
            {
                this.currentField = value;
            }
        }
        
        [XmlAttribute()]
        public string ExternalCode
        {
            get
            {
                return this.externalCodeField;
            }
            set
            {
                this.externalCodeField = value;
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
    }
}
