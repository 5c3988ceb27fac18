namespace MelbeVex.Odf.Schema
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class extRankType
    {
        private extensionType[] extensionField;

        private string typeField;

        private string codeField;

        private string posField;

        private string valueField;

        private string valueTypeField;

        private string rankField;

        private string rankEqualField;

        public extRankType()
        {
            this.typeField = "";
            this.codeField = "";
            this.posField = "";
            this.valueField = "";
            this.valueTypeField = "";
            this.rankField = "";
            this.rankEqualField = "";
        }

        [XmlElement("Extension")]
        public extensionType[] Extension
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
        [System.ComponentModel.DefaultValueAttribute("")]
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
        [System.ComponentModel.DefaultValueAttribute("")]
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

        [XmlAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string ValueType
        {
            get
            {
                return this.valueTypeField;
            }
            set
            {
                this.valueTypeField = value;
            }
        }

        [XmlAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string Rank
        {
            get
            {
                return this.rankField;
            }
            set
            {
                this.rankField = value;
            }
        }

        [XmlAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string RankEqual
        {
            get
            {
                return this.rankEqualField;
            }
            set
            {
                this.rankEqualField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class rankinglistCompType
    {
        private extensionType[] extensionField;

        private string valueField;

        private string valueTypeField;

        private string posField;

        private string rankField;

        private string rankEqualField;

        private string discardedField;

        public rankinglistCompType()
        {
            this.valueField = "";
            this.valueTypeField = "";
            this.posField = "";
            this.rankField = "";
            this.rankEqualField = "";
            this.discardedField = "";
        }

        [XmlElement("Extension")]
        public extensionType[] Extension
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
        [System.ComponentModel.DefaultValueAttribute("")]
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

        [XmlAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string ValueType
        {
            get
            {
                return this.valueTypeField;
            }
            set
            {
                this.valueTypeField = value;
            }
        }

        [XmlAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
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
        [System.ComponentModel.DefaultValueAttribute("")]
        public string Rank
        {
            get
            {
                return this.rankField;
            }
            set
            {
                this.rankField = value;
            }
        }

        [XmlAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string RankEqual
        {
            get
            {
                return this.rankEqualField;
            }
            set
            {
                this.rankEqualField = value;
            }
        }

        [XmlAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string Discarded
        {
            get
            {
                return this.discardedField;
            }
            set
            {
                this.discardedField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class extRankingType
    {
        private rankinglistCompType[] listCompField;

        private extRankType[] extRankField;

        [XmlElement("ListComp")]
        public rankinglistCompType[] ListComp
        {
            get
            {
                return this.listCompField;
            }
            set
            {
                this.listCompField = value;
            }
        }

        [XmlElement("ExtRank")]
        public extRankType[] ExtRank
        {
            get
            {
                return this.extRankField;
            }
            set
            {
                this.extRankField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class rankingType
    {
        private extRankingType extRankingField;

        private competitorResultsType competitorField;

        private string rankField;

        private string rankEqualField;

        private string valueField;

        private string valueTypeField;

        private string previousValueField;

        private string movementField;

        private int sortOrderField;

        private string competitionField;

        private string dateField;

        private string placeField;

        private string countryField;

        public rankingType()
        {
            this.rankEqualField = "";
            this.valueField = "";
            this.valueTypeField = "";
            this.previousValueField = "";
            this.movementField = "";
            this.competitionField = "";
            this.placeField = "";
            this.countryField = "";
        }

        public extRankingType ExtRanking
        {
            get
            {
                return this.extRankingField;
            }
            set
            {
                this.extRankingField = value;
            }
        }

        public competitorResultsType Competitor
        {
            get
            {
                return this.competitorField;
            }
            set
            {
                this.competitorField = value;
            }
        }

        [XmlAttribute()]
        public string Rank
        {
            get
            {
                return this.rankField;
            }
            set
            {
                this.rankField = value;
            }
        }

        [XmlAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string RankEqual
        {
            get
            {
                return this.rankEqualField;
            }
            set
            {
                this.rankEqualField = value;
            }
        }

        [XmlAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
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

        [XmlAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string ValueType
        {
            get
            {
                return this.valueTypeField;
            }
            set
            {
                this.valueTypeField = value;
            }
        }

        [XmlAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string PreviousValue
        {
            get
            {
                return this.previousValueField;
            }
            set
            {
                this.previousValueField = value;
            }
        }

        [XmlAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string Movement
        {
            get
            {
                return this.movementField;
            }
            set
            {
                this.movementField = value;
            }
        }

        [XmlAttribute()]
        public int SortOrder
        {
            get
            {
                return this.sortOrderField;
            }
            set
            {
                this.sortOrderField = value;
            }
        }

        [XmlAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string Competition
        {
            get
            {
                return this.competitionField;
            }
            set
            {
                this.competitionField = value;
            }
        }

        [XmlAttribute()]
        public string Date
        {
            get
            {
                return this.dateField;
            }
            set
            {
                this.dateField = value;
            }
        }

        [XmlAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string Place
        {
            get
            {
                return this.placeField;
            }
            set
            {
                this.placeField = value;
            }
        }

        [XmlAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string Country
        {
            get
            {
                return this.countryField;
            }
            set
            {
                this.countryField = value;
            }
        }
    }
}
