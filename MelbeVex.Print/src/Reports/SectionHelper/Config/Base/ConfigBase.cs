/*
 * Builds the config row shared by every report's config section. Its "y"/"n" flags come from the
 * event's competition settings, the segment's status, the user mode and purchased features. It can
 * also add column headers for the segment's scoring components. Derived section creators call
 * GenerateBase and then overwrite the fields specific to their report. PermissionManagement must
 * be set before any call, and SegmentRuleFactory too when components are requested.
 */
using MelbeVex.Print.Extensions;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Permissions;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Print.ReportDocument;
using System.Collections.Generic;
using System.Linq;
using static MelbeVex.Print.Extensions.FormatExt;

namespace MelbeVex.Print.Reports.SectionHelper.Config.Base;

public class ConfigBase
{
    public IPermissionManagement PermissionManagement { get; set; }
    public ISegmentRuleFactory SegmentRuleFactory { get; set; }

    /// <summary>
    /// Short form that leaves out component headers and never touches SegmentRuleFactory.
    /// </summary>
    public config GenerateBase(CompetitionEvent competitionEvent, Segment segment)
    {
        return GenerateBase(competitionEvent, segment, withComponent: false);
    }

    /// <summary>
    /// Segment may be null for event-level reports. In that case yn_provisional and yn_medal both
    /// come out "n".
    /// </summary>
    public config GenerateBase(CompetitionEvent competitionEvent, Segment segment, bool withComponent)
    {
        UserMode userMode = PermissionManagement.GetUserMode();

        // Every flag is a "y"/"n" string. yn_eventtitle is "y" when the title is enabled or the
        // header is off, so with PdfUseHeader false it is "y" whatever PdfShowEventTitle says. The
        // two feature-gated flags need both the purchased feature and the setting.
        config config = new config
        {
            Sport = "FSK",
            SubSport = "FSK",
            event_type = competitionEvent.GetEventType(),
            ResizeBy = "0",
            yn_header = competitionEvent.CompetitionSetting.PdfUseHeader ? "y" : "n",
            yn_footer = competitionEvent.CompetitionSetting.PdfUseFooter ? "y" : "n",
            yn_eventtitle = competitionEvent.CompetitionSetting.PdfShowEventTitle || !competitionEvent.CompetitionSetting.PdfUseHeader ? "y" : "n",
            yn_provisional = segment is { ResultStatus :  ResultStatus.Provisional } ? "y" : "n",
            yn_club = competitionEvent.CompetitionSetting.PdfShowClub ? "y" : "n",
            yn_nation = competitionEvent.CompetitionSetting.PdfShowNation ? "y" : "n",
            yn_medal = segment?.IsMedalSegment() == true ? "y" : "n",
            yn_ain = "n",
            yn_OneAthletePerPage = PermissionManagement.IsFeaturePurchased(PermissionForFeature.FeatureD
            ) && competitionEvent.CompetitionSetting.OneAthletePerPage ? "y" : "n",
            UserMode = userMode == UserMode.Basic ? "n" : "y",
            yn_showOfficialsCity = PermissionManagement.IsFeaturePurchased(PermissionForFeature.FeatureD
            ) && competitionEvent.CompetitionSetting.PdfUseOfficialCityState ? "y" : "n"

        };

        // Returning here leaves no_components and all h_component fields unset.
        if (!withComponent)
        {
            return config;
        }

        ISegmentRule segmentRule = SegmentRuleFactory.FindRuleFrom(segment);
        // Only components with a factor above zero are kept, so a component weighted 0 gets
        // neither a header nor a count.
        List<KeyValuePair<SkatingComponent, SegmentSkatingComponentRule>> skatingComponentRules = segmentRule.GetSkatingComponentRules().Where(pair => pair.Value.Factor > decimal.Zero).ToList();

        // The count covers every kept component, even those beyond the five header slots.
        config.no_components = skatingComponentRules.Count.ToPrintSortOrder();
        // i is the next header slot, 1 to 5. After the fifth, i stays at 6 because default skips
        // the increment, so any sixth or later component is ignored. With six components,
        // no_components reflects 6 but only h_component1 to h_component5 are filled.
        int i = 1;
        foreach (KeyValuePair<SkatingComponent, SegmentSkatingComponentRule> skatingComponentRule in skatingComponentRules)
        {
            switch (i)
            {
                case 1:
                    config.h_component1 = skatingComponentRule.Value.ShortName;
                    break;
                case 2:
                    config.h_component2 = skatingComponentRule.Value.ShortName;
                    break;
                case 3:
                    config.h_component3 = skatingComponentRule.Value.ShortName;
                    break;
                case 4:
                    config.h_component4 = skatingComponentRule.Value.ShortName;
                    break;
                case 5:
                    config.h_component5 = skatingComponentRule.Value.ShortName;
                    break;
                default:
                    continue;
            }
            i++;
        }

        // The rule goes back to the factory once its component data has been read.
        SegmentRuleFactory.Dispose(segmentRule);

        return config;
    }
}
