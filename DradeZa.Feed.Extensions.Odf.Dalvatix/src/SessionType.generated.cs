using System;
using System.Collections.ObjectModel;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;

namespace DradeZa.Feed.Extensions.Odf.Dalvatix.Model
{
    [GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [Serializable()]
    public partial class SessionType
    {
        private Collection<SessionNameType> sessionNameField;
        private string sessionCodeField;
        private DateTimeOffset startDateField;
        bool startDateFieldSpecified;
        private DateTimeOffset endDateField;
        bool endDateFieldSpecified;
        private string leadinField;
        private string venueField;
        private string venueNameField;
        private ScheduleStatusType sessionStatusField;
        bool sessionStatusFieldSpecified;
        private string sessionType1Field;
        private int medalField;
        bool medalFieldSpecified;
        private int fOPField;
        bool fOPFieldSpecified;
        private string hideStartDateField;
        private string hideEndDateField;
        
        [XmlElement("SessionName")]
        public Collection<SessionNameType> SessionName
        {
            get
            {
                return this.sessionNameField;
            }
            set
            {
                this.sessionNameField = value;
            }
        }
        
        [XmlAttribute()]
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
        
        [XmlIgnore]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public DateTimeOffset _StartDate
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
        
        [XmlIgnore]
        [EditorBrowsable(EditorBrowsableState.Never)]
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
        
        [XmlIgnore]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public DateTimeOffset _EndDate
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
        
        [XmlIgnore]
        [EditorBrowsable(EditorBrowsableState.Never)]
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
        
        [XmlAttribute()]
        public string Leadin
        {
            get
            {
                return this.leadinField;
            }
            set
            {
                this.leadinField = value;
            }
        }
        
        [XmlAttribute()]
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
        
        [XmlAttribute()]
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
        
        [XmlAttribute(AttributeName = "SessionStatus")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public ScheduleStatusType _SessionStatus
        {
            get
            {
                return this.sessionStatusField;
            }
            set
            {
                this.sessionStatusField = value;
            }
        }
        
        [XmlIgnore]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool _SessionStatusSpecified
        {
            get
            {
                return this.sessionStatusFieldSpecified;
            }
            set
            {
                this.sessionStatusFieldSpecified = value;
            }
        }
        
        [XmlAttribute("SessionType")]
        public string SessionType1
        {
            get
            {
                return this.sessionType1Field;
            }
            set
            {
                this.sessionType1Field = value;
            }
        }
        
        [XmlAttribute(AttributeName = "Medal")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int _Medal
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
        
        [XmlIgnore]
        [EditorBrowsable(EditorBrowsableState.Never)]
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

        [XmlAttribute(AttributeName = "FOP")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int _FOP
        {
            get
            {
                return this.fOPField;
            }
            set
            {
                this.fOPField = value;
            }
        }
        
        [XmlIgnore]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool _FOPSpecified
        {
            get
            {
                return this.fOPFieldSpecified;
            }
            set
            {
                this.fOPFieldSpecified = value;
            }
        }
        
        [XmlAttribute()]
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
        
        [XmlAttribute()]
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




        [XmlAttribute(AttributeName = "StartDate")]
        public string StartDate
        {
            get
            {
                if (startDateFieldSpecified)
                    return this.startDateField.ToString("yyyy-MM-ddTHH:mm:sszzz");
                return null;
            }
            set
            {
                this.startDateFieldSpecified = (value != null);
                if (value != null)
                    this.startDateField = DateTimeOffset.Parse(value);
            }
        }
        
        [XmlAttribute(AttributeName = "EndDate")]
        public string EndDate
        {
            get
            {
                if (endDateFieldSpecified)
                    return this.endDateField.ToString("yyyy-MM-ddTHH:mm:sszzz");
                return null;
            }
            set
            {
                this.endDateFieldSpecified = (value != null);
                if (value != null)
                    this.endDateField = DateTimeOffset.Parse(value);
            }
        }        

        [XmlIgnore()]
        public ScheduleStatusType? SessionStatus
        {
            get
            {
                if (this.sessionStatusFieldSpecified)
                    return this.sessionStatusField;
                return null;
            }
            set
            {
                if (value != null){
                    this.sessionStatusFieldSpecified = true;
                    this.sessionStatusField = (ScheduleStatusType)value;
                }else
                    this.sessionStatusFieldSpecified = false;
            }
        }

        [XmlIgnore()]
        public int? Medal
        {
            get
            {
                if (this.medalFieldSpecified)
                    return this.medalField;
                return null;
            }
            set
            {
                if (value != null){
                    this.medalFieldSpecified = true;
                    this.medalField = (int)value;
                }else
                    this.medalFieldSpecified = false;
            }
        }

        [XmlIgnore()]
        public int? FOP
        {
            get
            {
                if (this.fOPFieldSpecified)
                    return this.fOPField;
                return null;
            }
            set
            {
                if (value != null){
                    this.fOPFieldSpecified = true;
                    this.fOPField = (int)value;
                }else
                    this.fOPFieldSpecified = false;
            }
        }



        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeSessionName()
        {
            return SessionName != null && SessionName.Count > 0;
        }      
    }
}
