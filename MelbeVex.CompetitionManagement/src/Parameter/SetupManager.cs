/*
 * Reads XML custom setups stored as Setup entities, looks up parameters in them and builds new
 * ones. GetCustomSetup loads a Setup by name and parses its content. GetCustomLevels,
 * GetCategoryNode and GetSegmentNode then walk the Setups/Year tree, choosing the Year whose Value
 * equals GetYearName of the season. Category and segment parameters come from deserializing the
 * matched elements with XmlSerializer. AddOrUpdateCustomLevelsSetup merges incoming levels into
 * the stored ones, and CreateCustomLevelsSetup serializes them into a new Setup whose Name comes
 * from GetSetupName, the key GetCustomSetup reads by.
 */
using AutoMapper;
using Castle.Windsor;
using MelbeVex.CompetitionManagement.Installer;
using MelbeVex.Infrastructure;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.Common.Parameter;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Parameters;
using MelbeVex.Infrastructure.DtoConverter;
using NHibernate;
using ServiceContracts.Events.Categories.Parameter;
using ServiceContracts.Events.Segments.Parameter;
using ServiceContracts.Setup;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml.XPath;
using CustomLevelDto = ServiceContracts.Setup.CustomLevelDto;
using Segment = MelbeVex.Infrastructure.DomainModel.Competition.Segment;

namespace MelbeVex.CompetitionManagement.Parameter;

/// <summary>
/// The four public properties are used without null checks, so each must be set before the methods
/// that need it run. LoggingWrapper is used by CheckSetupSchema, Mapper by
/// AddOrUpdateCustomLevelsSetup, ResultSystemCodeConverter by GetCustomLevel with a result system
/// code, and SessionManager by GetCustomSetup and GetCustomSetups.
/// </summary>
public class SetupManager : ISetupManager
{
    #region Properties

    /// <inheritdoc />
    public ILoggingWrapper LoggingWrapper { get; set; }

    /// <inheritdoc />
    public IMapper Mapper { get; set; }

    /// <inheritdoc />
    public IResultSystemCodeConverter ResultSystemCodeConverter { get; set; }

    /// <inheritdoc />
    public ISessionManager SessionManager { get; set; }

    #endregion

    #region Methods

    /// <inheritdoc />
    public Setup AddOrUpdateCustomLevelsSetup(IList<CustomLevelDto> customLevels, Season season, string title,
                                              string version)
    {
        // The stored levels are looked up under the same name that the returned Setup will carry.
        var setupName = GetSetupName(title, version);

        // Only the CustomDifficulty elements under the Year for this season are read. Other years
        // and any Competition elements in the stored content are not carried into the rebuilt
        // content.
        var currentCustomLevels = GetCustomLevels(setupName, season);

        // With no stored setup, or no levels for this season, the incoming levels are written as
        // given, and an empty input then yields null.
        if(currentCustomLevels.Count <= 0)
        {
            return CreateCustomLevelsSetup(customLevels, season, title, version);
        }

        foreach(var customLevelDto in customLevels)
        {
            // Levels match by exact, case-sensitive Name. A match is updated in place by Mapper,
            // an unmatched level is appended, and stored levels missing from the input are kept.
            var existing =
                currentCustomLevels.FirstOrDefault(dto => string.Equals(dto.Name, customLevelDto.Name));

            if(existing != null)
            {
                Mapper.Map(customLevelDto, existing);
            }
            else
            {
                currentCustomLevels.Add(customLevelDto);
            }
        }

        // A new Setup object is returned; nothing is written to the session here.
        return CreateCustomLevelsSetup(currentCustomLevels, season, title, version);
    }

    /// <summary>
    /// Returns null when the content validates, otherwise a message. The schema is read from an
    /// embedded resource in the assembly that holds ParameterHub.
    /// </summary>
    public string CheckSetupSchema(string xmlContent)
    {
        var stream = Assembly.GetAssembly(typeof(ParameterHub))?.GetManifestResourceStream(
            "MelbeVex.CompetitionManagement.Parameter.SetupDefinition.xsd");

        if(stream == null)
        {
            return "Could not parse setup definition schema.";
        }

        var reader = XmlReader.Create(stream);

        // XDocument.Parse throws XmlException on malformed XML before any schema check runs.
        var content = GetXmlDocument(xmlContent);

        var set = new XmlSchemaSet();
        // The schema is added under its target namespace, and the content is validated as parsed,
        // namespaces included.
        set.Add("http://tempuri.org/SetupDefinition.xsd", reader);

        string errorMessage = null;

        // Every validation event, warnings included, is logged and overwrites errorMessage. A
        // warning alone therefore produces a returned message, and only the last event's text
        // survives.
        content.Validate(set, (_, eventArgs) =>
        {
            var message = eventArgs.Message;

            switch(eventArgs.Severity)
            {
                case XmlSeverityType.Error:
                {
                    LoggingWrapper.Error("Setup schema", message);

                    break;
                }
                case XmlSeverityType.Warning:
                {
                    LoggingWrapper.Warn("Setup schema", message);

                    break;
                }
                default:
                {
                    LoggingWrapper.Error("Setup schema", message);

                    break;
                }
            }

            errorMessage = "Could not validate custom setup with setup definition schema: " + message + ".";
        });

        return errorMessage;
    }

    /// <inheritdoc />
    public CategoryParameterDto GetCategoryParameterFromCustomSetup(Category category)
    {
        // Returns null when the event has no custom setup or no Category element matches.
        var node = GetCategoryNode(category);

        if(node == null)
        {
            return null;
        }

        var serializer = new XmlSerializer(typeof(CategoryParameterDto));
        var parameter = (CategoryParameterDto)serializer.Deserialize(node.CreateReader());

        // An empty CodeIndex in the XML is filled from the category's own code index through
        // MapToCodeIndexValue.
        if (string.IsNullOrEmpty(parameter?.CodeIndex) && parameter != null)
        {
            parameter.CodeIndex = category.CodeIndex.MapToCodeIndexValue();
        }

        return parameter;
    }

    /// <inheritdoc />
    public CustomLevelDto GetCustomLevel(Category category)
    {
        var competitionEvent = category.ParentEvent;
        var competitionSetting = competitionEvent.CompetitionSetting;

        // Only categories at the Custom level have a custom level, matched against CustomLevelName
        // by exact name.
        if(category.Level != Category.Levels.Custom)
        {
            return null;
        }

        var customLevels = GetCustomLevels(competitionEvent.CustomSetupName, competitionSetting.Season);

        return customLevels.FirstOrDefault(dto => string.Equals(dto.Name, category.CustomLevelName));
    }

    /// <inheritdoc />
    public CustomLevelDto GetCustomLevel(CompetitionEvent competitionEvent, string resultSystemCode)
    {
        var competitionSetting = competitionEvent.CompetitionSetting;

        // The level is derived from the result system code first, so a non-custom code returns
        // null without a database read.
        var level = ResultSystemCodeConverter.ConvertToCategoryLevel(resultSystemCode);

        if(level != Category.Levels.Custom)
        {
            return null;
        }

        var levelRsc = ResultSystemCodeConverter.GetLevelRscCode(resultSystemCode);

        var customLevels = GetCustomLevels(competitionEvent.CustomSetupName, competitionSetting.Season);

        // Stored codes are padded to six characters with '-' before the comparison; for example, a
        // stored RscCode "AB" matches a level code "AB----".
        return customLevels.FirstOrDefault(dto => string.Equals(dto.RscCode.PadRight(6, '-'), levelRsc));
    }

    /// <inheritdoc />
    public IList<CustomLevelDto> GetCustomLevels(string name, Season season)
    {
        var setupDocument = GetCustomSetup(name);

        // A missing, empty or NONE setup name, or a setup with no content, yields an empty list
        // rather than null.
        if(setupDocument == null)
        {
            return new List<CustomLevelDto>();
        }

        var year = GetYearName(season);

        // The first Year whose Value equals the season name is used, and CustomDifficulty elements
        // are collected at any depth below it.
        var difficulties = setupDocument.XPathSelectElements("Setups/Year").FirstOrDefault(element =>
                                                                  string.Equals(element.Attribute("Value")?.Value,
                                                                      year))?.Descendants("CustomDifficulty") ??
            new List<XElement>();

        // Each text field takes the first matching descendant and stays null when absent. Each
        // flag is true only when its element parses as boolean true, so a missing or malformed
        // value reads as false.
        return difficulties.Select(difficulty => new CustomLevelDto
        {
            Name = difficulty.Descendants("Name").FirstOrDefault()?.Value,
            ShortName = difficulty.Descendants("ShortName").FirstOrDefault()?.Value,
            RscCode = difficulty.Descendants("RscCode").FirstOrDefault()?.Value,
            MapIndex = difficulty.Descendants("MapIndex").FirstOrDefault()?.Value,
            CalculateFallDeduction = bool.TryParse(
                                         difficulty.Descendants("CalculateFallDeduction")
                                                   .FirstOrDefault()?.Value,
                                         out var calculateFallDeduction) &&
                                     calculateFallDeduction,
            DisableFallInDeduction = bool.TryParse(
                                         difficulty.Descendants("DisableFallInDeduction")
                                                   .FirstOrDefault()?.Value,
                                         out var disableFallInDeduction) &&
                                     disableFallInDeduction,
            ShowBonusOption = bool.TryParse(
                                  difficulty.Descendants("ShowBonusOption").FirstOrDefault()?.Value,
                                  out var showBonusOption) &&
                              showBonusOption
        }).ToList();
    }

    /// <inheritdoc />
    public XDocument GetCustomSetup(string name)
    {
        var content = string.Empty;

        // Null is returned for a null or empty name, and for "NONE" in any letter case.
        if(string.IsNullOrEmpty(name))
        {
            return null;
        }

        if(string.Equals(name.ToUpper(), "NONE"))
        {
            return null;
        }

        // The name is used as the entity identifier for session.Get. The read makes no changes,
        // and the transaction is rolled back rather than committed.
        using(ISession session = SessionManager.GetSession())
        {
            using(var transaction = session.BeginTransaction())
            {
                var setup = session.Get<Setup>(name);

                if(setup != null)
                {
                    content = setup.Content;
                }

                transaction.Rollback();
            }
        }

        // An unknown name, or a setup with empty content, returns null.
        if(string.IsNullOrEmpty(content))
        {
            return null;
        }

        // Parse throws on malformed content. Namespaces are then removed so that the unqualified
        // XPath paths used later, such as Setups/Year, match the elements.
        var doc = XDocument.Parse(content);

        doc.RemoveNamespace();

        return doc;
    }

    /// <inheritdoc />
    public IList<SetupDto> GetCustomSetups()
    {
        // Setups are ordered by name ascending, and the list is built before the transaction is
        // rolled back.
        using(ISession session = SessionManager.GetSession())
        {
            using(var transaction = session.BeginTransaction())
            {
                // Only the names are listed; the content is read by GetCustomSetup when needed.
                var setups = session.QueryOver<Setup>().OrderBy(setup => setup.Name).Asc.List()
                                    .Select(setup => new SetupDto
                                    {
                                        Name = setup.Name,
                                        Title = setup.Title,
                                        Version = setup.Version
                                    }).ToList();

                transaction.Rollback();

                return setups;
            }
        }
    }

    /// <inheritdoc />
    public SegmentParameterDto GetSegmentParameterFromCustomSetup(Segment segment)
    {
        // Returns null when the matched category has no Segment element of this segment's type.
        var node = GetSegmentNode(segment);

        if(node == null)
        {
            return null;
        }

        var serializer = new XmlSerializer(typeof(SegmentParameterDto));
        var parameter = (SegmentParameterDto)serializer.Deserialize(node.CreateReader());

        if(parameter != null)
        {
            // Every parameter produced here is marked as custom.
            parameter.IsCustom = true;
        }

        return parameter;
    }

    /// <inheritdoc />
    public IList<Segment.Types> GetSegmentTypes(Category category)
    {
        // With no matching category node the result is an empty list, not null.
        var node = GetCategoryNode(category);
        // Segment types are parsed ignoring case; unknown names (the types have no None) and empty
        // or missing Type attributes are skipped.
        return node?.XPathSelectElements("Segment").Select(element => element.Attribute("Type")?.Value)
                   .Where(type => !string.IsNullOrEmpty(type)).Select(type =>
                                                                          Enum.TryParse(type, true,
                                                                              out Segment.Types
                                                                                  result)
                                                                              ? result
                                                                              : (Segment.Types?)null).OfType<Segment.Types>().ToList() ??
               new List<Segment.Types>();
    }

    public string GetSetupName(string title, string version)
    {
        // For example, title "Club Setup" with version "2" gives "Club Setup v2", which is the
        // Setup entity's key.
        return title + " v" + version;
    }

    public string GetSetupTitle(string xmlContent)
    {
        // Both values are read from the root element's attributes and are null when the attribute
        // is missing.
        return GetXmlDocument(xmlContent).Root?.Attribute("Title")?.Value;
    }

    public string GetSetupVersion(string xmlContent)
    {
        return GetXmlDocument(xmlContent).Root?.Attribute("Version")?.Value;
    }

    public string GetYearName(Season season)
    {
        // Every "Season" is removed from the enum member's name, and the result must equal a Year
        // element's Value attribute.
        return season.ToString().Replace("Season", string.Empty);
    }

    private Setup CreateCustomLevelsSetup(IList<CustomLevelDto> customLevels, Season season, string title,
                                          string version)
    {
        // An empty list gives null instead of a setup with no levels.
        if(customLevels.Count <= 0)
        {
            return null;
        }

        var customDifficulties = new XElement("CustomDifficulties");

        // Each level becomes one CustomDifficulty element. Boolean values are written as "true" or
        // "false", the form GetCustomLevels parses back.
        foreach(var customLevelDto in customLevels)
        {
            // Name, short name, code, map index, the two fall flags and the bonus option are written;
            // a null short name or map index is left out and reads back as null.
            var customDifficultyXml = new XElement("CustomDifficulty", new XElement("Name", customLevelDto.Name),
                customLevelDto.ShortName == null ? null : new XElement("ShortName", customLevelDto.ShortName),
                new XElement("RscCode", customLevelDto.RscCode),
                customLevelDto.MapIndex == null ? null : new XElement("MapIndex", customLevelDto.MapIndex),
                new XElement("CalculateFallDeduction", customLevelDto.CalculateFallDeduction),
                new XElement("DisableFallInDeduction", customLevelDto.DisableFallInDeduction),
                new XElement("ShowBonusOption", customLevelDto.ShowBonusOption));

            customDifficulties.Add(customDifficultyXml);
        }

        var year = GetYearName(season);

        // The layout Setups (Title, Version) / Year (Value) / CustomDifficulties /
        // CustomDifficulty is readable by GetCustomLevels, which finds CustomDifficulty at any
        // depth under the Year.
        var yearXml = new XElement("Year", new XAttribute("Value", year));
        yearXml.Add(customDifficulties);

        var doc = new XElement("Setups", new XAttribute("Title", title), new XAttribute("Version", version));
        doc.Add(yearXml);

        string content;

        using(var stringWriter = new StringWriter())
        {
            using(var xmlWriter = XmlWriter.Create(stringWriter))
            {
                doc.WriteTo(xmlWriter);

                // The XmlWriter buffers its output, so it is flushed before the StringWriter's
                // text is taken.
                xmlWriter.Flush();

                content = stringWriter.ToString();
            }
        }

        if(string.IsNullOrEmpty(content))
        {
            return null;
        }

        // Name is built by GetSetupName, so GetCustomSetup finds this setup under that key once it
        // is stored.
        return new Setup
        {
            Content = content,
            Name = GetSetupName(title, version),
            Title = title,
            Version = version
        };
    }

    /// <summary>
    ///     Returns a custom setup node based on a category.
    /// </summary>
    /// <param name="category"> The <see cref="Category" />. </param>
    /// <returns> The custom setup <see cref="XElement" />. </returns>
    private XElement GetCategoryNode(Category category)
    {
        var competitionEvent = category.ParentEvent;
        var competitionSetting = competitionEvent.CompetitionSetting;
        var customSetupName = competitionEvent.CustomSetupName;

        var customSetup = GetCustomSetup(customSetupName);

        if(customSetup == null)
        {
            return null;
        }

        var year = GetYearName(competitionSetting.Season);

        // The Type attribute is compared with the category type name after every "Us" in it has
        // been replaced by "Usfs".
        var categoryType = category.Type.ToString().Replace("Us", "Usfs");
        var codeIndexValue = category.CodeIndex;

        // The first Competition/Category under the season's Year whose Type and Difficulty match
        // is returned, and custom-level categories must also match CustomDifficulty to
        // CustomLevelName. The CodeIndex test reads as (index <= 0 and no attribute) or attribute
        // "None" or attribute equal to the mapped index. So "None" matches any index, and an
        // element with no attribute matches only an index of zero or less.
        return category.Level == Category.Levels.Custom
                   ? customSetup.XPathSelectElements("Setups/Year").FirstOrDefault(element =>
                                                                                       string.Equals(
                                                                                           element.Attribute("Value")
                                                                                               ?.Value, year))
                                ?.XPathSelectElements("Competition/Category").FirstOrDefault(element =>
                                       string.Equals(element.Attribute("Type")?.Value, categoryType) &&
                                       string.Equals(element.Attribute("Difficulty")?.Value,
                                           category.Level.ToString()) &&
                                       string.Equals(element.Attribute("CustomDifficulty")?.Value,
                                           category.CustomLevelName) &&
                                       (codeIndexValue <= 0 && element.Attribute("CodeIndex")?.Value == null ||
                                        string.Equals(element.Attribute("CodeIndex")?.Value, "None") ||
                                        string.Equals(element.Attribute("CodeIndex")?.Value,
                                            codeIndexValue.MapToCodeIndexValue())))
                   : customSetup.XPathSelectElements("Setups/Year").FirstOrDefault(element =>
                                                                                       string.Equals(
                                                                                           element.Attribute("Value")
                                                                                               ?.Value, year))
                                ?.XPathSelectElements("Competition/Category").FirstOrDefault(element =>
                                       string.Equals(element.Attribute("Type")?.Value, categoryType) &&
                                       string.Equals(element.Attribute("Difficulty")?.Value,
                                           category.Level.ToString()) &&
                                       (codeIndexValue <= 0 && element.Attribute("CodeIndex")?.Value == null ||
                                        string.Equals(element.Attribute("CodeIndex")?.Value, "None") ||
                                        string.Equals(element.Attribute("CodeIndex")?.Value,
                                            codeIndexValue.MapToCodeIndexValue())));
    }

    /// <summary>
    ///     Returns a custom setup node based on a segment.
    /// </summary>
    /// <param name="segment"> The <see cref="Segment" />. </param>
    /// <returns> The custom setup <see cref="XElement" />. </returns>
    private XElement GetSegmentNode(Segment segment)
    {
        var category = segment.ParentCategory;
        var categoryNode = GetCategoryNode(category);

        if(categoryNode == null)
        {
            return null;
        }

        // The segment type name must equal the Type attribute exactly, case included, whereas
        // GetSegmentTypes parses the same attribute ignoring case.
        return categoryNode.XPathSelectElements("Segment")
                           .FirstOrDefault(element =>
                                               string.Equals(element.Attribute("Type")?.Value,
                                                   segment.SegmentType.ToString()));
    }

    /// <summary>
    /// Throws XmlException on malformed input, and no caller in this class catches it.
    /// </summary>
    private static XDocument GetXmlDocument(string xmlContent)
    {
        return XDocument.Parse(xmlContent);
    }

    #endregion
}
