namespace DradeZa.Feed.Extensions.Odf.Dalvatix.Model
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Xml.Serialization;

[System.Serializable]
[System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[System.Xml.Serialization.XmlTypeAttribute(TypeName="competitionType")]
public class CompetitionType {
    
    private object[] itemsField;
    
    private ItemsChoiceType[] itemsElementNameField;
    
    private string genField;
    
    private string sportField;
    
    private string codesField;
    
    private ExtendedInfosType extendedInfos;
    
    private System.Collections.ObjectModel.Collection<SessionType> session;
    
    private ClockType clock;
    
    private ResultStatsType statsItems;
    
    private OfficialsType officials;
    
    private PeriodsType periods;
    
    private PictureType imageData;
    
    private System.Collections.ObjectModel.Collection<UnitActionsType> actions;
    
    private ICMSCategoryType categories;
    
    private RightsInfoType rightsInfo;
    
    private ContentInfoType contentInfo;
    
    private object _choiceLock = new object();
    
    [System.Xml.Serialization.XmlElementAttribute("Audio", typeof(AudioType), Order=12)]
    [System.Xml.Serialization.XmlElementAttribute("Bracket", typeof(BracketType), Order=12)]
    [System.Xml.Serialization.XmlElementAttribute("Ceremony", typeof(FlagBearerType), Order=12)]
    [System.Xml.Serialization.XmlElementAttribute("CodeSet", typeof(CodeSetType), Order=12)]
    [System.Xml.Serialization.XmlElementAttribute("Communication", typeof(OfficialCommunicationType), Order=12)]
    [System.Xml.Serialization.XmlElementAttribute("Competitor", typeof(CompetitorAchievementDataType), Order=12)]
    [System.Xml.Serialization.XmlElementAttribute("Config", typeof(ConfType), Order=12)]
    [System.Xml.Serialization.XmlElementAttribute("Configs", typeof(ConfigsType), Order=12)]
    [System.Xml.Serialization.XmlElementAttribute("DirectLink", typeof(NotificationType), Order=12)]
    [System.Xml.Serialization.XmlElementAttribute("Discipline", typeof(MedallistsDisciplineType), Order=12)]
    [System.Xml.Serialization.XmlElementAttribute("Document", typeof(ICMSDocumentType), Order=12)]
    [System.Xml.Serialization.XmlElementAttribute("Entry", typeof(EntriesEntry), Order=12)]
    [System.Xml.Serialization.XmlElementAttribute("File", typeof(MediaType), Order=12)]
    [System.Xml.Serialization.XmlElementAttribute("Horse", typeof(HorseType), Order=12)]
    [System.Xml.Serialization.XmlElementAttribute("HorseBiography", typeof(HorseBIOType), Order=12)]
    [System.Xml.Serialization.XmlElementAttribute("Image", typeof(ImageType), Order=12)]
    [System.Xml.Serialization.XmlElementAttribute("Medal", typeof(MedalType), Order=12)]
    [System.Xml.Serialization.XmlElementAttribute("MedalStandings", typeof(MedalStandingsType), Order=12)]
    [System.Xml.Serialization.XmlElementAttribute("Organisation", typeof(NOCBIOType), Order=12)]
    [System.Xml.Serialization.XmlElementAttribute("PDFData", typeof(string), Order=12)]
    [System.Xml.Serialization.XmlElementAttribute("Participant", typeof(ParticipantType), Order=12)]
    [System.Xml.Serialization.XmlElementAttribute("ParticipantBiography", typeof(ParticipantBIOType), Order=12)]
    [System.Xml.Serialization.XmlElementAttribute("PhotoFinish", typeof(PhotoFinishType), Order=12)]
    [System.Xml.Serialization.XmlElementAttribute("Picture", typeof(PictureType), Order=12)]
    [System.Xml.Serialization.XmlElementAttribute("Place", typeof(WeatherPlaceType), Order=12)]
    [System.Xml.Serialization.XmlElementAttribute("Presentation", typeof(PresentationType), Order=12)]
    [System.Xml.Serialization.XmlElementAttribute("Rankings", typeof(RankingsType), Order=12)]
    [System.Xml.Serialization.XmlElementAttribute("Record", typeof(BrokenRecordType), Order=12)]
    [System.Xml.Serialization.XmlElementAttribute("Result", typeof(ResultType), Order=12)]
    [System.Xml.Serialization.XmlElementAttribute("Stats", typeof(MessageStatsType), Order=12)]
    [System.Xml.Serialization.XmlElementAttribute("Team", typeof(TeamType), Order=12)]
    [System.Xml.Serialization.XmlElementAttribute("TeamBiography", typeof(TeamBIOType), Order=12)]
    [System.Xml.Serialization.XmlElementAttribute("Unit", typeof(ScheduleUnitType), Order=12)]
    [System.Xml.Serialization.XmlElementAttribute("Venue", typeof(WeatherConditionsVenueType), Order=12)]
    [System.Xml.Serialization.XmlElementAttribute("Weather", typeof(WeatherType), Order=12)]
    [System.Xml.Serialization.XmlChoiceIdentifierAttribute("_ItemsElementName")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    public object[] _Items {
        get {
            lock(_choiceLock) {
                return this.itemsField;
            }
        }
        set {
            lock(_choiceLock) {
                this.itemsField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute("ItemsElementName")]
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    public ItemsChoiceType[] _ItemsElementName {
        get {
            lock(_choiceLock) {
                return this.itemsElementNameField;
            }
        }
        set {
            lock(_choiceLock) {
                this.itemsElementNameField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string Gen {
        get {
            return this.genField;
        }
        set {
            this.genField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string Sport {
        get {
            return this.sportField;
        }
        set {
            this.sportField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string Codes {
        get {
            return this.codesField;
        }
        set {
            this.codesField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute("ExtendedInfos", typeof(ExtendedInfosType), Order=1)]
    public ExtendedInfosType ExtendedInfos {
        get {
            return this.extendedInfos;
        }
        set {
            this.extendedInfos = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute("Session", typeof(SessionType), Order=2)]
    public System.Collections.ObjectModel.Collection<SessionType> Session
    {
        get
        {
            return this.session;
        }
        set
        {
            this.session = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute("Clock", typeof(ClockType), Order=3)]
    public ClockType Clock {
        get {
            return this.clock;
        }
        set {
            this.clock = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute("StatsItems", typeof(ResultStatsType), Order=4)]
    public ResultStatsType StatsItems {
        get {
            return this.statsItems;
        }
        set {
            this.statsItems = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute("Officials", typeof(OfficialsType), Order=5)]
    public OfficialsType Officials {
        get {
            return this.officials;
        }
        set {
            this.officials = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute("Periods", typeof(PeriodsType), Order=6)]
    public PeriodsType Periods {
        get {
            return this.periods;
        }
        set {
            this.periods = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute("ImageData", typeof(PictureType), Order=7)]
    public PictureType ImageData {
        get {
            return this.imageData;
        }
        set {
            this.imageData = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute("Actions", typeof(UnitActionsType), Order=8)]
    public System.Collections.ObjectModel.Collection<UnitActionsType> Actions
    {
        get
        {
            return this.actions;
        }
        set
        {
            this.actions = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute("Categories", typeof(ICMSCategoryType), Order=9)]
    public ICMSCategoryType Categories {
        get {
            return this.categories;
        }
        set {
            this.categories = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute("RightsInfo", typeof(RightsInfoType), Order=10)]
    public RightsInfoType RightsInfo {
        get {
            return this.rightsInfo;
        }
        set {
            this.rightsInfo = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute("ContentInfo", typeof(ContentInfoType), Order=11)]
    public ContentInfoType ContentInfo {
        get {
            return this.contentInfo;
        }
        set {
            this.contentInfo = value;
        }
    }
    
    [XmlIgnore]
    public IEnumerable<ResultType> Result
    {
        get
        {
            if (_ItemsElementName.Any(ien => ien == ItemsChoiceType.Result))
            {
                return _Items.Select(i => (ResultType)i).ToList();
            }

            throw new InvalidOperationException("Item does not have a value for Result");
        }

        set
        {
            this._Items = value.ToArray();

            this._ItemsElementName = this._Items.Select(i => ItemsChoiceType.Result).ToArray();
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public virtual bool ShouldSerializeSession() => Session != null && Session.Count > 0;
    [EditorBrowsable(EditorBrowsableState.Never)]
    public virtual bool ShouldSerializeActions() => Actions != null && Actions.Count > 0;

    [XmlIgnore]
    public IEnumerable<ScheduleUnitType> Unit
    {
        get
        {
            if (_ItemsElementName.Any(ien => ien == ItemsChoiceType.Unit))
            {
                return _Items.Select(i => (ScheduleUnitType)i).ToList();
            }

            throw new InvalidOperationException("Item does not have a value for Unit");
        }

        set
        {
            this._Items = value.ToArray();

            this._ItemsElementName = this._Items.Select(i => ItemsChoiceType.Unit).ToArray();
        }
    }

    [XmlIgnore]
    public string PDFData
    {
        get
        {
            if (_ItemsElementName.Length > 0 && _ItemsElementName[0] == ItemsChoiceType.PDFData)
            {
                return (string)_Items.FirstOrDefault();
            }

            throw new InvalidOperationException("Item does not have a value for PDFData");
        }

        set
        {
            this._Items = new object[] { value };

            this._ItemsElementName = new ItemsChoiceType[] { ItemsChoiceType.PDFData };
        }
    }

    [XmlIgnore]
    public IEnumerable<BracketType> Bracket
    {
        get
        {
            if (_ItemsElementName.Any(ien => ien == ItemsChoiceType.Bracket))
            {
                return _Items.Select(i => (BracketType)i).ToList();
            }

            throw new InvalidOperationException("Item does not have a value for Bracket");
        }

        set
        {
            this._Items = value.ToArray();

            this._ItemsElementName = this._Items.Select(i => ItemsChoiceType.Bracket).ToArray();
        }
    }

    [XmlIgnore]
    public MessageStatsType Stats
    {
        get
        {
            if (_ItemsElementName.Length > 0 && _ItemsElementName[0] == ItemsChoiceType.Stats)
            {
                return (MessageStatsType)_Items.FirstOrDefault();
            }

            throw new InvalidOperationException("Item does not have a value for Stats");
        }

        set
        {
            this._Items = new object[] { value };

            this._ItemsElementName = new ItemsChoiceType[] { ItemsChoiceType.Stats };
        }
    }

    [XmlIgnore]
    public IEnumerable<MedalType> Medal
    {
        get
        {
            if (_ItemsElementName.Any(ien => ien == ItemsChoiceType.Medal))
            {
                return _Items.Select(i => (MedalType)i).ToList();
            }

            throw new InvalidOperationException("Item does not have a value for Medal");
        }

        set
        {
            this._Items = value.ToArray();

            this._ItemsElementName = this._Items.Select(i => ItemsChoiceType.Medal).ToArray();
        }
    }

    [XmlIgnore]
    public IEnumerable<MedallistsDisciplineType> Discipline
    {
        get
        {
            if (_ItemsElementName.Any(ien => ien == ItemsChoiceType.Discipline))
            {
                return _Items.Select(i => (MedallistsDisciplineType)i).ToList();
            }

            throw new InvalidOperationException("Item does not have a value for Discipline");
        }

        set
        {
            this._Items = value.ToArray();

            this._ItemsElementName = this._Items.Select(i => ItemsChoiceType.Discipline).ToArray();
        }
    }

    [XmlIgnore]
    public OfficialCommunicationType Communication
    {
        get
        {
            if (_ItemsElementName.Length > 0 && _ItemsElementName[0] == ItemsChoiceType.Communication)
            {
                return (OfficialCommunicationType)_Items.FirstOrDefault();
            }

            throw new InvalidOperationException("Item does not have a value for Communication");
        }

        set
        {
            this._Items = new object[] { value };

            this._ItemsElementName = new ItemsChoiceType[] { ItemsChoiceType.Communication };
        }
    }

    [XmlIgnore]
    public IEnumerable<ParticipantType> Participant
    {
        get
        {
            if (_ItemsElementName.Any(ien => ien == ItemsChoiceType.Participant))
            {
                return _Items.Select(i => (ParticipantType)i).ToList();
            }

            throw new InvalidOperationException("Item does not have a value for Participant");
        }

        set
        {
            this._Items = value.ToArray();

            this._ItemsElementName = this._Items.Select(i => ItemsChoiceType.Participant).ToArray();
        }
    }

    [XmlIgnore]
    public IEnumerable<TeamType> Team
    {
        get
        {
            if (_ItemsElementName.Any(ien => ien == ItemsChoiceType.Team))
            {
                return _Items.Select(i => (TeamType)i).ToList();
            }

            throw new InvalidOperationException("Item does not have a value for Team");
        }

        set
        {
            this._Items = value.ToArray();

            this._ItemsElementName = this._Items.Select(i => ItemsChoiceType.Team).ToArray();
        }
    }

    [XmlIgnore]
    public IEnumerable<HorseType> Horse
    {
        get
        {
            if (_ItemsElementName.Any(ien => ien == ItemsChoiceType.Horse))
            {
                return _Items.Select(i => (HorseType)i).ToList();
            }

            throw new InvalidOperationException("Item does not have a value for Horse");
        }

        set
        {
            this._Items = value.ToArray();

            this._ItemsElementName = this._Items.Select(i => ItemsChoiceType.Horse).ToArray();
        }
    }

    [XmlIgnore]
    public ConfType Config
    {
        get
        {
            if (_ItemsElementName.Length > 0 && _ItemsElementName[0] == ItemsChoiceType.Config)
            {
                return (ConfType)_Items.FirstOrDefault();
            }

            throw new InvalidOperationException("Item does not have a value for Config");
        }

        set
        {
            this._Items = new object[] { value };

            this._ItemsElementName = new ItemsChoiceType[] { ItemsChoiceType.Config };
        }
    }

    [XmlIgnore]
    public ConfigsType Configs
    {
        get
        {
            if (_ItemsElementName.Length > 0 && _ItemsElementName[0] == ItemsChoiceType.Configs)
            {
                return (ConfigsType)_Items.FirstOrDefault();
            }

            throw new InvalidOperationException("Item does not have a value for Configs");
        }

        set
        {
            this._Items = new object[] { value };

            this._ItemsElementName = new ItemsChoiceType[] { ItemsChoiceType.Configs };
        }
    }

    [XmlIgnore]
    public IEnumerable<CompetitorAchievementDataType> Competitor
    {
        get
        {
            if (_ItemsElementName.Any(ien => ien == ItemsChoiceType.Competitor))
            {
                return _Items.Select(i => (CompetitorAchievementDataType)i).ToList();
            }

            throw new InvalidOperationException("Item does not have a value for Competitor");
        }

        set
        {
            this._Items = value.ToArray();

            this._ItemsElementName = this._Items.Select(i => ItemsChoiceType.Competitor).ToArray();
        }
    }

    [XmlIgnore]
    public WeatherType Weather
    {
        get
        {
            if (_ItemsElementName.Length > 0 && _ItemsElementName[0] == ItemsChoiceType.Weather)
            {
                return (WeatherType)_Items.FirstOrDefault();
            }

            throw new InvalidOperationException("Item does not have a value for Weather");
        }

        set
        {
            this._Items = new object[] { value };

            this._ItemsElementName = new ItemsChoiceType[] { ItemsChoiceType.Weather };
        }
    }

    [XmlIgnore]
    public IEnumerable<BrokenRecordType> Record
    {
        get
        {
            if (_ItemsElementName.Any(ien => ien == ItemsChoiceType.Record))
            {
                return _Items.Select(i => (BrokenRecordType)i).ToList();
            }

            throw new InvalidOperationException("Item does not have a value for Record");
        }

        set
        {
            this._Items = value.ToArray();

            this._ItemsElementName = this._Items.Select(i => ItemsChoiceType.Record).ToArray();
        }
    }

    [XmlIgnore]
    public IEnumerable<ImageType> Image
    {
        get
        {
            if (_ItemsElementName.Any(ien => ien == ItemsChoiceType.Image))
            {
                return _Items.Select(i => (ImageType)i).ToList();
            }

            throw new InvalidOperationException("Item does not have a value for Image");
        }

        set
        {
            this._Items = value.ToArray();

            this._ItemsElementName = this._Items.Select(i => ItemsChoiceType.Image).ToArray();
        }
    }

    [XmlIgnore]
    public PhotoFinishType PhotoFinish
    {
        get
        {
            if (_ItemsElementName.Length > 0 && _ItemsElementName[0] == ItemsChoiceType.PhotoFinish)
            {
                return (PhotoFinishType)_Items.FirstOrDefault();
            }

            throw new InvalidOperationException("Item does not have a value for PhotoFinish");
        }

        set
        {
            this._Items = new object[] { value };

            this._ItemsElementName = new ItemsChoiceType[] { ItemsChoiceType.PhotoFinish };
        }
    }

    [XmlIgnore]
    public NotificationType DirectLink
    {
        get
        {
            if (_ItemsElementName.Length > 0 && _ItemsElementName[0] == ItemsChoiceType.DirectLink)
            {
                return (NotificationType)_Items.FirstOrDefault();
            }

            throw new InvalidOperationException("Item does not have a value for DirectLink");
        }

        set
        {
            this._Items = new object[] { value };

            this._ItemsElementName = new ItemsChoiceType[] { ItemsChoiceType.DirectLink };
        }
    }

    [XmlIgnore]
    public IEnumerable<PictureType> Picture
    {
        get
        {
            if (_ItemsElementName.Any(ien => ien == ItemsChoiceType.Picture))
            {
                return _Items.Select(i => (PictureType)i).ToList();
            }

            throw new InvalidOperationException("Item does not have a value for Picture");
        }

        set
        {
            this._Items = value.ToArray();

            this._ItemsElementName = this._Items.Select(i => ItemsChoiceType.Picture).ToArray();
        }
    }

    [XmlIgnore]
    public MediaType File
    {
        get
        {
            if (_ItemsElementName.Length > 0 && _ItemsElementName[0] == ItemsChoiceType.File)
            {
                return (MediaType)_Items.FirstOrDefault();
            }

            throw new InvalidOperationException("Item does not have a value for File");
        }

        set
        {
            this._Items = new object[] { value };

            this._ItemsElementName = new ItemsChoiceType[] { ItemsChoiceType.File };
        }
    }

    [XmlIgnore]
    public MedalStandingsType MedalStandings
    {
        get
        {
            if (_ItemsElementName.Length > 0 && _ItemsElementName[0] == ItemsChoiceType.MedalStandings)
            {
                return (MedalStandingsType)_Items.FirstOrDefault();
            }

            throw new InvalidOperationException("Item does not have a value for MedalStandings");
        }

        set
        {
            this._Items = new object[] { value };

            this._ItemsElementName = new ItemsChoiceType[] { ItemsChoiceType.MedalStandings };
        }
    }

    [XmlIgnore]
    public ICMSDocumentType Document
    {
        get
        {
            if (_ItemsElementName.Length > 0 && _ItemsElementName[0] == ItemsChoiceType.Document)
            {
                return (ICMSDocumentType)_Items.FirstOrDefault();
            }

            throw new InvalidOperationException("Item does not have a value for Document");
        }

        set
        {
            this._Items = new object[] { value };

            this._ItemsElementName = new ItemsChoiceType[] { ItemsChoiceType.Document };
        }
    }

    [XmlIgnore]
    public ParticipantBIOType ParticipantBiography
    {
        get
        {
            if (_ItemsElementName.Length > 0 && _ItemsElementName[0] == ItemsChoiceType.ParticipantBiography)
            {
                return (ParticipantBIOType)_Items.FirstOrDefault();
            }

            throw new InvalidOperationException("Item does not have a value for ParticipantBiography");
        }

        set
        {
            this._Items = new object[] { value };

            this._ItemsElementName = new ItemsChoiceType[] { ItemsChoiceType.ParticipantBiography };
        }
    }

    [XmlIgnore]
    public TeamBIOType TeamBiography
    {
        get
        {
            if (_ItemsElementName.Length > 0 && _ItemsElementName[0] == ItemsChoiceType.TeamBiography)
            {
                return (TeamBIOType)_Items.FirstOrDefault();
            }

            throw new InvalidOperationException("Item does not have a value for TeamBiography");
        }

        set
        {
            this._Items = new object[] { value };

            this._ItemsElementName = new ItemsChoiceType[] { ItemsChoiceType.TeamBiography };
        }
    }

    [XmlIgnore]
    public HorseBIOType HorseBiography
    {
        get
        {
            if (_ItemsElementName.Length > 0 && _ItemsElementName[0] == ItemsChoiceType.HorseBiography)
            {
                return (HorseBIOType)_Items.FirstOrDefault();
            }

            throw new InvalidOperationException("Item does not have a value for HorseBiography");
        }

        set
        {
            this._Items = new object[] { value };

            this._ItemsElementName = new ItemsChoiceType[] { ItemsChoiceType.HorseBiography };
        }
    }

    [XmlIgnore]
    public NOCBIOType Organisation
    {
        get
        {
            if (_ItemsElementName.Length > 0 && _ItemsElementName[0] == ItemsChoiceType.Organisation)
            {
                return (NOCBIOType)_Items.FirstOrDefault();
            }

            throw new InvalidOperationException("Item does not have a value for Organisation");
        }

        set
        {
            this._Items = new object[] { value };

            this._ItemsElementName = new ItemsChoiceType[] { ItemsChoiceType.Organisation };
        }
    }

    [XmlIgnore]
    public IEnumerable<CodeSetType> CodeSet
    {
        get
        {
            if (_ItemsElementName.Any(ien => ien == ItemsChoiceType.CodeSet))
            {
                return _Items.Select(i => (CodeSetType)i).ToList();
            }

            throw new InvalidOperationException("Item does not have a value for CodeSet");
        }

        set
        {
            this._Items = value.ToArray();

            this._ItemsElementName = this._Items.Select(i => ItemsChoiceType.CodeSet).ToArray();
        }
    }

    [XmlIgnore]
    public WeatherPlaceType Place
    {
        get
        {
            if (_ItemsElementName.Length > 0 && _ItemsElementName[0] == ItemsChoiceType.Place)
            {
                return (WeatherPlaceType)_Items.FirstOrDefault();
            }

            throw new InvalidOperationException("Item does not have a value for Place");
        }

        set
        {
            this._Items = new object[] { value };

            this._ItemsElementName = new ItemsChoiceType[] { ItemsChoiceType.Place };
        }
    }

    [XmlIgnore]
    public WeatherConditionsVenueType Venue
    {
        get
        {
            if (_ItemsElementName.Length > 0 && _ItemsElementName[0] == ItemsChoiceType.Venue)
            {
                return (WeatherConditionsVenueType)_Items.FirstOrDefault();
            }

            throw new InvalidOperationException("Item does not have a value for Venue");
        }

        set
        {
            this._Items = new object[] { value };

            this._ItemsElementName = new ItemsChoiceType[] { ItemsChoiceType.Venue };
        }
    }

    [XmlIgnore]
    public IEnumerable<RankingsType> Rankings
    {
        get
        {
            if (_ItemsElementName.Any(ien => ien == ItemsChoiceType.Rankings))
            {
                return _Items.Select(i => (RankingsType)i).ToList();
            }

            throw new InvalidOperationException("Item does not have a value for Rankings");
        }

        set
        {
            this._Items = value.ToArray();

            this._ItemsElementName = this._Items.Select(i => ItemsChoiceType.Rankings).ToArray();
        }
    }

    [XmlIgnore]
    public IEnumerable<PresentationType> Presentation
    {
        get
        {
            if (_ItemsElementName.Any(ien => ien == ItemsChoiceType.Presentation))
            {
                return _Items.Select(i => (PresentationType)i).ToList();
            }

            throw new InvalidOperationException("Item does not have a value for Presentation");
        }

        set
        {
            this._Items = value.ToArray();

            this._ItemsElementName = this._Items.Select(i => ItemsChoiceType.Presentation).ToArray();
        }
    }

    [XmlIgnore]
    public IEnumerable<FlagBearerType> Ceremony
    {
        get
        {
            if (_ItemsElementName.Any(ien => ien == ItemsChoiceType.Ceremony))
            {
                return _Items.Select(i => (FlagBearerType)i).ToList();
            }

            throw new InvalidOperationException("Item does not have a value for Ceremony");
        }

        set
        {
            this._Items = value.ToArray();

            this._ItemsElementName = this._Items.Select(i => ItemsChoiceType.Ceremony).ToArray();
        }
    }

    [XmlIgnore]
    public IEnumerable<EntriesEntry> Entry
    {
        get
        {
            if (_ItemsElementName.Any(ien => ien == ItemsChoiceType.Entry))
            {
                return _Items.Select(i => (EntriesEntry)i).ToList();
            }

            throw new InvalidOperationException("Item does not have a value for Entry");
        }

        set
        {
            this._Items = value.ToArray();

            this._ItemsElementName = this._Items.Select(i => ItemsChoiceType.Entry).ToArray();
        }
    }

    [XmlIgnore]
    public IEnumerable<AudioType> Audio
    {
        get
        {
            if (_ItemsElementName.Any(ien => ien == ItemsChoiceType.Audio))
            {
                return _Items.Select(i => (AudioType)i).ToList();
            }

            throw new InvalidOperationException("Item does not have a value for Audio");
        }

        set
        {
            this._Items = value.ToArray();

            this._ItemsElementName = this._Items.Select(i => ItemsChoiceType.Audio).ToArray();
        }
    }

    [XmlIgnore]
    public ItemsChoiceType Discriminator => _ItemsElementName[0];
}
}
