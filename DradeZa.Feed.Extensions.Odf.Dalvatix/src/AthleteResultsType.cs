namespace DradeZa.Feed.Extensions.Odf.Dalvatix.Model
{
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [System.Xml.Serialization.XmlType(TypeName = "athleteResultsType")]
    public class AthleteResultsType
    {

        private AthleteDescriptionType descriptionField;
        private string extCompetitorField;
        private string extResultsField;
        private string clubField;
        private string coachField;
        private System.Collections.ObjectModel.Collection<EventUnitEntryType> eventUnitEntryField;
        private System.Collections.ObjectModel.Collection<ExtendedResultsDataType> extendedResultsField;
        private System.Collections.ObjectModel.Collection<ExtCompPlaceType> extBracketAthsField;
        private System.Collections.ObjectModel.Collection<ResultStatType> statsItemsField;
        private System.Collections.ObjectModel.Collection<ExtendedDataType> extAthMedalsField;
        private System.Collections.ObjectModel.Collection<EntryExtendedEntry> extendedEntryField;
        private GuideType[] itemsField;
        private string codeField;
        private string orderField;
        private string startSortOrderField;
        private string startOrderField;
        private string bibField;
        private string roleField;
        private string entryStatusField;
        private string substituteField;

        public AthleteDescriptionType Description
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

        public string Club
        {
            get
            {
                return this.clubField;
            }
            set
            {
                this.clubField = value;
            }
        }

        public string Coach
        {
            get
            {
                return this.coachField;
            }
            set
            {
                this.coachField = value;
            }
        }

        [System.Xml.Serialization.XmlElement("EventUnitEntry")]
        public System.Collections.ObjectModel.Collection<EventUnitEntryType> EventUnitEntry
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

        [System.Xml.Serialization.XmlArrayItem("ExtendedResult", IsNullable = false)]
        public System.Collections.ObjectModel.Collection<ExtendedResultsDataType> ExtendedResults
        {
            get
            {
                return this.extendedResultsField;
            }
            set
            {
                this.extendedResultsField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItem("ExtBracketAth", IsNullable = false)]
        public System.Collections.ObjectModel.Collection<ExtCompPlaceType> ExtBracketAths
        {
            get
            {
                return this.extBracketAthsField;
            }
            set
            {
                this.extBracketAthsField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItem("StatsItem", IsNullable = false)]
        public System.Collections.ObjectModel.Collection<ResultStatType> StatsItems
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

        [System.Xml.Serialization.XmlArrayItem("ExtAthMedal", IsNullable = false)]
        public System.Collections.ObjectModel.Collection<ExtendedDataType> ExtAthMedals
        {
            get
            {
                return this.extAthMedalsField;
            }
            set
            {
                this.extAthMedalsField = value;
            }
        }

        [System.Xml.Serialization.XmlElement("ExtendedEntry")]
        public System.Collections.ObjectModel.Collection<EntryExtendedEntry> ExtendedEntry
        {
            get
            {
                return this.extendedEntryField;
            }
            set
            {
                this.extendedEntryField = value;
            }
        }

        [System.Xml.Serialization.XmlElement("Guide")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public GuideType[] _Items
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

        [System.Xml.Serialization.XmlAttribute()]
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

        [System.Xml.Serialization.XmlAttribute()]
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

        [System.Xml.Serialization.XmlAttribute(DataType = "integer")]
        public string StartSortOrder
        {
            get
            {
                return this.startSortOrderField;
            }
            set
            {
                this.startSortOrderField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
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

        [System.Xml.Serialization.XmlAttribute()]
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

        [System.Xml.Serialization.XmlAttribute()]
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

        [System.Xml.Serialization.XmlAttribute()]
        public string EntryStatus
        {
            get
            {
                return this.entryStatusField;
            }
            set
            {
                this.entryStatusField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Substitute
        {
            get
            {
                return this.substituteField;
            }
            set
            {
                this.substituteField = value;
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeEventUnitEntry()
        {
        return this.EventUnitEntry != null && this.EventUnitEntry.Count > 0;
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeExtendedResults()
        {
        return this.ExtendedResults != null && this.ExtendedResults.Count > 0;
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeExtBracketAths()
        {
        return this.ExtBracketAths != null && this.ExtBracketAths.Count > 0;
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeStatsItems()
        {
        return this.StatsItems != null && this.StatsItems.Count > 0;
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeExtAthMedals()
        {
        return this.ExtAthMedals != null && this.ExtAthMedals.Count > 0;
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeExtendedEntry()
        {
        return this.ExtendedEntry != null && this.ExtendedEntry.Count > 0;
        }
    }
}
