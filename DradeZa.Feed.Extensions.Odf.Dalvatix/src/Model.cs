namespace DradeZa.Feed.Extensions.Odf.Dalvatix.Model
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Calvilia.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [System.SerializableAttribute()]
    public partial class NOCBIOmembershipType
    {
        private string officialNocNameField;
        private string countriesIncludedField;
        private string foundingDateField;
        private string dateIOCRecognitionField;

        public string OfficialNocName
        {
            get { return this.officialNocNameField; }
            set { this.officialNocNameField = value; }
        }

        public string CountriesIncluded
        {
            get { return this.countriesIncludedField; }
            set { this.countriesIncludedField = value; }
        }

        public string FoundingDate
        {
            get { return this.foundingDateField; }
            set { this.foundingDateField = value; }
        }

        public string DateIOCRecognition
        {
            get { return this.dateIOCRecognitionField; }
            set { this.dateIOCRecognitionField = value; }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Calvilia.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [System.SerializableAttribute()]
    public partial class NOCBIOofficialsBioType
    {
        private string nOCPresidentField;
        private string nOCGenSecretaryField;
        private string iOCMembersField;
        private string iOCExecBoardField;

        public string NOCPresident
        {
            get { return this.nOCPresidentField; }
            set { this.nOCPresidentField = value; }
        }

        public string NOCGenSecretary
        {
            get { return this.nOCGenSecretaryField; }
            set { this.nOCGenSecretaryField = value; }
        }

        public string IOCMembers
        {
            get { return this.iOCMembersField; }
            set { this.iOCMembersField = value; }
        }

        public string IOCExecBoard
        {
            get { return this.iOCExecBoardField; }
            set { this.iOCExecBoardField = value; }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Calvilia.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [System.SerializableAttribute()]
    public partial class NOCBIOparticipationType
    {
        private string firstOGAppearanceField;
        private string numOGAppearanceField;
        private string summaryField;

        public string FirstOGAppearance
        {
            get { return this.firstOGAppearanceField; }
            set { this.firstOGAppearanceField = value; }
        }

        public string NumOGAppearance
        {
            get { return this.numOGAppearanceField; }
            set { this.numOGAppearanceField = value; }
        }

        public string Summary
        {
            get { return this.summaryField; }
            set { this.summaryField = value; }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Calvilia.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="participantType")]
    public partial class ParticipantType
    {
        private RegisteredDisciplineType disciplineField;
        private System.Collections.ObjectModel.Collection<OfficialFunctionType> officialFunctionField;
        private string codeField;
        private string parentField;
        private string statusField;
        private string givenNameField;
        private string familyNameField;
        private string passportGivenNameField;
        private string passportFamilyNameField;
        private string printNameField;
        private string printInitialNameField;
        private string tVNameField;
        private string tVInitialNameField;
        private string tVFamilyNameField;
        private string sCBLNameField;
        private string sCBMNameField;
        private string sCBSNameField;
        private string localGivenNameField;
        private string localFamilyNameField;
        private string genderField;
        private string organisationField;
        private string birthDateField;
        private string heightField;
        private string weightField;
        private string placeofBirthField;
        private string countryofBirthField;
        private string placeofResidenceField;
        private string countryofResidenceField;
        private string nationalityField;
        private string mainFunctionIdField;
        private string olympicSolidarityField;
        private string pSCBNameField;
        private string pSCBShortNameField;
        private string pSCBLongNameField;

        public RegisteredDisciplineType Discipline
        {
            get { return this.disciplineField; }
            set { this.disciplineField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("OfficialFunction")]
        public System.Collections.ObjectModel.Collection<OfficialFunctionType> OfficialFunction
        {
            get { return this.officialFunctionField; }
            set { this.officialFunctionField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Code
        {
            get { return this.codeField; }
            set { this.codeField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Parent
        {
            get { return this.parentField; }
            set { this.parentField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Status
        {
            get { return this.statusField; }
            set { this.statusField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string GivenName
        {
            get { return this.givenNameField; }
            set { this.givenNameField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string FamilyName
        {
            get { return this.familyNameField; }
            set { this.familyNameField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string PassportGivenName
        {
            get { return this.passportGivenNameField; }
            set { this.passportGivenNameField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string PassportFamilyName
        {
            get { return this.passportFamilyNameField; }
            set { this.passportFamilyNameField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string PrintName
        {
            get { return this.printNameField; }
            set { this.printNameField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string PrintInitialName
        {
            get { return this.printInitialNameField; }
            set { this.printInitialNameField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string TVName
        {
            get { return this.tVNameField; }
            set { this.tVNameField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string TVInitialName
        {
            get { return this.tVInitialNameField; }
            set { this.tVInitialNameField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string TVFamilyName
        {
            get { return this.tVFamilyNameField; }
            set { this.tVFamilyNameField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string SCBLName
        {
            get { return this.sCBLNameField; }
            set { this.sCBLNameField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string SCBMName
        {
            get { return this.sCBMNameField; }
            set { this.sCBMNameField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string SCBSName
        {
            get { return this.sCBSNameField; }
            set { this.sCBSNameField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string LocalGivenName
        {
            get { return this.localGivenNameField; }
            set { this.localGivenNameField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string LocalFamilyName
        {
            get { return this.localFamilyNameField; }
            set { this.localFamilyNameField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Gender
        {
            get { return this.genderField; }
            set { this.genderField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Organisation
        {
            get { return this.organisationField; }
            set { this.organisationField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string BirthDate
        {
            get { return this.birthDateField; }
            set { this.birthDateField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Height
        {
            get { return this.heightField; }
            set { this.heightField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Weight
        {
            get { return this.weightField; }
            set { this.weightField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string PlaceofBirth
        {
            get { return this.placeofBirthField; }
            set { this.placeofBirthField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string CountryofBirth
        {
            get { return this.countryofBirthField; }
            set { this.countryofBirthField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string PlaceofResidence
        {
            get { return this.placeofResidenceField; }
            set { this.placeofResidenceField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string CountryofResidence
        {
            get { return this.countryofResidenceField; }
            set { this.countryofResidenceField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Nationality
        {
            get { return this.nationalityField; }
            set { this.nationalityField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string MainFunctionId
        {
            get { return this.mainFunctionIdField; }
            set { this.mainFunctionIdField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string OlympicSolidarity
        {
            get { return this.olympicSolidarityField; }
            set { this.olympicSolidarityField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string PSCBName
        {
            get { return this.pSCBNameField; }
            set { this.pSCBNameField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string PSCBShortName
        {
            get { return this.pSCBShortNameField; }
            set { this.pSCBShortNameField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string PSCBLongName
        {
            get { return this.pSCBLongNameField; }
            set { this.pSCBLongNameField = value; }
        }



        #region ShouldSerialize Methods
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]

        public virtual bool ShouldSerializeOfficialFunction()
        {
            return (OfficialFunction != null && OfficialFunction.Count>0);
        }
        #endregion
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Calvilia.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="registeredDisciplineType")]
    public partial class RegisteredDisciplineType
    {
        private System.Collections.ObjectModel.Collection<ExtendedDataType> disciplineEntryField;
        private RegisteredEventType registeredEventField;
        private string codeField;
        private string iFIdField;

        [System.Xml.Serialization.XmlElementAttribute("DisciplineEntry")]
        public System.Collections.ObjectModel.Collection<ExtendedDataType> DisciplineEntry
        {
            get { return this.disciplineEntryField; }
            set { this.disciplineEntryField = value; }
        }

        public RegisteredEventType RegisteredEvent
        {
            get { return this.registeredEventField; }
            set { this.registeredEventField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Code
        {
            get { return this.codeField; }
            set { this.codeField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string IFId
        {
            get { return this.iFIdField; }
            set { this.iFIdField = value; }
        }



        #region ShouldSerialize Methods
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]

        public virtual bool ShouldSerializeDisciplineEntry()
        {
            return (DisciplineEntry != null && DisciplineEntry.Count>0);
        }
        #endregion
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Calvilia.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="officialFunctionType")]
    public partial class OfficialFunctionType
    {
        private string functionIdField;

        [System.Xml.Serialization.XmlAttribute()]
        public string FunctionId
        {
            get { return this.functionIdField; }
            set { this.functionIdField = value; }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Calvilia.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="participantBIOType")]
    public partial class ParticipantBIOType
    {
        private ParticipantBIOLanguageType languageField;
        private BIODisciplineType disciplineField;
        private System.Collections.ObjectModel.Collection<ParticipantBIOFunctionType> officialFunctionField;
        private string externalCodeField;
        private string participantIDField;
        private string genderField;
        private string currentField;
        private string givenNameField;
        private string familyNameField;
        private string birthDateField;
        private string heightField;
        private string weightField;
        private string placeofBirthField;
        private string countryofBirthField;
        private string placeofResidenceField;
        private string countryofResidenceField;
        private string nationalityField;
        private string olympicSolidarityField;
        private string codeField;
        private string organisationField;

        public ParticipantBIOLanguageType Language
        {
            get { return this.languageField; }
            set { this.languageField = value; }
        }

        public BIODisciplineType Discipline
        {
            get { return this.disciplineField; }
            set { this.disciplineField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("OfficialFunction")]
        public System.Collections.ObjectModel.Collection<ParticipantBIOFunctionType> OfficialFunction
        {
            get { return this.officialFunctionField; }
            set { this.officialFunctionField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string ExternalCode
        {
            get { return this.externalCodeField; }
            set { this.externalCodeField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string ParticipantID
        {
            get { return this.participantIDField; }
            set { this.participantIDField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Gender
        {
            get { return this.genderField; }
            set { this.genderField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Current
        {
            get { return this.currentField; }
            set { this.currentField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string GivenName
        {
            get { return this.givenNameField; }
            set { this.givenNameField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string FamilyName
        {
            get { return this.familyNameField; }
            set { this.familyNameField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string BirthDate
        {
            get { return this.birthDateField; }
            set { this.birthDateField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Height
        {
            get { return this.heightField; }
            set { this.heightField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Weight
        {
            get { return this.weightField; }
            set { this.weightField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string PlaceofBirth
        {
            get { return this.placeofBirthField; }
            set { this.placeofBirthField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string CountryofBirth
        {
            get { return this.countryofBirthField; }
            set { this.countryofBirthField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string PlaceofResidence
        {
            get { return this.placeofResidenceField; }
            set { this.placeofResidenceField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string CountryofResidence
        {
            get { return this.countryofResidenceField; }
            set { this.countryofResidenceField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Nationality
        {
            get { return this.nationalityField; }
            set { this.nationalityField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string OlympicSolidarity
        {
            get { return this.olympicSolidarityField; }
            set { this.olympicSolidarityField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Code
        {
            get { return this.codeField; }
            set { this.codeField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Organisation
        {
            get { return this.organisationField; }
            set { this.organisationField = value; }
        }



        #region ShouldSerialize Methods
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]

        public virtual bool ShouldSerializeOfficialFunction()
        {
            return (OfficialFunction != null && OfficialFunction.Count>0);
        }
        #endregion
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Calvilia.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="participantBIOLanguageType")]
    public partial class ParticipantBIOLanguageType
    {
        private System.Collections.ObjectModel.Collection<ParticipantBIOHighlightsType> cHighlightsField;
        private BIOgInterestType gInterestField;
        private string languageField;

        [System.Xml.Serialization.XmlArrayItemAttribute("Highlights", IsNullable=false)]
        public System.Collections.ObjectModel.Collection<ParticipantBIOHighlightsType> CHighlights
        {
            get { return this.cHighlightsField; }
            set { this.cHighlightsField = value; }
        }

        public BIOgInterestType GInterest
        {
            get { return this.gInterestField; }
            set { this.gInterestField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Language
        {
            get { return this.languageField; }
            set { this.languageField = value; }
        }



        #region ShouldSerialize Methods
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]

        public virtual bool ShouldSerializeCHighlights()
        {
            return (CHighlights != null && CHighlights.Count>0);
        }
        #endregion
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Calvilia.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="participantBIOHighlightsType")]
    public partial class ParticipantBIOHighlightsType
    {
        private BioHighlightsTypeType typeField;

        private bool typeFieldSpecified;

        private string valueField;

        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="Type")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        public BioHighlightsTypeType _Type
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

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        public bool _TypeSpecified
        {
            get
            {
                return this.typeFieldSpecified;
            }
            set
            {
                this.typeFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlTextAttribute()]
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

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public BioHighlightsTypeType? Type
        {
            get
            {
                if ((this.typeFieldSpecified == true))
                {
                    return this.typeField;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if ((value.HasValue == true))
                {
                    this.typeField = value.Value;
                    this.typeFieldSpecified = true;
                }
                else
                {
                    this.typeFieldSpecified = false;
                }
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Calvilia.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="participantBIOFunctionType")]
    public partial class ParticipantBIOFunctionType
    {
        private string functionIdField;
        private YesNoType main_Function_FlagField;
        private bool main_Function_FlagFieldSpecified;

        [System.Xml.Serialization.XmlAttribute()]
        public string FunctionId
        {
            get { return this.functionIdField; }
            set { this.functionIdField = value; }
        }

        [System.Xml.Serialization.XmlAttribute(AttributeName="Main_Function_Flag")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        public YesNoType _Main_Function_Flag
        {
            get
            {
                return this.main_Function_FlagField;
            }
            set
            {
                this.main_Function_FlagField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        public bool _Main_Function_FlagSpecified
        {
            get
            {
                return this.main_Function_FlagFieldSpecified;
            }
            set
            {
                this.main_Function_FlagFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public YesNoType? Main_Function_Flag
        {
            get
            {
                if ((this.main_Function_FlagFieldSpecified == true))
                {
                    return this.main_Function_FlagField;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if ((value.HasValue == true))
                {
                    this.main_Function_FlagField = value.Value;
                    this.main_Function_FlagFieldSpecified = true;
                }
                else
                {
                    this.main_Function_FlagFieldSpecified = false;
                }
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Calvilia.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="periodsType")]
    public partial class PeriodsType
    {
        private System.Collections.ObjectModel.Collection<PeriodType> periodField;
        private string homeField;
        private string awayField;

        [System.Xml.Serialization.XmlElementAttribute("Period")]
        public System.Collections.ObjectModel.Collection<PeriodType> Period
        {
            get { return this.periodField; }
            set { this.periodField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Home
        {
            get { return this.homeField; }
            set { this.homeField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Away
        {
            get { return this.awayField; }
            set { this.awayField = value; }
        }



        #region ShouldSerialize Methods
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]

        public virtual bool ShouldSerializePeriod()
        {
            return (Period != null && Period.Count>0);
        }
        #endregion
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Calvilia.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="periodType")]
    public partial class PeriodType
    {
        private System.Collections.ObjectModel.Collection<ExtendedPeriodType> extendedPeriodsField;
        private string codeField;
        private string homeScoreField;
        private string awayScoreField;
        private string homePeriodScoreField;
        private string awayPeriodScoreField;
        private string durationField;

        [System.Xml.Serialization.XmlArrayItemAttribute("ExtendedPeriod", IsNullable=false)]
        public System.Collections.ObjectModel.Collection<ExtendedPeriodType> ExtendedPeriods
        {
            get { return this.extendedPeriodsField; }
            set { this.extendedPeriodsField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Code
        {
            get { return this.codeField; }
            set { this.codeField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string HomeScore
        {
            get { return this.homeScoreField; }
            set { this.homeScoreField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string AwayScore
        {
            get { return this.awayScoreField; }
            set { this.awayScoreField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string HomePeriodScore
        {
            get { return this.homePeriodScoreField; }
            set { this.homePeriodScoreField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string AwayPeriodScore
        {
            get { return this.awayPeriodScoreField; }
            set { this.awayPeriodScoreField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Duration
        {
            get { return this.durationField; }
            set { this.durationField = value; }
        }



        #region ShouldSerialize Methods
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]

        public virtual bool ShouldSerializeExtendedPeriods()
        {
            return (ExtendedPeriods != null && ExtendedPeriods.Count>0);
        }
        #endregion
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Calvilia.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="extendedPeriodType")]
    public partial class ExtendedPeriodType
    {
        private string typeField;

        private string codeField;

        private string posField;

        private string valueField;

        [System.Xml.Serialization.XmlAttribute()]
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

        [System.Xml.Serialization.XmlAttribute()]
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
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Calvilia.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="photoFinishType")]
    public partial class PhotoFinishType
    {
        private int versionField;
        private int revisionField;
        private string linkField;

        [System.Xml.Serialization.XmlAttribute()]
        public int Version
        {
            get { return this.versionField; }
            set { this.versionField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public int Revision
        {
            get { return this.revisionField; }
            set { this.revisionField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Link
        {
            get { return this.linkField; }
            set { this.linkField = value; }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Calvilia.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [System.SerializableAttribute()]
    public partial class WeatherPlaceType
    {
        private System.Collections.ObjectModel.Collection<WeatherAlertType> alertField;
        private string codeField;

        [System.Xml.Serialization.XmlElementAttribute("Alert")]
        public System.Collections.ObjectModel.Collection<WeatherAlertType> Alert
        {
            get { return this.alertField; }
            set { this.alertField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Code
        {
            get { return this.codeField; }
            set { this.codeField = value; }
        }



        #region ShouldSerialize Methods
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]

        public virtual bool ShouldSerializeAlert()
        {
            return (Alert != null && Alert.Count>0);
        }
        #endregion
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Calvilia.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="weatherAlertType")]
    public partial class WeatherAlertType
    {
        private WeatherAlertValidType validFromField;
        private WeatherAlertValidType validToField;
        private System.Collections.ObjectModel.Collection<WeatherAlertDescriptionType> descriptionField;
        private int codeField;

        public WeatherAlertValidType ValidFrom
        {
            get { return this.validFromField; }
            set { this.validFromField = value; }
        }

        public WeatherAlertValidType ValidTo
        {
            get { return this.validToField; }
            set { this.validToField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("Description")]
        public System.Collections.ObjectModel.Collection<WeatherAlertDescriptionType> Description
        {
            get { return this.descriptionField; }
            set { this.descriptionField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public int Code
        {
            get { return this.codeField; }
            set { this.codeField = value; }
        }


        #region ShouldSerialize Methods
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]

        public virtual bool ShouldSerializeDescription()
        {
            return (Description != null && Description.Count>0);
        }
        #endregion
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Calvilia.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="weatherAlertValidType")]
    public partial class WeatherAlertValidType
    {
        private string dateField;
        private string timeField;

        [System.Xml.Serialization.XmlAttribute()]
        public string Date
        {
            get { return this.dateField; }
            set { this.dateField = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Time
        {
            get { return this.timeField; }
            set { this.timeField = value; }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Calvilia.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="weatherAlertDescriptionType")]
    public partial class WeatherAlertDescriptionType
    {
        private string languageField;
        private string valueField;

        [System.Xml.Serialization.XmlAttribute()]
        public string Language
        {
            get { return this.languageField; }
            set { this.languageField = value; }
        }

        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value
        {
            get { return this.valueField; }
            set { this.valueField = value; }
        }
    }
}
