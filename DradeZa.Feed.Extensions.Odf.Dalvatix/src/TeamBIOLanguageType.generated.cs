using System;
using System.Collections.ObjectModel;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;

namespace DradeZa.Feed.Extensions.Odf.Dalvatix.Model
{
    [GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [Serializable()]
    [XmlType(TypeName = "teamBIOLanguageType")]
    public partial class TeamBIOLanguageType
    {
        private Collection<ParticipantBIOHighlightsType> cHighlightsField;
        private BIOgInterestType gInterestField;
        private string languageField;
        
        [XmlArrayItem("Highlights", IsNullable=false)]
        public Collection<ParticipantBIOHighlightsType> CHighlights
        {
            get
            {
                return this.cHighlightsField;
            }
            set
            {
                this.cHighlightsField = value;
            }
        }
        
        public BIOgInterestType GInterest
        {
            get
            {
                return this.gInterestField;
            }
            set
            {
                this.gInterestField = value;
            }
        }
        
        [XmlAttribute()]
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

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeCHighlights()
        {
            return CHighlights != null && CHighlights.Count > 0;
        }      
    }
}
