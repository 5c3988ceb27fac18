using System;
using System.Collections.ObjectModel;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;

namespace DradeZa.Feed.Extensions.Odf.Dalvatix.Model
{
    [GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [Serializable()]
    [XmlType(TypeName = "teamType")]
    public partial class TeamType
    {
        private Collection<TeamofteamscompositionType> compositionField;
        private RegisteredDisciplineType disciplineField;
        private string codeField;
        private string statusField;
        private string organisationField;
        private string nameField;
        private string shortNameField;
        private string tVTeamNameField;
        private string pSCBNameField;
        private string pSCBShortNameField;
        private string pSCBLongNameField;
        private string genderField;
        private string teamTypeField;
        
        [XmlArrayItem("Team", IsNullable=false)]
        public Collection<TeamofteamscompositionType> Composition
        {
            get
            {
                return this.compositionField;
            }
            set
            {
                this.compositionField = value;
            }
        }
        
        public RegisteredDisciplineType Discipline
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
        public string Status
        {
            get
            {
                return this.statusField;
            }
            set
            {
                this.statusField = value;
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
        public string ShortName
        {
            get
            {
                return this.shortNameField;
            }
            set
            {
                this.shortNameField = value;
            }
        }
        
        [XmlAttribute()]
        public string TVTeamName
        {
            get
            {
                return this.tVTeamNameField;
            }
            set
            {
                this.tVTeamNameField = value;
            }
        }
        
        [XmlAttribute()]
        public string PSCBName
        {
            get
            {
                return this.pSCBNameField;
            }
            set
            {
                this.pSCBNameField = value;
            }
        }
        
        [XmlAttribute()]
        public string PSCBShortName
        {
            get
            {
                return this.pSCBShortNameField;
            }
            set
            {
                this.pSCBShortNameField = value;
            }
        }
        
        [XmlAttribute()]
        public string PSCBLongName
        {
            get
            {
                return this.pSCBLongNameField;
            }
            set
            {
                this.pSCBLongNameField = value;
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
        
        [XmlAttribute(AttributeName = "TeamType")]
        public string TeamTypeAttribute
        {
            get
            {
                return this.teamTypeField;
            }
            set
            {
                this.teamTypeField = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeComposition()
        {
            return Composition != null && Composition.Count > 0;
        }      
    }
}
