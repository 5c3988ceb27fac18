/*
 * Contract for custom setup XML. It checks content against a schema, reads the title and version
 * from XML text, builds setup names from a title and version, lists and loads custom setups, and
 * maps categories, segments and competition events to custom levels, segment types and parameters.
 * Custom levels are added or updated per season under a title and version and come back as a
 * Setup, and a season can be turned into a year name.
 */
using System.Xml.Linq;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Parameters;
using ServiceContracts.Events.Categories.Parameter;
using ServiceContracts.Events.Segments.Parameter;
using ServiceContracts.Setup;

namespace MelbeVex.Infrastructure.Common.Parameter;

public interface ISetupManager
{
    Setup AddOrUpdateCustomLevelsSetup(IList<CustomLevelDto> customLevels, Season season, string title, string version);

    string CheckSetupSchema(string xmlContent);

    CategoryParameterDto GetCategoryParameterFromCustomSetup(Category category);

    CustomLevelDto GetCustomLevel(Category category);

    CustomLevelDto GetCustomLevel(CompetitionEvent competitionEvent, string resultSystemCode);

    IList<CustomLevelDto> GetCustomLevels(string name, Season season);

    XDocument GetCustomSetup(string name);

    IList<SetupDto> GetCustomSetups();

    SegmentParameterDto GetSegmentParameterFromCustomSetup(Segment segment);

    IList<Segment.Types> GetSegmentTypes(Category category);

    string GetSetupName(string title, string version);

    string GetSetupTitle(string xmlContent);

    string GetSetupVersion(string xmlContent);

    string GetYearName(Season season);
}
