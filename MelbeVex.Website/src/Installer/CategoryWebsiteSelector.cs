/*
 * Windsor typed-factory selector that turns a factory call into a component name. The first
 * argument's string form is parsed as a WebsiteType, and each known type maps to a component name
 * registered by the installer from the implementation class name.
 */
using System;
using System.Reflection;
using Castle.Facilities.TypedFactory;
using ServiceContracts.Website;

namespace MelbeVex.Website.Installer;

public class CategoryWebsiteSelector : DefaultTypedFactoryComponentSelector
{
    protected override string GetComponentName(MethodInfo method, object[] arguments)
    {
        // The parse result is ignored; on failure websiteType keeps its default value and the
        // switch runs with that.
        Enum.TryParse(arguments[0].ToString(), out WebsiteType websiteType);

        switch (websiteType)
        {
            case WebsiteType.Index:
                return "IndexWebsite";
            case WebsiteType.SegmentOfficials:
                return "SegmentOfficialWebsite";
            case WebsiteType.SegmentResults:
                return "SegmentResultWebsite";
            case WebsiteType.CategoryEntries:
                return "CategoryEntriesWebsite";
            case WebsiteType.CategoryResults:
                return "CategoryResultWebsite";
            case WebsiteType.TeamResults:
                return "CompetitionTeamResultsWebsite";
            // Unmapped types fall back to the default selection by factory method name.
            default:
                return base.GetComponentName(method, arguments);
        }
    }
}
