namespace MelbeVex.Odf.Schema
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class competitorResultsType
    {
        private competitorDescriptionType descriptionField;

        private string extCompetitorField;

        private string extResultsField;

        private coachType[] coachesField;

        private eventUnitEntryType[] eventUnitEntryField;

        private resultStatType[] statsItemsField;

        private compositionResultsType compositionField;

        private opponentResultsType[] opponentField;

        private string codeField;

        private competitorTypeType typeField;

        private bool typeFieldSpecified;

        private string bibField;

        private string organisationField;

        private string currentField;

        public competitorResultsType()
        {
            this.bibField = "";
            this.organisationField = "";
            this.currentField = "";
        }

        public competitorDescriptionType Description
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

        public string ExtCompetitor
        {
            get
            {
                return this.extCompetitorField;
            }
            set
            {
                this.extCompetitorField = value;
            }
        }

        public string ExtResults
        {
            get
            {
                return this.extResultsField;
            }
            set
            {
                this.extResultsField = value;
            }
        }

        [XmlArrayItem("Coach", IsNullable = false)]
        public coachType[] Coaches
        {
            get
            {
                return this.coachesField;
            }
            set
            {
                this.coachesField = value;
            }
        }

        [XmlElement("EventUnitEntry")]
        public eventUnitEntryType[] EventUnitEntry
        {
            get
            {
                return this.eventUnitEntryField;
            }
            set
            {
                this.eventUnitEntryField = value;
            }
        }

        [XmlArrayItem("StatsItem", IsNullable = false)]
        public resultStatType[] StatsItems
        {
            get
            {
                return this.statsItemsField;
            }
            set
            {
                this.statsItemsField = value;
            }
        }

        public compositionResultsType Composition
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

        [XmlElement("Opponent")]
        public opponentResultsType[] Opponent
        {
            get
            {
                return this.opponentField;
            }
            set
            {
                this.opponentField = value;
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
        public competitorTypeType Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        [XmlIgnore()]
        public bool TypeSpecified
        {
            get
            {
                return this.typeFieldSpecified;
            }
            set
            {
                this.typeFieldSpecified = value;
            }
        }

        [XmlAttribute()]
        [System.ComponentModel.DefaultValue("")]
        public string Bib
        {
            get
            {
                return this.bibField;
            }
            set
            {
                this.bibField = value;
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
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class competitorDescriptionType
    {
        private extendedDescriptionType[] extendedDescriptionField;

        private string teamNameField;

        private string iFIdField;

        public competitorDescriptionType()
        {
            this.iFIdField = "";
        }

        [XmlElement("ExtendedDescription")]
        public extendedDescriptionType[] ExtendedDescription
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

        [XmlAttribute()]
        public string TeamName
        {
            get
            {
                return this.teamNameField;
            }
            set
            {
                this.teamNameField = value;
            }
        }

        [XmlAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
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
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class extendedDescriptionType
    {
        private string typeField;

        private string codeField;

        private string posField;

        private string valueField;

        [XmlAttribute()]
        public string Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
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
        public string Pos
        {
            get
            {
                return this.posField;
            }
            set
            {
                this.posField = value;
            }
        }

        [XmlAttribute()]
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
    public class coachType
    {
        private coachDescriptionType descriptionField;

        private string codeField;

        private string functionField;

        private string orderField;

        private string bibField;

        public coachType()
        {
            this.codeField = "";
            this.functionField = "";
            this.orderField = "";
        }

        public coachDescriptionType Description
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
        [System.ComponentModel.DefaultValueAttribute("")]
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

        [XmlAttribute()]
        public string Bib
        {
            get
            {
                return this.bibField;
            }
            set
            {
                this.bibField = value;
            }
        }
    }
}
