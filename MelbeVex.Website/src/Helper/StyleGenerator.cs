/*
 * Maps a category's type to CSS class names for table headers and row lines. Segment overloads
 * resolve through the parent category. Rows alternate between "Line1" classes on odd line numbers
 * and "Line2" classes on even ones, and team-event and current-competitor rows use only the white
 * classes.
 */
using System;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Website.Helper;

public class StyleGenerator : IStyleGenerator
{
    public string GetHeaderStyle(Segment segment)
    {
        return GetHeaderStyle(segment.ParentCategory);
    }

    /// <summary>
    /// Men map to blue, Ladies to red, Mixed to green, both non-skater types to yellow and Pairs to
    /// white. Any other type gives "", which leaves the header unstyled.
    /// </summary>
    public string GetHeaderStyle(Category category)
    {
        switch (category.Type)
        {
            case Category.Types.Men:
                return "TabHeadBlue";
            case Category.Types.Ladies:
                return "TabHeadRed";
            case Category.Types.Mixed:
                return "TabHeadGreen";
            case Category.Types.NonSkater1:
            case Category.Types.NonSkater2:
                return "TabHeadYellow";
            case Category.Types.Pairs:
                return "TabHeadWhite";
            default:
                return "";
        }
    }
    
    public string GetHeaderStyleTeamEvent()
    {
        return "TabHeadWhite";
    }

    public string GetStyleClassLine(Category category, int line, bool currentCompetitor = false)
    {
        if (currentCompetitor)
        {
            // line % 2 is 1 only for positive odd numbers; 0 and negative numbers fall through to
            // the Line2 class.
            if (line % 2 == 1)
            {
                return "Line1White";
            }

            return "Line2White";
        }

        if (line % 2 == 1)
        {
            return GetStyleClassLine1(category);
        }

        return GetStyleClassLine2(category);
    }

    public string GetStyleClassLine(Segment segment, int line, bool currentCompetitor = false)
    {
        return GetStyleClassLine(segment.ParentCategory, line, currentCompetitor);
    }

    public string GetStyleClassLine1(Segment segment)
    {
        return GetStyleClassLine1(segment.ParentCategory);
    }

    /// <summary>
    /// Uses the same colour mapping as GetHeaderStyle; unknown types return "".
    /// </summary>
    public string GetStyleClassLine1(Category category)
    {
        switch (category.Type)
        {
            case Category.Types.Men:
                return "Line1Blue";
            case Category.Types.Ladies:
                return "Line1Red";
            case Category.Types.Mixed:
                return "Line1Green";
            case Category.Types.NonSkater1:
            case Category.Types.NonSkater2:
                return "Line1Yellow";
            case Category.Types.Pairs:
                return "Line1White";
            default:
                return "";
        }
    }

    public string GetStyleClassLine2(Category category)
    {
        switch (category.Type)
        {
            case Category.Types.Men:
                return "Line2Blue";
            case Category.Types.Ladies:
                return "Line2Red";
            case Category.Types.Mixed:
                return "Line2Green";
            case Category.Types.NonSkater1:
            case Category.Types.NonSkater2:
                return "Line2Yellow";
            case Category.Types.Pairs:
                return "Line2White";
            default:
                return "";
        }
    }

    /// <summary>
    /// Team-event rows alternate between the two white classes by the same odd/even rule.
    /// </summary>
    public string GetStyleClassLineTeamEvent(int line)
    {
        if (line % 2 == 1)
        {
            return GetStyleClassLine1TeamEvent();
        }

        return GetStyleClassLine2TeamEvent();
    }

    static string GetStyleClassLine1TeamEvent()
    {
        return "Line1White";
    }

    static string GetStyleClassLine2TeamEvent()
    {
        return "Line2White";
    }
}
