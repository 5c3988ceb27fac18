using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace DradeZa.Feed.Extensions.Odf.Dalvatix.Model;

#pragma warning disable 1591

[GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[Serializable()]
[XmlType(IncludeInSchema=false)]
public enum ItemsChoiceType {

    Actions,

    Audio,

    Bracket,

    Categories,

    Ceremony,

    Clock,

    CodeSet,

    Communication,

    Competitor,

    Config,

    Configs,

    ContentInfo,

    DirectLink,

    Discipline,

    Document,

    Entry,

    ExtendedInfos,

    File,

    Horse,

    HorseBiography,

    Image,

    ImageData,

    Medal,

    MedalStandings,

    Officials,

    Organisation,

    PDFData,

    Participant,

    ParticipantBiography,

    Periods,

    PhotoFinish,

    Picture,

    Place,

    Presentation,

    Rankings,

    Record,

    Result,

    RightsInfo,

    Session,

    Stats,

    StatsItems,

    Team,

    TeamBiography,

    Unit,

    Venue,

    Weather,
}

#pragma warning restore 1591
