namespace DradeZa.Feed.Extensions.Odf.Dalvatix.Model
{
    using System;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "scheduleUnitType")]
    public partial class ScheduleUnitType : object
    {
        private System.Collections.ObjectModel.Collection<EstimatedStartTextType> startTextField;

        private System.Collections.ObjectModel.Collection<ItemNameType> itemNameField;

        private System.Collections.ObjectModel.Collection<ItemDescriptionType> itemDescriptionField;

        private VenueDescriptionType venueDescriptionField;

        private System.Collections.ObjectModel.Collection<ScheduleStartType> startListField;

        private ResultType[] itemsField;

        private string codeField;

        private string phaseTypeField;

        private string unitNumField;

        private ScheduleStatusType scheduleStatusField;

        private System.DateTimeOffset startDateField;

        private bool startDateFieldSpecified;

        private string hideStartDateField;

        private System.DateTimeOffset endDateField;

        private bool endDateFieldSpecified;

        private string hideEndDateField;

        private System.DateTimeOffset actualStartDateField;

        private bool actualStartDateFieldSpecified;

        private System.DateTimeOffset actualEndDateField;

        private bool actualEndDateFieldSpecified;

        private string orderField;

        private UnitMedalType medalField;

        private bool medalFieldSpecified;

        private string venueField;

        private string locationField;

        private string sessionCodeField;

        private string hideUnitNumField;

        [System.Xml.Serialization.XmlElementAttribute("StartText")]
        public System.Collections.ObjectModel.Collection<EstimatedStartTextType> StartText
        {
            get
            {
                return this.startTextField;
            }
            set
            {
                this.startTextField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("ItemName")]
        public System.Collections.ObjectModel.Collection<ItemNameType> ItemName
        {
            get
            {
                return this.itemNameField;
            }
            set
            {
                this.itemNameField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("ItemDescription")]
        public System.Collections.ObjectModel.Collection<ItemDescriptionType> ItemDescription
        {
            get
            {
                return this.itemDescriptionField;
            }
            set
            {
                this.itemDescriptionField = value;
            }
        }

        public VenueDescriptionType VenueDescription
        {
            get
            {
                return this.venueDescriptionField;
            }
            set
            {
                this.venueDescriptionField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Start", IsNullable = false)]
        public System.Collections.ObjectModel.Collection<ScheduleStartType> StartList
        {
            get
            {
                return this.startListField;
            }
            set
            {
                this.startListField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Result")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        public ResultType[] _Items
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

        [System.Xml.Serialization.XmlAttributeAttribute()]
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

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PhaseType
        {
            get
            {
                return this.phaseTypeField;
            }
            set
            {
                this.phaseTypeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string UnitNum
        {
            get
            {
                return this.unitNumField;
            }
            set
            {
                this.unitNumField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ScheduleStatusType ScheduleStatus
        {
            get
            {
                return this.scheduleStatusField;
            }
            set
            {
                this.scheduleStatusField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        public System.DateTimeOffset _StartDate
        {
            get
            {
                return this.startDateField;
            }
            set
            {
                this.startDateField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        public bool _StartDateSpecified
        {
            get
            {
                return this.startDateFieldSpecified;
            }
            set
            {
                this.startDateFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string HideStartDate
        {
            get
            {
                return this.hideStartDateField;
            }
            set
            {
                this.hideStartDateField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        public System.DateTimeOffset _EndDate
        {
            get
            {
                return this.endDateField;
            }
            set
            {
                this.endDateField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        public bool _EndDateSpecified
        {
            get
            {
                return this.endDateFieldSpecified;
            }
            set
            {
                this.endDateFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string HideEndDate
        {
            get
            {
                return this.hideEndDateField;
            }
            set
            {
                this.hideEndDateField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        public System.DateTimeOffset _ActualStartDate
        {
            get
            {
                return this.actualStartDateField;
            }
            set
            {
                this.actualStartDateField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        public bool _ActualStartDateSpecified
        {
            get
            {
                return this.actualStartDateFieldSpecified;
            }
            set
            {
                this.actualStartDateFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        public System.DateTimeOffset _ActualEndDate
        {
            get
            {
                return this.actualEndDateField;
            }
            set
            {
                this.actualEndDateField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        public bool _ActualEndDateSpecified
        {
            get
            {
                return this.actualEndDateFieldSpecified;
            }
            set
            {
                this.actualEndDateFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "integer")]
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

        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "Medal")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        public UnitMedalType _Medal
        {
            get
            {
                return this.medalField;
            }
            set
            {
                this.medalField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        public bool _MedalSpecified
        {
            get
            {
                return this.medalFieldSpecified;
            }
            set
            {
                this.medalFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Venue
        {
            get
            {
                return this.venueField;
            }
            set
            {
                this.venueField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Location
        {
            get
            {
                return this.locationField;
            }
            set
            {
                this.locationField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SessionCode
        {
            get
            {
                return this.sessionCodeField;
            }
            set
            {
                this.sessionCodeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string HideUnitNum
        {
            get
            {
                return this.hideUnitNumField;
            }
            set
            {
                this.hideUnitNumField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "StartDate")]
        public string StartDate
        {
            get
            {
                if (startDateFieldSpecified)
                {
                    return startDateField.ToString("yyyy-MM-ddTHH:mm:sszzz");
                }
                return null;
            }
            set
            {
                startDateFieldSpecified = (value != null);
                if ((value != null))
                {
                    startDateField = System.DateTimeOffset.Parse(value);
                }
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "EndDate")]
        public string EndDate
        {
            get
            {
                if (endDateFieldSpecified)
                {
                    return endDateField.ToString("yyyy-MM-ddTHH:mm:sszzz");
                }
                return null;
            }
            set
            {
                endDateFieldSpecified = (value != null);
                if ((value != null))
                {
                    endDateField = System.DateTimeOffset.Parse(value);
                }
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "ActualStartDate")]
        public string ActualStartDate
        {
            get
            {
                if (actualStartDateFieldSpecified)
                {
                    return actualStartDateField.ToString("yyyy-MM-ddTHH:mm:sszzz");
                }
                return null;
            }
            set
            {
                actualStartDateFieldSpecified = (value != null);
                if ((value != null))
                {
                    actualStartDateField = System.DateTimeOffset.Parse(value);
                }
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "ActualEndDate")]
        public string ActualEndDate
        {
            get
            {
                if (actualEndDateFieldSpecified)
                {
                    return actualEndDateField.ToString("yyyy-MM-ddTHH:mm:sszzz");
                }
                return null;
            }
            set
            {
                actualEndDateFieldSpecified = (value != null);
                if ((value != null))
                {
                    actualEndDateField = System.DateTimeOffset.Parse(value);
                }
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public UnitMedalType? Medal
        {
            get
            {
                return medalFieldSpecified ? medalField : (UnitMedalType?)null;
            }
            set
            {
                if (value != null)
                {
                    medalFieldSpecified = true;
                    medalField = value.Value;
                }
                else
                {
                    medalFieldSpecified = false;
                }
            }
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeStartText()
        {
            return (StartText != null && StartText.Count > 0);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeItemName()
        {
            return (ItemName != null && ItemName.Count > 0);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeItemDescription()
        {
            return (ItemDescription != null && ItemDescription.Count > 0);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeStartList()
        {
            return (StartList != null && StartList.Count > 0);
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "estimatedStartTextType")]
    public partial class EstimatedStartTextType : object
    {
        private string languageField;

        private string valueField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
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

        [System.Xml.Serialization.XmlAttributeAttribute()]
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "itemNameType")]
    public partial class ItemNameType : object
    {
        private string languageField;

        private string valueField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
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

        [System.Xml.Serialization.XmlAttributeAttribute()]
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "itemDescriptionType")]
    public partial class ItemDescriptionType : object
    {
        private string languageField;

        private string valueField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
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

        [System.Xml.Serialization.XmlTextAttribute()]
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "venueDescriptionType")]
    public partial class VenueDescriptionType : object
    {
        private string venueNameField;

        private string locationNameField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string VenueName
        {
            get
            {
                return this.venueNameField;
            }
            set
            {
                this.venueNameField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LocationName
        {
            get
            {
                return this.locationNameField;
            }
            set
            {
                this.locationNameField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "scheduleStartType")]
    public partial class ScheduleStartType : object
    {
        private BracketPreviousUnitType previousUnitField;

        private CompetitorResultsType competitorField;

        private string sortOrderField;

        private string startOrderField;

        public BracketPreviousUnitType PreviousUnit
        {
            get
            {
                return this.previousUnitField;
            }
            set
            {
                this.previousUnitField = value;
            }
        }

        public CompetitorResultsType Competitor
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

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "integer")]
        public string SortOrder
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

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string StartOrder
        {
            get
            {
                return this.startOrderField;
            }
            set
            {
                this.startOrderField = value;
            }
        }
    }
}
