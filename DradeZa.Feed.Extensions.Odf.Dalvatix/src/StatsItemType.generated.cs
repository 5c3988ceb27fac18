using System;
using System.Collections.ObjectModel;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;

namespace DradeZa.Feed.Extensions.Odf.Dalvatix.Model
{
    [GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [Serializable()]
    [XmlType(TypeName = "statsItemType")]
    public partial class StatsItemType
    {
        private Collection<ExtendedStatType> extendedStatField;
        private string typeField;
        private string codeField;
        private string posField;
        private string valueField;
        private string attemptField;
        private string avgField;
        private string percentField;
        private string rankField;
        private RankEqualType rankEqualField;
        bool rankEqualFieldSpecified;
        private string sortOrderField;
        
        [XmlElement("ExtendedStat")]
        public Collection<ExtendedStatType> ExtendedStat
        {
            get
            {
                return this.extendedStatField;
            }
            set
            {
                this.extendedStatField = value;
            }
        }
        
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
        
        [XmlAttribute()]
        public string Attempt
        {
            get
            {
                return this.attemptField;
            }
            set
            {
                this.attemptField = value;
            }
        }
        
        [XmlAttribute()]
        public string Avg
        {
            get
            {
                return this.avgField;
            }
            set
            {
                this.avgField = value;
            }
        }
        
        [XmlAttribute()]
        public string Percent
        {
            get
            {
                return this.percentField;
            }
            set
            {
                this.percentField = value;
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
        
        [XmlAttribute(AttributeName = "RankEqual")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public RankEqualType _RankEqual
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
        
        [XmlIgnore]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool _RankEqualSpecified
        {
            get
            {
                return this.rankEqualFieldSpecified;
            }
            set
            {
                this.rankEqualFieldSpecified = value;
            }
        }
        
        [XmlAttribute(DataType = "integer")]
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

        [XmlIgnore()]
        public RankEqualType? RankEqual
        {
            get
            {
                if (this.rankEqualFieldSpecified)
                    return this.rankEqualField;
                return null;
            }
            set
            {
                if (value != null){
                    this.rankEqualFieldSpecified = true;
                    this.rankEqualField = (RankEqualType)value;
                }else
                    this.rankEqualFieldSpecified = false;
            }
        }




        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeExtendedStat()
        {
            return ExtendedStat != null && ExtendedStat.Count > 0;
        }      
    }
}
