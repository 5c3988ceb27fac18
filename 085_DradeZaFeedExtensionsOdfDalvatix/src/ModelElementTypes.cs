using System;
using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace DradeZa.Feed.Extensions.Odf.Dalvatix.Model;

// Element types that the model's containers name but that the generated files do not hold.
// Only the parts that the importers read are declared; other content of these elements is skipped
// by the serializer.

[GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[Serializable()]
[XmlType(TypeName="extensionType")]
public class ExtensionType
{
}

[GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[Serializable()]
[XmlType(TypeName="extendedDescriptionType")]
public class ExtendedDescriptionType
{
}

[GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[Serializable()]
[XmlType(TypeName="unitActionsType")]
public class UnitActionsType
{
}

[GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[Serializable()]
[XmlType(TypeName="resultStatsType")]
public class ResultStatsType
{
}

[GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[Serializable()]
[XmlType(TypeName="resultStatType")]
public class ResultStatType
{
}

[GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[Serializable()]
[XmlType(TypeName="officialsType")]
public class OfficialsType
{
}

[GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[Serializable()]
[XmlType(TypeName="iCMSCategoryType")]
public class ICMSCategoryType
{
}

[GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[Serializable()]
[XmlType(TypeName="clockType")]
public class ClockType
{
}

[GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[Serializable()]
[XmlType(TypeName="resultExtendedStatType")]
public class ResultExtendedStatType
{
}

[GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[Serializable()]
[XmlType(TypeName="rankingsType")]
public class RankingsType
{
}

[GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[Serializable()]
[XmlType(TypeName="presentationType")]
public class PresentationType
{
}

[GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[Serializable()]
[XmlType(TypeName="extendedCodeType")]
public class ExtendedCodeType
{
}

[GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[Serializable()]
[XmlType(TypeName="bracketPreviousUnitType")]
public class BracketPreviousUnitType
{
}

[GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[Serializable()]
[XmlType(TypeName="officialCommunicationType")]
public class OfficialCommunicationType
{
}

[GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[Serializable()]
[XmlType(TypeName="flagBearerType")]
public class FlagBearerType
{
}

[GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[Serializable()]
[XmlType(TypeName="configsType")]
public class ConfigsType
{
}

[GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[Serializable()]
[XmlType(TypeName="brokenRecordType")]
public class BrokenRecordType
{
}

[GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[Serializable()]
[XmlType(TypeName="bracketCompetitorPlaceType")]
public class BracketCompetitorPlaceType
{
}

[GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[Serializable()]
[XmlType(TypeName="configType")]
public class ConfigType
{
}

[GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[Serializable()]
[XmlType(TypeName="extendedConfigType")]
public class ExtendedConfigType
{
}

[GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[Serializable()]
[XmlType(TypeName="recordBrokenDataType")]
public class RecordBrokenDataType
{
}

[GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[Serializable()]
[XmlType(TypeName="presenterType")]
public class PresenterType
{
}

[GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[Serializable()]
[XmlType(TypeName="competitorRecordBrokenType")]
public class CompetitorRecordBrokenType
{
}

[GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[Serializable()]
[XmlType(TypeName="brokenRecordTypeType")]
public class BrokenRecordTypeType
{
}

