namespace DradeZa.Feed.Extensions.Odf.Dalvatix.Model
{
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [System.Xml.Serialization.XmlType(TypeName = "teamofteamscompositionType")]
    public class TeamofteamscompositionType
    {

        private CompetitorDescriptionType descriptionField;
        private System.Collections.ObjectModel.Collection<ExtendedDataType> extCompMedalsField;
        private System.Collections.ObjectModel.Collection<EventUnitEntryType> eventUnitEntryField;
        private System.Collections.ObjectModel.Collection<ExtendedResultsDataType> extendedResultsField;
        private System.Collections.ObjectModel.Collection<TeamofteamsathleteResultsType> compositionField;
        private RegisteredEventType registeredEventField;
        private System.Collections.ObjectModel.Collection<EntryExtendedEntry> extendedEntryField;
        private System.Collections.ObjectModel.Collection<ExtRecordBrokenType> extRecordsField;
        private string codeField;
        private string nameField;
        private string iFIdField;
        private string orderField;
        private string bibField;
        private string entryStatusField;
        private string substituteField;
        public CompetitorDescriptionType Description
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

        [System.Xml.Serialization.XmlArrayItem("ExtCompMedal", IsNullable = false)]
        public System.Collections.ObjectModel.Collection<ExtendedDataType> ExtCompMedals
        {
            get
            {
                return this.extCompMedalsField;
            }
            set
            {
                this.extCompMedalsField = value;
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

        [System.Xml.Serialization.XmlArrayItem("Athlete", IsNullable = false)]
        public System.Collections.ObjectModel.Collection<TeamofteamsathleteResultsType> Composition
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

        public RegisteredEventType RegisteredEvent
        {
            get
            {
                return this.registeredEventField;
            }
            set
            {
                this.registeredEventField = value;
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

        [System.Xml.Serialization.XmlArrayItem("ExtRecord", IsNullable = false)]
        public System.Collections.ObjectModel.Collection<ExtRecordBrokenType> ExtRecords
        {
            get
            {
                return this.extRecordsField;
            }
            set
            {
                this.extRecordsField = value;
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

        [System.Xml.Serialization.XmlAttribute(DataType = "integer")]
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
        public virtual bool ShouldSerializeExtCompMedals()
        {
        return this.ExtCompMedals != null && this.ExtCompMedals.Count > 0;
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
        public virtual bool ShouldSerializeComposition()
        {
        return this.Composition != null && this.Composition.Count > 0;
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeExtendedEntry()
        {
        return this.ExtendedEntry != null && this.ExtendedEntry.Count > 0;
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeExtRecords()
        {
        return this.ExtRecords != null && this.ExtRecords.Count > 0;
        }
    }
}
