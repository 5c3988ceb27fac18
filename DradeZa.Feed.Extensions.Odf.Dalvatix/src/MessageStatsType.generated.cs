using System;
using System.Collections.ObjectModel;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;

namespace DradeZa.Feed.Extensions.Odf.Dalvatix.Model
{
    [GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [Serializable()]
    [XmlType(TypeName = "messageStatsType")]
    public partial class MessageStatsType
    {
        private Collection<GlobalStatsItemType> statsItemsField;
        private Collection<CompetitorStatsType> competitorField;
        private string codeField;
        
        [XmlArrayItem("StatsItem", IsNullable=false)]
        public Collection<GlobalStatsItemType> StatsItems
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
        
        [XmlElement("Competitor")]
        public Collection<CompetitorStatsType> Competitor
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

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeStatsItems()
        {
            return StatsItems != null && StatsItems.Count > 0;
        }      
    
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeCompetitor()
        {
            return Competitor != null && Competitor.Count > 0;
        }      
    }
}
