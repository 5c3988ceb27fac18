namespace DradeZa.Feed.Extensions.Odf.Dalvatix.Model
{
    using System;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute("extendedInfosType")]
    public partial class ExtendedInfosType {
        
        private DateTimeType dateTimeField;
        
        private UnitDateTimeType unitDateTimeField;
        
        private Collection<ExtendedDataType> extendedInfoField;
        
        private ProgressDataType progressField;
        
        private SportDescriptionDataType sportDescriptionField;
        
        private VenueDescriptionDataType venueDescriptionField;
        
        private Collection<PreviousResultsDataType> previousResultsField;
        
        private ListCompDataType[] itemsField;
        
        public DateTimeType DateTime {
            get {
                return this.dateTimeField;
            }
            set {
                this.dateTimeField = value;
            }
        }

        public UnitDateTimeType UnitDateTime {
            get {
                return this.unitDateTimeField;
            }
            set {
                this.unitDateTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ExtendedInfo")]
        public Collection<ExtendedDataType> ExtendedInfo {
            get {
                return this.extendedInfoField;
            }
            set {
                this.extendedInfoField = value;
            }
        }

        public ProgressDataType Progress {
            get {
                return this.progressField;
            }
            set {
                this.progressField = value;
            }
        }

        public SportDescriptionDataType SportDescription {
            get {
                return this.sportDescriptionField;
            }
            set {
                this.sportDescriptionField = value;
            }
        }

        public VenueDescriptionDataType VenueDescription {
            get {
                return this.venueDescriptionField;
            }
            set {
                this.venueDescriptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PreviousResults")]
        public Collection<PreviousResultsDataType> PreviousResults {
            get {
                return this.previousResultsField;
            }
            set {
                this.previousResultsField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("ListComp")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public ListCompDataType[] _Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeExtendedInfo() {
            return (this.ExtendedInfo != null && this.ExtendedInfo.Count > 0);
        }
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializePreviousResults() {
            return (this.PreviousResults != null && this.PreviousResults.Count > 0);
        }
    }
}
