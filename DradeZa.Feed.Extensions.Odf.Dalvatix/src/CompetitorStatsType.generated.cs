using System;
using System.Collections.ObjectModel;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;

namespace DradeZa.Feed.Extensions.Odf.Dalvatix.Model
{
    [GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [Serializable()]
    [XmlType(TypeName = "competitorStatsType")]
    public partial class CompetitorStatsType
    {
        private CompetitorDescriptionType descriptionField;
        private Collection<CoachType> coachesField;
        private Collection<StatsItemType> statsItemsField;
        private CompositionResultsType compositionField;
        private string codeField;
        private CompetitorTypeType typeField;
        private string orderField;
        private string organisationField;
        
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
        
        [XmlArrayItem("Coach", IsNullable=false)]
        public Collection<CoachType> Coaches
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
        
        [XmlArrayItem("StatsItem", IsNullable=false)]
        public Collection<StatsItemType> StatsItems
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
        
        public CompositionResultsType Composition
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
        public CompetitorTypeType Type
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
        
        [XmlAttribute(DataType = "integer")]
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

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeCoaches()
        {
            return Coaches != null && Coaches.Count > 0;
        }      
    
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeStatsItems()
        {
            return StatsItems != null && StatsItems.Count > 0;
        }      
    }
}
