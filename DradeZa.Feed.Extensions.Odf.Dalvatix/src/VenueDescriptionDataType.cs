namespace DradeZa.Feed.Extensions.Odf.Dalvatix.Model
{
    using System;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System.ComponentModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute("venueDescriptionDataType")]
    public partial class VenueDescriptionDataType {
        
        private string venueField;
        
        private string venueNameField;
        
        private string locationField;
        
        private string locationNameField;
        
        private int attendanceField;
        
        private bool attendanceFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Venue {
            get {
                return this.venueField;
            }
            set {
                this.venueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string VenueName {
            get {
                return this.venueNameField;
            }
            set {
                this.venueNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Location {
            get {
                return this.locationField;
            }
            set {
                this.locationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LocationName {
            get {
                return this.locationNameField;
            }
            set {
                this.locationNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="Attendance")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int _Attendance {
            get {
                return this.attendanceField;
            }
            set {
                this.attendanceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool _AttendanceSpecified {
            get {
                return this.attendanceFieldSpecified;
            }
            set {
                this.attendanceFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int? Attendance {
            get {
                if ((this.attendanceFieldSpecified == true)) {
                    return this.attendanceField;
                }
                else {
                    return null;
                }
            }
            set {
                if ((value != null)) {
                    this.attendanceField = value.Value;
                    this.attendanceFieldSpecified = true;
                }
                else {
                    this.attendanceFieldSpecified = false;
                }
            }
        }
    }
}
