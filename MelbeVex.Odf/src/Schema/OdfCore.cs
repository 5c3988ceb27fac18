namespace MelbeVex.Odf.Schema
{
#pragma warning disable CS1591
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class weatherType
    {

        private conditionsType[] conditionsField;

        private System.DateTime dateField;

        [System.Xml.Serialization.XmlElementAttribute("Conditions")]
        public conditionsType[] Conditions
        {
            get => this.conditionsField;
            set => this.conditionsField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime Date
        {
            get => this.dateField;
            set => this.dateField = value;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class competitorGPSDataType
    {

        private extendedDataType[] extendedGPSDataField;

        private string idField;

        private int distanceToFinishField;

        private int distanceFromStartField;

        private int distanceToLeaderField;

        private decimal speedField;

        [System.Xml.Serialization.XmlElementAttribute("ExtendedGPSData")]
        public extendedDataType[] ExtendedGPSData
        {
            get => this.extendedGPSDataField;
            set => this.extendedGPSDataField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ID
        {
            get => this.idField;
            set => this.idField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int DistanceToFinish
        {
            get => this.distanceToFinishField;
            set => this.distanceToFinishField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int DistanceFromStart
        {
            get => this.distanceFromStartField;
            set => this.distanceFromStartField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int DistanceToLeader
        {
            get => this.distanceToLeaderField;
            set => this.distanceToLeaderField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public decimal Speed
        {
            get => this.speedField;
            set => this.speedField = value;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class configsType
    {

        private configType[] configField;

        [System.Xml.Serialization.XmlElementAttribute("Config")]
        public configType[] Config
        {
            get => this.configField;
            set => this.configField = value;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class configType
    {

        private extendedConfigType[] extendedConfigField;

        private string unitField;

        [System.Xml.Serialization.XmlElementAttribute("ExtendedConfig")]
        public extendedConfigType[] ExtendedConfig
        {
            get => this.extendedConfigField;
            set => this.extendedConfigField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Unit
        {
            get => this.unitField;
            set => this.unitField = value;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class confType
    {

        private int kADelayField;

        private int delayOffSetField;

        private string competitionDayField;

        public confType()
        {
            this.competitionDayField = "";
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int KADelay
        {
            get => this.kADelayField;
            set => this.kADelayField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int DelayOffSet
        {
            get => this.delayOffSetField;
            set => this.delayOffSetField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string CompetitionDay
        {
            get => this.competitionDayField;
            set => this.competitionDayField = value;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class horseType
    {

        private extendedDataType[] entryField;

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

        private modificationIndicatorType modificationIndicatorField;

        private bool modificationIndicatorFieldSpecified;

        public horseType()
        {
            this.organisationField = "";
            this.sexField = "";
            this.yearBirthField = "";
            this.passportField = "";
            this.colourCodeField = "";
            this.breedCodeField = "";
            this.sireField = "";
            this.ownerField = "";
            this.secondOwnerField = "";
            this.groomField = "";
        }

        [System.Xml.Serialization.XmlElementAttribute("Entry")]
        public extendedDataType[] Entry
        {
            get => this.entryField;
            set => this.entryField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Code
        {
            get => this.codeField;
            set => this.codeField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name
        {
            get => this.nameField;
            set => this.nameField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string Organisation
        {
            get => this.organisationField;
            set => this.organisationField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string Sex
        {
            get => this.sexField;
            set => this.sexField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string YearBirth
        {
            get => this.yearBirthField;
            set => this.yearBirthField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string Passport
        {
            get => this.passportField;
            set => this.passportField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string ColourCode
        {
            get => this.colourCodeField;
            set => this.colourCodeField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string BreedCode
        {
            get => this.breedCodeField;
            set => this.breedCodeField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string Sire
        {
            get => this.sireField;
            set => this.sireField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string Owner
        {
            get => this.ownerField;
            set => this.ownerField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string SecondOwner
        {
            get => this.secondOwnerField;
            set => this.secondOwnerField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string Groom
        {
            get => this.groomField;
            set => this.groomField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public modificationIndicatorType ModificationIndicator
        {
            get => this.modificationIndicatorField;
            set => this.modificationIndicatorField = value;
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ModificationIndicatorSpecified
        {
            get => this.modificationIndicatorFieldSpecified;
            set => this.modificationIndicatorFieldSpecified = value;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class teamOfficialType
    {

        private string codeField;

        private string functionField;

        private int orderField;

        private bool orderFieldSpecified;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Code
        {
            get => this.codeField;
            set => this.codeField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Function
        {
            get => this.functionField;
            set => this.functionField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Order
        {
            get => this.orderField;
            set => this.orderField = value;
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OrderSpecified
        {
            get => this.orderFieldSpecified;
            set => this.orderFieldSpecified = value;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class teamAthletecompositionType
    {

        private string codeField;

        private int orderField;

        private bool orderFieldSpecified;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Code
        {
            get => this.codeField;
            set => this.codeField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Order
        {
            get => this.orderField;
            set => this.orderField = value;
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OrderSpecified
        {
            get => this.orderFieldSpecified;
            set => this.orderFieldSpecified = value;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class teamcompositionType
    {

        private teamAthletecompositionType[] athleteField;

        private teamofteamscompositionType[] teamField;

        private string classField;

        public teamcompositionType()
        {
            this.classField = "";
        }

        [System.Xml.Serialization.XmlElementAttribute("Athlete")]
        public teamAthletecompositionType[] Athlete
        {
            get => this.athleteField;
            set => this.athleteField = value;
        }

        [System.Xml.Serialization.XmlElementAttribute("Team")]
        public teamofteamscompositionType[] Team
        {
            get => this.teamField;
            set => this.teamField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string Class
        {
            get => this.classField;
            set => this.classField = value;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class teamType
    {

        private teamcompositionType compositionField;

        private teamOfficialType[] teamOfficialsField;

        private registeredDisciplineType disciplineField;

        private string codeField;

        private string organisationField;

        private int numberField;

        private bool numberFieldSpecified;

        private string nameField;

        private string shortNameField;

        private string teamTypeField;

        private string tVTeamNameField;

        private string genderField;

        private bool currentField;

        private bool currentFieldSpecified;

        private modificationIndicatorType modificationIndicatorField;

        private bool modificationIndicatorFieldSpecified;

        private string statusField;

        public teamType()
        {
            this.nameField = "";
            this.shortNameField = "";
            this.teamTypeField = "";
            this.tVTeamNameField = "";
            this.statusField = "";
        }

        public teamcompositionType Composition
        {
            get => this.compositionField;
            set => this.compositionField = value;
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Official", IsNullable = false)]
        public teamOfficialType[] TeamOfficials
        {
            get => this.teamOfficialsField;
            set => this.teamOfficialsField = value;
        }

        public registeredDisciplineType Discipline
        {
            get => this.disciplineField;
            set => this.disciplineField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Code
        {
            get => this.codeField;
            set => this.codeField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Organisation
        {
            get => this.organisationField;
            set => this.organisationField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Number
        {
            get => this.numberField;
            set => this.numberField = value;
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberSpecified
        {
            get => this.numberFieldSpecified;
            set => this.numberFieldSpecified = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string Name
        {
            get => this.nameField;
            set => this.nameField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string ShortName
        {
            get => this.shortNameField;
            set => this.shortNameField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string TeamType
        {
            get => this.teamTypeField;
            set => this.teamTypeField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string TVTeamName
        {
            get => this.tVTeamNameField;
            set => this.tVTeamNameField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Gender
        {
            get => this.genderField;
            set => this.genderField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Current
        {
            get => this.currentField;
            set => this.currentField = value;
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CurrentSpecified
        {
            get => this.currentFieldSpecified;
            set => this.currentFieldSpecified = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public modificationIndicatorType ModificationIndicator
        {
            get => this.modificationIndicatorField;
            set => this.modificationIndicatorField = value;
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ModificationIndicatorSpecified
        {
            get => this.modificationIndicatorFieldSpecified;
            set => this.modificationIndicatorFieldSpecified = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string Status
        {
            get => this.statusField;
            set => this.statusField = value;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class registeredDisciplineType
    {

        private extendedDataType[] disciplineEntryField;

        private registeredEventType[] registeredEventField;

        private string codeField;

        private string iFIdField;

        public registeredDisciplineType()
        {
            this.iFIdField = "";
        }

        [System.Xml.Serialization.XmlElementAttribute("DisciplineEntry")]
        public extendedDataType[] DisciplineEntry
        {
            get => this.disciplineEntryField;
            set => this.disciplineEntryField = value;
        }

        [System.Xml.Serialization.XmlElementAttribute("RegisteredEvent")]
        public registeredEventType[] RegisteredEvent
        {
            get => this.registeredEventField;
            set => this.registeredEventField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Code
        {
            get => this.codeField;
            set => this.codeField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string IFId
        {
            get => this.iFIdField;
            set => this.iFIdField = value;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class officialFunctionType
    {

        private string functionIdField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string FunctionId
        {
            get => this.functionIdField;
            set => this.functionIdField = value;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class participantType
    {

        private registeredDisciplineType disciplineField;

        private officialFunctionType[] officialFunctionField;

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

        private string pSCBLongNameField;

        private string pSCBNameField;

        private string pSCBShortNameField;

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

        private bool currentField;

        private bool currentFieldSpecified;

        private string olympicSolidarityField;

        private modificationIndicatorType modificationIndicatorField;

        private bool modificationIndicatorFieldSpecified;

        public participantType()
        {
            this.statusField = "";
            this.givenNameField = "";
            this.passportGivenNameField = "";
            this.passportFamilyNameField = "";
            this.heightField = "";
            this.weightField = "";
            this.placeofBirthField = "";
            this.countryofBirthField = "";
            this.placeofResidenceField = "";
            this.countryofResidenceField = "";
            this.nationalityField = "";
            this.mainFunctionIdField = "";
        }

        public registeredDisciplineType Discipline
        {
            get => this.disciplineField;
            set => this.disciplineField = value;
        }

        [System.Xml.Serialization.XmlElementAttribute("OfficialFunction")]
        public officialFunctionType[] OfficialFunction
        {
            get => this.officialFunctionField;
            set => this.officialFunctionField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Code
        {
            get => this.codeField;
            set => this.codeField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Parent
        {
            get => this.parentField;
            set => this.parentField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string Status
        {
            get => this.statusField;
            set => this.statusField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string GivenName
        {
            get => this.givenNameField;
            set => this.givenNameField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string FamilyName
        {
            get => this.familyNameField;
            set => this.familyNameField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string PassportGivenName
        {
            get => this.passportGivenNameField;
            set => this.passportGivenNameField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string PassportFamilyName
        {
            get => this.passportFamilyNameField;
            set => this.passportFamilyNameField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PrintName
        {
            get => this.printNameField;
            set => this.printNameField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PrintInitialName
        {
            get => this.printInitialNameField;
            set => this.printInitialNameField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TVName
        {
            get => this.tVNameField;
            set => this.tVNameField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TVInitialName
        {
            get => this.tVInitialNameField;
            set => this.tVInitialNameField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TVFamilyName
        {
            get => this.tVFamilyNameField;
            set => this.tVFamilyNameField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PSCBLongName
        {
            get => this.pSCBLongNameField;
            set => this.pSCBLongNameField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PSCBName
        {
            get => this.pSCBNameField;
            set => this.pSCBNameField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PSCBShortName
        {
            get => this.pSCBShortNameField;
            set => this.pSCBShortNameField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LocalGivenName
        {
            get => this.localGivenNameField;
            set => this.localGivenNameField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LocalFamilyName
        {
            get => this.localFamilyNameField;
            set => this.localFamilyNameField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Gender
        {
            get => this.genderField;
            set => this.genderField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Organisation
        {
            get => this.organisationField;
            set => this.organisationField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string BirthDate
        {
            get => this.birthDateField;
            set => this.birthDateField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string Height
        {
            get => this.heightField;
            set => this.heightField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string Weight
        {
            get => this.weightField;
            set => this.weightField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string PlaceofBirth
        {
            get => this.placeofBirthField;
            set => this.placeofBirthField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string CountryofBirth
        {
            get => this.countryofBirthField;
            set => this.countryofBirthField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string PlaceofResidence
        {
            get => this.placeofResidenceField;
            set => this.placeofResidenceField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string CountryofResidence
        {
            get => this.countryofResidenceField;
            set => this.countryofResidenceField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string Nationality
        {
            get => this.nationalityField;
            set => this.nationalityField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string MainFunctionId
        {
            get => this.mainFunctionIdField;
            set => this.mainFunctionIdField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Current
        {
            get => this.currentField;
            set => this.currentField = value;
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CurrentSpecified
        {
            get => this.currentFieldSpecified;
            set => this.currentFieldSpecified = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string OlympicSolidarity
        {
            get => this.olympicSolidarityField;
            set => this.olympicSolidarityField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public modificationIndicatorType ModificationIndicator
        {
            get => this.modificationIndicatorField;
            set => this.modificationIndicatorField = value;
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ModificationIndicatorSpecified
        {
            get => this.modificationIndicatorFieldSpecified;
            set => this.modificationIndicatorFieldSpecified = value;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class EntriesEntry
    {

        private EntryExtendedEntry[] extendedEntryField;

        private competitorDescriptionType descriptionField;

        private coachType[] coachesField;

        private compositionResultsType compositionField;

        private string codeField;

        private competitorTypeType typeField;

        private string bibField;

        private string organisationField;

        private int sortOrderField;

        private string entryStatusField;

        private string substituteField;

        [System.Xml.Serialization.XmlElementAttribute("ExtendedEntry")]
        public EntryExtendedEntry[] ExtendedEntry
        {
            get => this.extendedEntryField;
            set => this.extendedEntryField = value;
        }

        public competitorDescriptionType Description
        {
            get => this.descriptionField;
            set => this.descriptionField = value;
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Coach", IsNullable = false)]
        public coachType[] Coaches
        {
            get => this.coachesField;
            set => this.coachesField = value;
        }

        public compositionResultsType Composition
        {
            get => this.compositionField;
            set => this.compositionField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Code
        {
            get => this.codeField;
            set => this.codeField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public competitorTypeType Type
        {
            get => this.typeField;
            set => this.typeField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Bib
        {
            get => this.bibField;
            set => this.bibField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Organisation
        {
            get => this.organisationField;
            set => this.organisationField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int SortOrder
        {
            get => this.sortOrderField;
            set => this.sortOrderField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string EntryStatus
        {
            get => this.entryStatusField;
            set => this.entryStatusField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Substitute
        {
            get => this.substituteField;
            set => this.substituteField = value;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class offComSignedByType
    {

        private string codeField;

        private string familyNameField;

        private string givenNameField;

        private string functionField;

        public offComSignedByType()
        {
            this.codeField = "";
            this.familyNameField = "";
            this.givenNameField = "";
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string Code
        {
            get => this.codeField;
            set => this.codeField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string FamilyName
        {
            get => this.familyNameField;
            set => this.familyNameField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string GivenName
        {
            get => this.givenNameField;
            set => this.givenNameField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Function
        {
            get => this.functionField;
            set => this.functionField = value;
        }
    }
#pragma warning restore CS1591
}
