using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace MelbeVex.Odf.Schema {
    
    
    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class competitionType {
        
        private object[] itemsField;

        private ItemsChoiceType[] itemsElementNameField;

        private string genField;

        private string sportField;
        
        private string codesField;

        /// <remarks/>
        [XmlElementAttribute("Actions", typeof(unitActionsType))]
        [XmlElementAttribute("Bracket", typeof(bracketType))]
        [XmlElementAttribute("Categories", typeof(ICMSCategoryType))]
        [XmlElementAttribute("Ceremony", typeof(flagBearerType))]
        [XmlElementAttribute("Clock", typeof(clockType))]
        [XmlElementAttribute("CodeSet", typeof(codeSetType))]
        [XmlElementAttribute("Communication", typeof(officialCommunicationType))]
        [XmlElementAttribute("Competitor", typeof(competitorGPSDataType))]
        [XmlElementAttribute("Config", typeof(confType))]
        [XmlElementAttribute("Configs", typeof(configsType))]
        [XmlElementAttribute("ContentInfo", typeof(ContentInfoType))]
        [XmlElementAttribute("DirectLink", typeof(notificationType))]
        [XmlElementAttribute("Discipline", typeof(medallistsDisciplineType))]
        [XmlElementAttribute("Document", typeof(ICMSDocumentType))]
        [XmlElementAttribute("Entry", typeof(EntriesEntry))]
        [XmlElementAttribute("ExtendedInfos", typeof(extendedInfosType))]
        [XmlElementAttribute("Horse", typeof(horseType))]
        [XmlElementAttribute("HorseBiography", typeof(horseBIOType))]
        [XmlElementAttribute("Image", typeof(imageType))]
        [XmlElementAttribute("ImageData", typeof(pictureType))]
        [XmlElementAttribute("Medal", typeof(medalType))]
        [XmlElementAttribute("MedalStandings", typeof(medalStandingsType))]
        [XmlElementAttribute("Officials", typeof(officialsType))]
        [XmlElementAttribute("Organisation", typeof(NOCBIOType))]
        [XmlElementAttribute("PDFData", typeof(string))]
        [XmlElementAttribute("Participant", typeof(participantType))]
        [XmlElementAttribute("ParticipantBiography", typeof(participantBIOType))]
        [XmlElementAttribute("Periods", typeof(periodsType))]
        [XmlElementAttribute("PhotoFinish", typeof(photoFinishType))]
        [XmlElementAttribute("Picture", typeof(pictureType))]
        [XmlElementAttribute("Place", typeof(WeatherPlaceType))]
        [XmlElementAttribute("Presentation", typeof(presentationType))]
        [XmlElementAttribute("Rankings", typeof(rankingsType))]
        [XmlElementAttribute("Record", typeof(brokenRecordType))]
        [XmlElementAttribute("Result", typeof(resultType))]
        [XmlElementAttribute("RightsInfo", typeof(RightsInfoType))]
        [XmlElementAttribute("Session", typeof(SessionType))]
        [XmlElementAttribute("Stats", typeof(messageStatsType))]
        [XmlElementAttribute("Team", typeof(teamType))]
        [XmlElementAttribute("TeamBiography", typeof(teamBIOType))]
        [XmlElementAttribute("Unit", typeof(scheduleUnitType))]
        [XmlElementAttribute("Venue", typeof(WeatherConditionsVenueType))]
        [XmlElementAttribute("Weather", typeof(weatherType))]
        [XmlChoiceIdentifierAttribute("ItemsElementName")]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute("ItemsElementName")]
        [XmlIgnoreAttribute()]
        public ItemsChoiceType[] ItemsElementName {
            get {
                return this.itemsElementNameField;
            }
            set {
                this.itemsElementNameField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Gen {
            get {
                return this.genField;
            }
            set {
                this.genField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Sport {
            get {
                return this.sportField;
            }
            set {
                this.sportField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Codes {
            get {
                return this.codesField;
            }
            set {
                this.codesField = value;
            }
        }
    }
}
