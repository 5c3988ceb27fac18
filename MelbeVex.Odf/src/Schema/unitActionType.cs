namespace MelbeVex.Odf.Schema
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class unitActionType
    {
        private extendedActionType[] extendedActionField;

        private competitorUnitActionType[] competitorField;

        private officialResultsType[] officialsField;

        private pictureType imageDataField;

        private string idField;

        private string pIdField;

        private string periodField;

        private int orderField;

        private string actionField;

        private string actionAddField;

        private string actionDescField;

        private string commentField;

        private string whenField;

        private string resultField;

        private string scoreHField;

        private string scoreAField;

        private string leadHField;

        private string leadAField;

        private string sO_HField;

        private string sO_AField;

        private string rallyField;

        private string winField;

        private string speedField;

        private string locField;

        private string xField;

        private string yField;

        private string zField;

        private string lineField;

        private System.DateTime timeStampField;

        private bool timeStampFieldSpecified;

        public unitActionType()
        {
            this.actionField = "";
            this.actionAddField = "";
            this.actionDescField = "";
            this.commentField = "";
            this.whenField = "";
            this.resultField = "";
            this.scoreHField = "";
            this.scoreAField = "";
            this.leadHField = "";
            this.leadAField = "";
            this.sO_HField = "";
            this.sO_AField = "";
            this.rallyField = "";
            this.winField = "";
            this.speedField = "";
            this.locField = "";
            this.xField = "";
            this.yField = "";
            this.zField = "";
            this.lineField = "";
        }

        [XmlElement("ExtendedAction")]
        public extendedActionType[] ExtendedAction
        {
            get
            {
                return this.extendedActionField;
            }
            set
            {
                this.extendedActionField = value;
            }
        }

        [XmlElement("Competitor")]
        public competitorUnitActionType[] Competitor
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

        [XmlArrayItem("Official", IsNullable = false)]
        public officialResultsType[] Officials
        {
            get
            {
                return this.officialsField;
            }
            set
            {
                this.officialsField = value;
            }
        }

        public pictureType ImageData
        {
            get
            {
                return this.imageDataField;
            }
            set
            {
                this.imageDataField = value;
            }
        }

        [XmlAttribute]
        public string Id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }

        [XmlAttribute]
        public string PId
        {
            get
            {
                return this.pIdField;
            }
            set
            {
                this.pIdField = value;
            }
        }

        [XmlAttribute]
        public string Period
        {
            get
            {
                return this.periodField;
            }
            set
            {
                this.periodField = value;
            }
        }

        [XmlAttribute]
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

        [XmlAttribute]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string Action
        {
            get
            {
                return this.actionField;
            }
            set
            {
                this.actionField = value;
            }
        }

        [XmlAttribute]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string ActionAdd
        {
            get
            {
                return this.actionAddField;
            }
            set
            {
                this.actionAddField = value;
            }
        }

        [XmlAttribute]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string ActionDesc
        {
            get
            {
                return this.actionDescField;
            }
            set
            {
                this.actionDescField = value;
            }
        }

        [XmlAttribute]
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

        [XmlAttribute]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string When
        {
            get
            {
                return this.whenField;
            }
            set
            {
                this.whenField = value;
            }
        }

        [XmlAttribute]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string Result
        {
            get
            {
                return this.resultField;
            }
            set
            {
                this.resultField = value;
            }
        }

        [XmlAttribute]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string ScoreH
        {
            get
            {
                return this.scoreHField;
            }
            set
            {
                this.scoreHField = value;
            }
        }

        [XmlAttribute]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string ScoreA
        {
            get
            {
                return this.scoreAField;
            }
            set
            {
                this.scoreAField = value;
            }
        }

        [XmlAttribute]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string LeadH
        {
            get
            {
                return this.leadHField;
            }
            set
            {
                this.leadHField = value;
            }
        }

        [XmlAttribute]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string LeadA
        {
            get
            {
                return this.leadAField;
            }
            set
            {
                this.leadAField = value;
            }
        }

        [XmlAttribute]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string SO_H
        {
            get
            {
                return this.sO_HField;
            }
            set
            {
                this.sO_HField = value;
            }
        }

        [XmlAttribute]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string SO_A
        {
            get
            {
                return this.sO_AField;
            }
            set
            {
                this.sO_AField = value;
            }
        }

        [XmlAttribute]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string Rally
        {
            get
            {
                return this.rallyField;
            }
            set
            {
                this.rallyField = value;
            }
        }

        [XmlAttribute]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string Win
        {
            get
            {
                return this.winField;
            }
            set
            {
                this.winField = value;
            }
        }

        [XmlAttribute]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string Speed
        {
            get
            {
                return this.speedField;
            }
            set
            {
                this.speedField = value;
            }
        }

        [XmlAttribute]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string Loc
        {
            get
            {
                return this.locField;
            }
            set
            {
                this.locField = value;
            }
        }

        [XmlAttribute]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string X
        {
            get
            {
                return this.xField;
            }
            set
            {
                this.xField = value;
            }
        }

        [XmlAttribute()]
        [System.ComponentModel.DefaultValue("")]
        public string Y
        {
            get
            {
                return this.yField;
            }
            set
            {
                this.yField = value;
            }
        }

        [XmlAttribute()]
        [System.ComponentModel.DefaultValue("")]
        public string Z
        {
            get
            {
                return this.zField;
            }
            set
            {
                this.zField = value;
            }
        }

        [XmlAttribute()]
        [System.ComponentModel.DefaultValue("")]
        public string Line
        {
            get
            {
                return this.lineField;
            }
            set
            {
                this.lineField = value;
            }
        }

        [XmlAttribute()]
        public System.DateTime TimeStamp
        {
            get
            {
                return this.timeStampField;
            }
            set
            {
                this.timeStampField = value;
            }
        }

        [XmlIgnore()]
        public bool TimeStampSpecified
        {
            get
            {
                return this.timeStampFieldSpecified;
            }
            set
            {
                this.timeStampFieldSpecified = value;
            }
        }
    }
}
