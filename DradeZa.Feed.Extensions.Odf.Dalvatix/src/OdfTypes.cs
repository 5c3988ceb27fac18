/*
 * Maps an XML results-and-biography feed onto plain objects that
 * System.Xml.Serialization.XmlSerializer reads and writes. The attributes on each property decide
 * its XML shape: an attribute, a child element, repeated sibling elements, or a wrapper element
 * around a list. The classes nest: HorseBIOType holds Language and Discipline blocks,
 * BIOgInterestType holds extended bios, and ImageType holds ResultType entries, which hold record
 * indicators and result items. No member validates, parses or defaults a value. Two serializer
 * hooks, ShouldSerialize methods and paired Specified flags, let empty lists and unset value-typed
 * attributes drop out of the output.
 */
namespace DradeZa.Feed.Extensions.Odf.Dalvatix.Model
{
    /// <summary>
    /// Represents one listing entry made only of XML attributes, so its element has no child
    /// content. Without an XmlTypeAttribute, the class name is the schema type name. Each property
    /// is a plain getter and setter over a private field, so any string, including null or empty,
    /// is stored exactly as given.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [global::System.SerializableAttribute()]
    public class ListCompDataType {
        
        /// <summary>
        /// Date is stored as text, not DateTime, so the feed's format passes through unparsed and
        /// nothing here checks that it is a real date.
        /// </summary>
        private string dateField;
        
        private string placeField;
        
        private string countryField;
        
        private string posField;
        
        private string addInfoField;
        
        private ScheduleStatusType scheduleStatusField;

        /// <summary>
        /// XmlAttributeAttribute with no name uses the property name, Date. A null value leaves the
        /// attribute out of the element, while an empty string writes Date="".
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Date {
            get {
                return this.dateField;
            }
            set {
                this.dateField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Place {
            get {
                return this.placeField;
            }
            set {
                this.placeField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Country {
            get {
                return this.countryField;
            }
            set {
                this.countryField = value;
            }
        }

        /// <summary>
        /// Pos stays a string, so ordering by it compares text. "10" sorts before "9" unless the
        /// caller parses the value first.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Pos {
            get {
                return this.posField;
            }
            set {
                this.posField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string AddInfo {
            get {
                return this.addInfoField;
            }
            set {
                this.addInfoField = value;
            }
        }

        /// <summary>
        /// ScheduleStatus is written as an attribute like the strings above. Unlike the value-typed
        /// members of ResultType, it has no Specified companion here, so whether it can be omitted
        /// depends on its own type.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public ScheduleStatusType ScheduleStatus {
            get {
                return this.scheduleStatusField;
            }
            set {
                this.scheduleStatusField = value;
            }
        }
    }
    
    /// <summary>
    /// Represents a horse: identity, breeding and ownership data as attributes, plus zero or more
    /// Entry child elements of ExtendedDataType. TypeName="horseType" sets the schema type name
    /// used for schema output and xsi:type. It does not set the element name that a parent writes
    /// this object under.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [global::System.SerializableAttribute()]
    [global::System.Xml.Serialization.XmlTypeAttribute(TypeName="horseType")]
    public class HorseType {
        
        /// <summary>
        /// Starts null, because no constructor or initializer creates the collection. Code that
        /// adds entries to a new HorseType must assign a collection first, or it gets a
        /// NullReferenceException.
        /// </summary>
        private global::System.Collections.ObjectModel.Collection<ExtendedDataType> entryField;
        
        private string codeField;
        
        private string nameField;
        
        private string organisationField;
        
        private string sexField;
        
        private string yearBirthField;
        
        private string passportField;
        
        private string colourCodeField;
        
        private string breedCodeField;
        
        private string sireField;
        
        private string ownerField;
        
        private string secondOwnerField;
        
        private string groomField;
        
        private string statusField;

        /// <summary>
        /// XmlElementAttribute on a collection writes each item as a sibling Entry element directly
        /// inside the horse element, with no wrapper. Two items produce two consecutive Entry
        /// elements.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute("Entry")]
        public global::System.Collections.ObjectModel.Collection<ExtendedDataType> Entry {
            get {
                return this.entryField;
            }
            set {
                this.entryField = value;
            }
        }

        /// <summary>
        /// Code is only an attribute string. Nothing in this class enforces uniqueness or presence,
        /// so two horses with the same Code serialize without complaint.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Organisation {
            get {
                return this.organisationField;
            }
            set {
                this.organisationField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Sex {
            get {
                return this.sexField;
            }
            set {
                this.sexField = value;
            }
        }

        /// <summary>
        /// YearBirth is text, so arithmetic such as 2024 minus the birth year needs an explicit
        /// parse, and malformed values are not rejected here.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string YearBirth {
            get {
                return this.yearBirthField;
            }
            set {
                this.yearBirthField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Passport {
            get {
                return this.passportField;
            }
            set {
                this.passportField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string ColourCode {
            get {
                return this.colourCodeField;
            }
            set {
                this.colourCodeField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string BreedCode {
            get {
                return this.breedCodeField;
            }
            set {
                this.breedCodeField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Sire {
            get {
                return this.sireField;
            }
            set {
                this.sireField = value;
            }
        }

        /// <summary>
        /// Owner and SecondOwner are independent attributes. Setting SecondOwner without Owner is
        /// allowed and writes only SecondOwner.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Owner {
            get {
                return this.ownerField;
            }
            set {
                this.ownerField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string SecondOwner {
            get {
                return this.secondOwnerField;
            }
            set {
                this.secondOwnerField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Groom {
            get {
                return this.groomField;
            }
            set {
                this.groomField = value;
            }
        }

        /// <summary>
        /// Status exists on HorseType but not on HorseBIOType, so copying between the two types has
        /// nowhere to put it.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }

        /// <summary>
        /// Before writing the Entry member, XmlSerializer calls the public method named
        /// ShouldSerialize plus the property name. Returning false for both null and an empty list
        /// means a horse without entries writes no Entry elements. The method is virtual so a
        /// subclass can change the rule, and EditorBrowsableState.Never hides it from IntelliSense.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeEntry() {
            return Entry is not null && Entry.Count > 0;
        }
    }
    
    /// <summary>
    /// Represents the biography view of a horse. It repeats many HorseType attributes and adds
    /// pedigree, breeder, former-name and height data, plus two child elements, Language and
    /// Discipline. It has no ShouldSerialize methods, so both children follow the serializer's
    /// default: a null reference is simply not written.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [global::System.SerializableAttribute()]
    [global::System.Xml.Serialization.XmlTypeAttribute(TypeName="horseBIOType")]
    public class HorseBIOType {
        
        /// <summary>
        /// languageField and disciplineField back the only two child elements. All other fields in
        /// this class back attributes on the same element.
        /// </summary>
        private HorseBIOLanguageType languageField;
        
        private BIODisciplineType disciplineField;
        
        private string organisationField;
        
        private string sexField;
        
        private string currentField;
        
        private string heightField;
        
        /// <summary>
        /// The property keeps the lowercase "of", and XML names are case-sensitive, so a document
        /// spelling the attribute CountryOfBirth would not bind to this property when read.
        /// </summary>
        private string countryofBirthField;
        
        private string damField;
        
        private string sireDamField;
        
        private string studBookField;
        
        private string breederField;
        
        private string formerNameField;
        
        private string formerRiderField;
        
        private string nameField;
        
        private string yearBirthField;
        
        private string passportField;
        
        private string colourCodeField;
        
        private string breedCodeField;
        
        private string sireField;
        
        private string ownerField;
        
        private string secondOwnerField;
        
        private string groomField;
        
        private string externalCodeField;
        
        private string codeField;

        /// <summary>
        /// Has no XML attribute, so XmlSerializer writes it as a child element named Language,
        /// after all attributes and before Discipline, in declaration order. It holds a
        /// HorseBIOLanguageType object whose own Language attribute carries the language value, so
        /// the language string is bio.Language.Language.
        /// </summary>
        public HorseBIOLanguageType Language {
            get {
                return this.languageField;
            }
            set {
                this.languageField = value;
            }
        }

        /// <summary>
        /// This is a single reference, so a HorseBIOType as modeled carries at most one discipline
        /// block. A null value omits the Discipline element.
        /// </summary>
        public BIODisciplineType Discipline {
            get {
                return this.disciplineField;
            }
            set {
                this.disciplineField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Organisation {
            get {
                return this.organisationField;
            }
            set {
                this.organisationField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Sex {
            get {
                return this.sexField;
            }
            set {
                this.sexField = value;
            }
        }

        /// <summary>
        /// Current is kept as raw text; no boolean or date conversion happens, so the feed's own
        /// token is stored verbatim.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Current {
            get {
                return this.currentField;
            }
            set {
                this.currentField = value;
            }
        }

        /// <summary>
        /// Height is kept as text with whatever units and format the feed sends; nothing here
        /// converts or compares it.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Height {
            get {
                return this.heightField;
            }
            set {
                this.heightField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string CountryofBirth {
            get {
                return this.countryofBirthField;
            }
            set {
                this.countryofBirthField = value;
            }
        }

        /// <summary>
        /// Dam and SireDam sit beside Sire as separate attributes. Nothing links them or requires
        /// one when another is present.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Dam {
            get {
                return this.damField;
            }
            set {
                this.damField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string SireDam {
            get {
                return this.sireDamField;
            }
            set {
                this.sireDamField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string StudBook {
            get {
                return this.studBookField;
            }
            set {
                this.studBookField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Breeder {
            get {
                return this.breederField;
            }
            set {
                this.breederField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string FormerName {
            get {
                return this.formerNameField;
            }
            set {
                this.formerNameField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string FormerRider {
            get {
                return this.formerRiderField;
            }
            set {
                this.formerRiderField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string YearBirth {
            get {
                return this.yearBirthField;
            }
            set {
                this.yearBirthField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Passport {
            get {
                return this.passportField;
            }
            set {
                this.passportField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string ColourCode {
            get {
                return this.colourCodeField;
            }
            set {
                this.colourCodeField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string BreedCode {
            get {
                return this.breedCodeField;
            }
            set {
                this.breedCodeField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Sire {
            get {
                return this.sireField;
            }
            set {
                this.sireField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Owner {
            get {
                return this.ownerField;
            }
            set {
                this.ownerField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string SecondOwner {
            get {
                return this.secondOwnerField;
            }
            set {
                this.secondOwnerField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Groom {
            get {
                return this.groomField;
            }
            set {
                this.groomField = value;
            }
        }

        /// <summary>
        /// ExternalCode and Code are independent attributes. Neither is required, and nothing here
        /// maps one to the other.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string ExternalCode {
            get {
                return this.externalCodeField;
            }
            set {
                this.externalCodeField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }
    }
    
    /// <summary>
    /// Pairs a Language attribute with a GInterest child element that holds descriptive texts.
    /// HorseBIOType references one instance of this class, so one bio object carries one such
    /// block.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [global::System.SerializableAttribute()]
    [global::System.Xml.Serialization.XmlTypeAttribute(TypeName="horseBIOLanguageType")]
    public class HorseBIOLanguageType {
        
        private BIOgInterestType gInterestField;
        
        private string languageField;

        /// <summary>
        /// Has no XML attribute, so it serializes as a GInterest child element, and a null value
        /// omits it.
        /// </summary>
        public BIOgInterestType GInterest {
            get {
                return this.gInterestField;
            }
            set {
                this.gInterestField = value;
            }
        }

        /// <summary>
        /// Written as the Language attribute on this block's own element, separate from the parent
        /// property that shares the name.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Language {
            get {
                return this.languageField;
            }
            set {
                this.languageField = value;
            }
        }
    }
    
    /// <summary>
    /// Holds free-text biographical fields. None has an XML attribute, so each serializes as its
    /// own child element named after the property, followed by a wrapped list of extended bios.
    /// Output element order follows declaration order, so moving a property changes where its
    /// element appears.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [global::System.SerializableAttribute()]
    public class BIOgInterestType {
        
        /// <summary>
        /// Each string field maps to an element with the property name, underscores included; for
        /// example Club_Name writes &lt;Club_Name&gt;. A null value writes no element, while an
        /// empty string writes an empty element.
        /// </summary>
        private string nicknameField;
        
        private string prevNamesField;
        
        private string hobbiesField;
        
        private string occupationField;
        
        private string educationField;
        
        private string marStatusField;
        
        private string familyField;
        
        private string langSpokenField;
        
        private string club_NameField;
        
        private string coachField;
        
        private string position_StyleField;
        
        private string handField;
        
        private string sporting_RelativesField;
        
        private string otherSportsField;
        
        private string debutField;
        
        private string injuriesField;
        
        private string musicField;
        
        private string choreographerField;
        
        private string nat_TeamField;
        
        private string nat_LeagueField;
        
        private string startField;
        
        private string reasonField;
        
        private string ambitionField;
        
        private string milestonesField;
        
        private string trainingField;
        
        private string memorableField;
        
        private string heroField;
        
        private string influenceField;
        
        private string ritualField;
        
        private string philosophyField;
        
        private string awardField;
        
        private string appointmentField;
        
        private string int_AppointmentField;
        
        /// <summary>
        /// WinLoss here is a free-text element on a biography, unrelated to the Won, Lost and WLT
        /// attributes on ResultType. Nothing keeps them consistent.
        /// </summary>
        private string winLossField;
        
        private string other_RoleField;
        
        private string prev_RoleField;
        
        private string addInformationField;
        
        private string majorAchievementsField;
        
        /// <summary>
        /// Starts null like the other collections, so code appending bios must create the
        /// collection first.
        /// </summary>
        private global::System.Collections.ObjectModel.Collection<BIOExtendedBioType> extendedBiosField;

        public string Nickname {
            get {
                return this.nicknameField;
            }
            set {
                this.nicknameField = value;
            }
        }

        public string PrevNames {
            get {
                return this.prevNamesField;
            }
            set {
                this.prevNamesField = value;
            }
        }

        public string Hobbies {
            get {
                return this.hobbiesField;
            }
            set {
                this.hobbiesField = value;
            }
        }

        public string Occupation {
            get {
                return this.occupationField;
            }
            set {
                this.occupationField = value;
            }
        }

        public string Education {
            get {
                return this.educationField;
            }
            set {
                this.educationField = value;
            }
        }

        public string MarStatus {
            get {
                return this.marStatusField;
            }
            set {
                this.marStatusField = value;
            }
        }

        public string Family {
            get {
                return this.familyField;
            }
            set {
                this.familyField = value;
            }
        }

        public string LangSpoken {
            get {
                return this.langSpokenField;
            }
            set {
                this.langSpokenField = value;
            }
        }

        public string Club_Name {
            get {
                return this.club_NameField;
            }
            set {
                this.club_NameField = value;
            }
        }

        public string Coach {
            get {
                return this.coachField;
            }
            set {
                this.coachField = value;
            }
        }

        public string Position_Style {
            get {
                return this.position_StyleField;
            }
            set {
                this.position_StyleField = value;
            }
        }

        public string Hand {
            get {
                return this.handField;
            }
            set {
                this.handField = value;
            }
        }

        public string Sporting_Relatives {
            get {
                return this.sporting_RelativesField;
            }
            set {
                this.sporting_RelativesField = value;
            }
        }

        public string OtherSports {
            get {
                return this.otherSportsField;
            }
            set {
                this.otherSportsField = value;
            }
        }

        public string Debut {
            get {
                return this.debutField;
            }
            set {
                this.debutField = value;
            }
        }

        public string Injuries {
            get {
                return this.injuriesField;
            }
            set {
                this.injuriesField = value;
            }
        }

        public string Music {
            get {
                return this.musicField;
            }
            set {
                this.musicField = value;
            }
        }

        public string Choreographer {
            get {
                return this.choreographerField;
            }
            set {
                this.choreographerField = value;
            }
        }

        public string Nat_Team {
            get {
                return this.nat_TeamField;
            }
            set {
                this.nat_TeamField = value;
            }
        }

        public string Nat_League {
            get {
                return this.nat_LeagueField;
            }
            set {
                this.nat_LeagueField = value;
            }
        }

        public string Start {
            get {
                return this.startField;
            }
            set {
                this.startField = value;
            }
        }

        public string Reason {
            get {
                return this.reasonField;
            }
            set {
                this.reasonField = value;
            }
        }

        public string Ambition {
            get {
                return this.ambitionField;
            }
            set {
                this.ambitionField = value;
            }
        }

        public string Milestones {
            get {
                return this.milestonesField;
            }
            set {
                this.milestonesField = value;
            }
        }

        public string Training {
            get {
                return this.trainingField;
            }
            set {
                this.trainingField = value;
            }
        }

        public string Memorable {
            get {
                return this.memorableField;
            }
            set {
                this.memorableField = value;
            }
        }

        public string Hero {
            get {
                return this.heroField;
            }
            set {
                this.heroField = value;
            }
        }

        public string Influence {
            get {
                return this.influenceField;
            }
            set {
                this.influenceField = value;
            }
        }

        public string Ritual {
            get {
                return this.ritualField;
            }
            set {
                this.ritualField = value;
            }
        }

        public string Philosophy {
            get {
                return this.philosophyField;
            }
            set {
                this.philosophyField = value;
            }
        }

        public string Award {
            get {
                return this.awardField;
            }
            set {
                this.awardField = value;
            }
        }

        public string Appointment {
            get {
                return this.appointmentField;
            }
            set {
                this.appointmentField = value;
            }
        }

        public string Int_Appointment {
            get {
                return this.int_AppointmentField;
            }
            set {
                this.int_AppointmentField = value;
            }
        }

        public string WinLoss {
            get {
                return this.winLossField;
            }
            set {
                this.winLossField = value;
            }
        }

        public string Other_Role {
            get {
                return this.other_RoleField;
            }
            set {
                this.other_RoleField = value;
            }
        }

        public string Prev_Role {
            get {
                return this.prev_RoleField;
            }
            set {
                this.prev_RoleField = value;
            }
        }

        public string AddInformation {
            get {
                return this.addInformationField;
            }
            set {
                this.addInformationField = value;
            }
        }

        public string MajorAchievements {
            get {
                return this.majorAchievementsField;
            }
            set {
                this.majorAchievementsField = value;
            }
        }

        /// <summary>
        /// XmlArrayItemAttribute produces a wrapper: one ExtendedBios element holding ExtendedBio
        /// children. For example, two items give
        /// &lt;ExtendedBios&gt;&lt;ExtendedBio/&gt;&lt;ExtendedBio/&gt;&lt;/ExtendedBios&gt;.
        /// IsNullable=false declares the items as not nillable.
        /// </summary>
        [global::System.Xml.Serialization.XmlArrayItemAttribute("ExtendedBio", IsNullable=false)]
        public global::System.Collections.ObjectModel.Collection<BIOExtendedBioType> ExtendedBios {
            get {
                return this.extendedBiosField;
            }
            set {
                this.extendedBiosField = value;
            }
        }

        /// <summary>
        /// Without this hook, an empty but non-null collection would still produce a bare
        /// &lt;ExtendedBios/&gt; wrapper. Returning false for null or a count of zero drops the
        /// wrapper as well.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeExtendedBios() {
            return ExtendedBios is not null && ExtendedBios.Count > 0;
        }
    }
    
    /// <summary>
    /// Represents one extended-bio entry. Type, Code, Pos, Value and ContentType are attributes;
    /// there is also a ContentType child element and repeated Extension elements of
    /// ResultExtendedStatType.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [global::System.SerializableAttribute()]
    public class BIOExtendedBioType {
        
        /// <summary>
        /// Backs the ContentType child element. It is independent of contentType1Field, which backs
        /// the attribute with the same XML name, so setting one leaves the other unchanged.
        /// </summary>
        private string contentTypeField;
        
        private global::System.Collections.ObjectModel.Collection<ResultExtendedStatType> extensionField;
        
        private string typeField;
        
        private string codeField;
        
        private string posField;
        
        private string valueField;
        
        /// <summary>
        /// The "1" suffix is needed because C# cannot declare two properties named ContentType in
        /// one class. The attribute on the property restores the shared XML name.
        /// </summary>
        private string contentType1Field;

        /// <summary>
        /// Has no XML attribute, so it is written as a child element named ContentType, before any
        /// Extension elements, in declaration order.
        /// </summary>
        public string ContentType {
            get {
                return this.contentTypeField;
            }
            set {
                this.contentTypeField = value;
            }
        }

        /// <summary>
        /// Extension items are written as repeated Extension elements with no wrapper, each
        /// serialized as ResultExtendedStatType.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute("Extension")]
        public global::System.Collections.ObjectModel.Collection<ResultExtendedStatType> Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Pos {
            get {
                return this.posField;
            }
            set {
                this.posField = value;
            }
        }

        /// <summary>
        /// Value is an attribute string. The ContentType fields are not used to interpret or
        /// convert it here, so it is written exactly as assigned.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }

        /// <summary>
        /// The explicit name "ContentType" makes this the attribute form of the name the element
        /// above also uses. When reading, the XML attribute fills ContentType1 and the child
        /// element fills ContentType.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute("ContentType")]
        public string ContentType1 {
            get {
                return this.contentType1Field;
            }
            set {
                this.contentType1Field = value;
            }
        }

        /// <summary>
        /// Consulted by the serializer before it writes Extension, and it returns false for both
        /// null and an empty list.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeExtension() {
            return Extension is not null && Extension.Count > 0;
        }
    }
    
    /// <summary>
    /// Represents a discipline block: a Code attribute plus an optional RegisteredEvent child
    /// element.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [global::System.SerializableAttribute()]
    public class BIODisciplineType {
        
        private BIODisciplineEventType registeredEventField;
        
        private string codeField;

        /// <summary>
        /// This is a single reference, not a collection, so a discipline as modeled names at most
        /// one registered event. A null value omits the element.
        /// </summary>
        public BIODisciplineEventType RegisteredEvent {
            get {
                return this.registeredEventField;
            }
            set {
                this.registeredEventField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }
    }
    
    /// <summary>
    /// Holds only an Event attribute, so under BIODisciplineType it appears as a RegisteredEvent
    /// element whose only content is that attribute.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [global::System.SerializableAttribute()]
    public class BIODisciplineEventType {
        
        private string eventField;

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Event {
            get {
                return this.eventField;
            }
            set {
                this.eventField = value;
            }
        }
    }
    
    /// <summary>
    /// Represents an image: ImageTitle, ImageDescription and ImageData as child elements, repeated
    /// Result elements, and Pos, Version, Revision and ImageType attributes.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [global::System.SerializableAttribute()]
    [global::System.Xml.Serialization.XmlTypeAttribute(TypeName="imageType")]
    public class ImageType {
        
        private string imageTitleField;
        
        private string imageDescriptionField;
        
        /// <summary>
        /// ImageData is a plain string. Nothing here encodes or decodes it; the serializer only
        /// escapes XML special characters in the text assigned.
        /// </summary>
        private string imageDataField;
        
        /// <summary>
        /// Uses an array rather than a Collection and has no ShouldSerialize method. A null array
        /// writes no Result elements, and adding a result means assigning a new, larger array.
        /// </summary>
        private ResultType[] itemsField;
        
        private string posField;
        
        /// <summary>
        /// Version and Revision are int attributes with no Specified flag, so they are always
        /// written. An instance where they were never set writes Version="0" and Revision="0", and
        /// on reading a missing attribute leaves 0, so absent and zero cannot be told apart.
        /// </summary>
        private int versionField;
        
        private int revisionField;
        
        private string imageTypeField;

        public string ImageTitle {
            get {
                return this.imageTitleField;
            }
            set {
                this.imageTitleField = value;
            }
        }

        public string ImageDescription {
            get {
                return this.imageDescriptionField;
            }
            set {
                this.imageDescriptionField = value;
            }
        }

        public string ImageData {
            get {
                return this.imageDataField;
            }
            set {
                this.imageDataField = value;
            }
        }

        /// <summary>
        /// The underscore name and EditorBrowsableState.Never hide this from editors. It stays
        /// public because XmlSerializer only maps public members. Each array element becomes a
        /// Result element directly under the image element.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute("Result")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public ResultType[] _Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Pos {
            get {
                return this.posField;
            }
            set {
                this.posField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public int Version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public int Revision {
            get {
                return this.revisionField;
            }
            set {
                this.revisionField = value;
            }
        }

        /// <summary>
        /// Renamed because a C# member cannot share its enclosing type's name, ImageType.
        /// AttributeName="ImageType" keeps the XML name, so documents still carry ImageType="...".
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute(AttributeName="ImageType")]
        public string ImageTypeAttribute {
            get {
                return this.imageTypeField;
            }
            set {
                this.imageTypeField = value;
            }
        }
    }
    
    /// <summary>
    /// Represents one competitor's result: three optional wrapped lists, a Competitor element, and
    /// many attributes for rank, result text, standings counts and flags. Three value-typed
    /// attributes, RankEqual, Unchecked and PhotoFinish, each use a field plus a Specified flag
    /// with a nullable public wrapper, so they can be absent from the XML.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [global::System.SerializableAttribute()]
    [global::System.Xml.Serialization.XmlTypeAttribute(TypeName="resultType")]
    public class ResultType {
        
        /// <summary>
        /// extendedResultsField, recordIndicatorsField and resultItemsField all start null, so each
        /// collection must be assigned before items are added to it.
        /// </summary>
        private global::System.Collections.ObjectModel.Collection<ExtendedResultsDataType> extendedResultsField;
        
        private global::System.Collections.ObjectModel.Collection<RecordIndicatorType> recordIndicatorsField;
        
        private global::System.Collections.ObjectModel.Collection<ResultItemType> resultItemsField;
        
        /// <summary>
        /// A single Competitor reference. A null value omits the Competitor element.
        /// </summary>
        private CompetitorResultsType competitorField;
        
        private string rankField;
        
        /// <summary>
        /// rankEqualField and rankEqualFieldSpecified together form one optional value. The
        /// attribute is written only while the flag is true, and the serializer sets the flag when
        /// it reads the attribute.
        /// </summary>
        private RankEqualType rankEqualField;

        private bool rankEqualFieldSpecified;
        
        private string resultTypeField;
        
        private string resultField;
        
        /// <summary>
        /// uncheckedField and uncheckedFieldSpecified form the same kind of optional pair as the
        /// rank-equal fields.
        /// </summary>
        private UncheckedType uncheckedField;

        private bool uncheckedFieldSpecified;
        
        /// <summary>
        /// iRMField is stored as a plain attribute string with no value checks.
        /// </summary>
        private string iRMField;
        
        private string qualificationMarkField;
        
        private string wLTField;
        
        private string sortOrderField;
        
        private string startOrderField;
        
        private string startSortOrderField;
        
        private string diffField;
        
        private string ptyField;
        
        private string wonField;
        
        private string lostField;
        
        private string tiedField;
        
        private string playedField;
        
        private string forField;
        
        private string againstField;
        
        private string ratioField;
        
        /// <summary>
        /// photoFinishField and photoFinishFieldSpecified form the third optional pair, exposed
        /// through the nullable PhotoFinish property.
        /// </summary>
        private EvaluatedPendingType photoFinishField;

        private bool photoFinishFieldSpecified;

        /// <summary>
        /// Wrapped list: an ExtendedResults element containing ExtendedResult items, written only
        /// when ShouldSerializeExtendedResults returns true.
        /// </summary>
        [global::System.Xml.Serialization.XmlArrayItemAttribute("ExtendedResult", IsNullable=false)]
        public global::System.Collections.ObjectModel.Collection<ExtendedResultsDataType> ExtendedResults {
            get {
                return this.extendedResultsField;
            }
            set {
                this.extendedResultsField = value;
            }
        }

        [global::System.Xml.Serialization.XmlArrayItemAttribute("RecordIndicator", IsNullable=false)]
        public global::System.Collections.ObjectModel.Collection<RecordIndicatorType> RecordIndicators {
            get {
                return this.recordIndicatorsField;
            }
            set {
                this.recordIndicatorsField = value;
            }
        }

        /// <summary>
        /// Wrapped list of ResultItem elements inside a ResultItems element. It is written after
        /// RecordIndicators and before Competitor, in declaration order.
        /// </summary>
        [global::System.Xml.Serialization.XmlArrayItemAttribute("ResultItem", IsNullable=false)]
        public global::System.Collections.ObjectModel.Collection<ResultItemType> ResultItems {
            get {
                return this.resultItemsField;
            }
            set {
                this.resultItemsField = value;
            }
        }

        public CompetitorResultsType Competitor {
            get {
                return this.competitorField;
            }
            set {
                this.competitorField = value;
            }
        }

        /// <summary>
        /// Rank is text, so "10" compares below "2" as a string, and non-numeric ranks pass through
        /// unchanged.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Rank {
            get {
                return this.rankField;
            }
            set {
                this.rankField = value;
            }
        }

        /// <summary>
        /// This is the serializer-facing half of the pair. XmlSerializer links _RankEqual to the
        /// bool member named after it plus Specified, _RankEqualSpecified, and writes the RankEqual
        /// attribute only when that bool is true. Callers should use RankEqual instead.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute(AttributeName="RankEqual")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public RankEqualType _RankEqual {
            get {
                return this.rankEqualField;
            }
            set {
                this.rankEqualField = value;
            }
        }

        /// <summary>
        /// XmlIgnore keeps the flag itself out of the XML; it only decides whether _RankEqual is
        /// emitted.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public bool _RankEqualSpecified {
            get {
                return this.rankEqualFieldSpecified;
            }
            set {
                this.rankEqualFieldSpecified = value;
            }
        }

        /// <summary>
        /// Renamed for the same reason as ImageTypeAttribute: the enclosing class is ResultType.
        /// AttributeName keeps the XML name ResultType.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute(AttributeName="ResultType")]
        public string ResultTypeAttribute {
            get {
                return this.resultTypeField;
            }
            set {
                this.resultTypeField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }

        /// <summary>
        /// This is the serializer-facing half of the Unchecked pair; it is written only while
        /// _UncheckedSpecified is true.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute(AttributeName="Unchecked")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public UncheckedType _Unchecked {
            get {
                return this.uncheckedField;
            }
            set {
                this.uncheckedField = value;
            }
        }

        /// <summary>
        /// Set by the serializer when it reads an Unchecked attribute; otherwise kept in step with
        /// the Unchecked property.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public bool _UncheckedSpecified {
            get {
                return this.uncheckedFieldSpecified;
            }
            set {
                this.uncheckedFieldSpecified = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string IRM {
            get {
                return this.iRMField;
            }
            set {
                this.iRMField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string QualificationMark {
            get {
                return this.qualificationMarkField;
            }
            set {
                this.qualificationMarkField = value;
            }
        }

        /// <summary>
        /// WLT is a free-form attribute string. It is not derived from Won, Lost or Tied here.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string WLT {
            get {
                return this.wLTField;
            }
            set {
                this.wLTField = value;
            }
        }

        /// <summary>
        /// DataType="integer" declares the attribute as xsd:integer while the C# type stays string,
        /// which XmlSerializer allows for this unbounded type. A value such as
        /// "12345678901234567890" is held without overflow. Sorting by the value still needs
        /// numeric parsing.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string SortOrder {
            get {
                return this.sortOrderField;
            }
            set {
                this.sortOrderField = value;
            }
        }

        /// <summary>
        /// Unlike StartSortOrder, StartOrder has no DataType, so it is declared as ordinary string
        /// text in the schema.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string StartOrder {
            get {
                return this.startOrderField;
            }
            set {
                this.startOrderField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string StartSortOrder {
            get {
                return this.startSortOrderField;
            }
            set {
                this.startSortOrderField = value;
            }
        }

        /// <summary>
        /// Diff and Pty are stored as attribute text with no parsing, so signs, units and
        /// formatting stay exactly as assigned.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Diff {
            get {
                return this.diffField;
            }
            set {
                this.diffField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Pty {
            get {
                return this.ptyField;
            }
            set {
                this.ptyField = value;
            }
        }

        /// <summary>
        /// Won, Lost, Tied, Played, For and Against are integer-typed strings stored independently.
        /// For example, Won="3", Lost="1", Tied="0", Played="5" is kept as given, because nothing
        /// checks that Played equals the sum.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string Won {
            get {
                return this.wonField;
            }
            set {
                this.wonField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string Lost {
            get {
                return this.lostField;
            }
            set {
                this.lostField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string Tied {
            get {
                return this.tiedField;
            }
            set {
                this.tiedField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string Played {
            get {
                return this.playedField;
            }
            set {
                this.playedField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string For {
            get {
                return this.forField;
            }
            set {
                this.forField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string Against {
            get {
                return this.againstField;
            }
            set {
                this.againstField = value;
            }
        }

        /// <summary>
        /// Ratio is not computed from For and Against. With For="30" and Against="20", Ratio still
        /// holds whatever was assigned, possibly null.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Ratio {
            get {
                return this.ratioField;
            }
            set {
                this.ratioField = value;
            }
        }

        /// <summary>
        /// This is the serializer-facing half of the PhotoFinish pair; it is written only while
        /// _PhotoFinishSpecified is true.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute(AttributeName="PhotoFinish")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public EvaluatedPendingType _PhotoFinish {
            get {
                return this.photoFinishField;
            }
            set {
                this.photoFinishField = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public bool _PhotoFinishSpecified {
            get {
                return this.photoFinishFieldSpecified;
            }
            set {
                this.photoFinishFieldSpecified = value;
            }
        }

        /// <summary>
        /// The getter returns the field only while the flag is set. Setting a value sets both the
        /// flag and the field, while setting null clears only the flag. For example, RankEqual = x
        /// followed by RankEqual = null leaves _RankEqual holding x with the flag false, so the
        /// getter returns null and no attribute is written.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public RankEqualType? RankEqual {
            get {
                if (this.rankEqualFieldSpecified) {
                    return this.rankEqualField;
                }
                else {
                    return null;
                }
            }
            set {
                if (value.HasValue) {
                    this.rankEqualFieldSpecified = true;
                    this.rankEqualField = value.Value;
                }
                else {
                    this.rankEqualFieldSpecified = false;
                }
            }
        }

        /// <summary>
        /// Same nullable wrapper as RankEqual, over uncheckedField and uncheckedFieldSpecified.
        /// Assigning null leaves the old field value in place but hidden.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public UncheckedType? Unchecked {
            get {
                if (this.uncheckedFieldSpecified) {
                    return this.uncheckedField;
                }
                else {
                    return null;
                }
            }
            set {
                if (value.HasValue) {
                    this.uncheckedFieldSpecified = true;
                    this.uncheckedField = value.Value;
                }
                else {
                    this.uncheckedFieldSpecified = false;
                }
            }
        }

        /// <summary>
        /// Same nullable wrapper over the PhotoFinish pair. Reading after a deserialize returns
        /// null when the document had no PhotoFinish attribute.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public EvaluatedPendingType? PhotoFinish {
            get {
                if (this.photoFinishFieldSpecified) {
                    return this.photoFinishField;
                }
                else {
                    return null;
                }
            }
            set {
                if (value.HasValue) {
                    this.photoFinishFieldSpecified = true;
                    this.photoFinishField = value.Value;
                }
                else {
                    this.photoFinishFieldSpecified = false;
                }
            }
        }

        /// <summary>
        /// Returning false for null or empty suppresses the ExtendedResults wrapper, so no empty
        /// &lt;ExtendedResults/&gt; is written.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeExtendedResults() {
            return ExtendedResults is not null && ExtendedResults.Count > 0;
        }

        /// <summary>
        /// The same null-or-empty test keeps an empty RecordIndicators wrapper out of the output.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeRecordIndicators() {
            return RecordIndicators is not null && RecordIndicators.Count > 0;
        }

        /// <summary>
        /// The same test applies to ResultItems, and all three ShouldSerialize methods are virtual,
        /// so a subclass can override each one separately.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeResultItems() {
            return ResultItems is not null && ResultItems.Count > 0;
        }
    }
    
    /// <summary>
    /// Represents a record indicator, written as a RecordIndicator element inside ResultType's
    /// RecordIndicators wrapper, carrying Order, Code, RecordType and Equalled attributes.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [global::System.SerializableAttribute()]
    [global::System.Xml.Serialization.XmlTypeAttribute(TypeName="recordIndicatorType")]
    public class RecordIndicatorType {
        
        private string orderField;
        
        private string codeField;
        
        private string recordTypeField;
        
        private string equalledField;

        /// <summary>
        /// Order is an integer-typed string like the standings counts, so it has the same unbounded
        /// range and the same need to parse before numeric sorting.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string Order {
            get {
                return this.orderField;
            }
            set {
                this.orderField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string RecordType {
            get {
                return this.recordTypeField;
            }
            set {
                this.recordTypeField = value;
            }
        }

        /// <summary>
        /// Equalled is a string rather than bool, so no true/false conversion happens and the
        /// feed's own token is kept verbatim.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Equalled {
            get {
                return this.equalledField;
            }
            set {
                this.equalledField = value;
            }
        }
    }
}
