/*
 * Builds the website's competition overview model from a CompetitionSetting: header fields first,
 * then category listings, then a schedule grouped by date. Categories of the non-team competition
 * go to Categories and those of the team competition go to TeamCategories, each with its segments,
 * links and style classes. A final pass walks every segment in start-time order and splits them
 * into one DateModel per calendar date. Links, style classes and enum conversions come from the
 * three assignable properties, which must be set before building.
 */
using System.Globalization;
using AutoMapper;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Website.Extension;
using MelbeVex.Website.Helper;
using MelbeVex.Website.Models;
using ServiceContracts.Events.Categories;

namespace MelbeVex.Website.Website;

/// <summary>
/// Holds no state of its own besides the three collaborators, so one instance can build models for
/// any number of settings.
/// </summary>
public class CompetitionInformationModelBuilder : ICompetitionInformationModelBuilder
{
    /// <summary>
    /// Used for every entry, result, judge, PDF and team link, so it must be assigned before a
    /// build or the first category or segment throws.
    /// </summary>
    public ILinkGenerator LinkGenerator { get; set; }
    /// <summary>
    /// Converts domain level and category type values into the Level and CategoryTypeDto enums used
    /// for display and for sorting the schedule.
    /// </summary>
    public IMapper Mapper { get; set; }
    /// <summary>
    /// Supplies the CSS class for each category and segment row.
    /// </summary>
    public IStyleGenerator StyleGenerator { get; set; }

    /// <summary>
    /// Builds a fresh model on each call and does not change the competition setting.
    /// </summary>
    public CompetitionInformationModel BuildCompetitionInformationModel(CompetitionSetting competitionSetting)
    {
        var competitionName = competitionSetting.GetShortName();
        // Decides three things below: whether a team standing title is shown, whether team
        // standing links are set, and how team segments are named in the schedule.
        var isSingleEvent = competitionSetting.CompetitionType == CompetitionType.SingleEvent;
        var competitionInformationModel = new CompetitionInformationModel
        {
            City = competitionSetting.Place ?? string.Empty,
            LocationName = competitionSetting.RinkName ?? string.Empty,
            Noc = competitionSetting.Nation?.NocCode,
            StartDate = competitionSetting.StartDate.ToWebsiteDate(),
            EndDate = competitionSetting.EndDate.ToWebsiteDate(),
            PdfLinkValue = competitionName + "_protocol.pdf",
            Categories = [],
            IsFinished = competitionSetting.EventStatus == CompetitionEventStatus.EventFinished,
            TimeZone = DateTime.Now.ToWebsiteTimeZone(),
            TeamCategories = [],
            TeamStandingTitle = isSingleEvent ? string.Empty : "Team Standing",
        };
        // When this returns null, Categories stays an empty list rather than null.
        var nonTeamCompetition = competitionSetting.GetNonTeamCompetition();
        if (nonTeamCompetition != null)
        {
            foreach (var category in nonTeamCompetition.Categories)
            {
                var categoryModel = new CategoryModel
                {
                    Name = category.Name,
                    EntryLinkValue = LinkGenerator.GetCategoryLink(category, CategoryLinkType.Entries),
                    ResultLinkValue = LinkGenerator.GetCategoryLink(category, CategoryLinkType.Results),
                    ClassColor = StyleGenerator.GetStyleClassLine1(category),
                    Segments = [],
                    Level = Mapper.Map<Level>(category.Level),
                    Type = Mapper.Map<CategoryTypeDto>(category.Type),
                };
                // Segments keep the domain order of the category here, unlike the schedule below,
                // which is re-sorted.
                foreach (var segment in category.Segments)
                {
                    var segmentModel = new SegmentModel
                    {
                        Name = segment.Name, CategoryName = segment.ParentCategory.Name,
                        JudgeLinkValue = LinkGenerator.GetSegmentLink(segment, SegmentLinkType.Judge),
                        ResultLinkValue = LinkGenerator.GetSegmentLink(segment, SegmentLinkType.SegmentResult),
                        ClassColor = StyleGenerator.GetStyleClassLine1(segment),
                        PdfLinkValue = LinkGenerator.GeneratePdfLinkValue(segment),
                        IsFinished = segment.IsFinished()
                    };
                    categoryModel.Segments.Add(segmentModel);
                }
                competitionInformationModel.Categories.Add(categoryModel);
            }
        }
        // The team entries PDF link is set whenever a team competition exists, but the standing
        // link and event name only for multi-event competitions.
        var teamCompetition = competitionSetting.GetTeamCompetition();
        if (teamCompetition != null)
        {
            competitionInformationModel.TeamEntriesPdfLinkValue = LinkGenerator.GetTeamEntryLink(competitionSetting);
            if (!isSingleEvent)
            {
                competitionInformationModel.TeamStandingLinkValue = LinkGenerator.GetTeamCompetitionLink();
                competitionInformationModel.TeamEventName = teamCompetition.Name;
            }
            
            // Mirrors the non-team loop but fills TeamCategories instead.
            foreach (var category in teamCompetition.Categories)
            {
                var categoryModel = new CategoryModel
                {
                    Name = category.Name,
                    EntryLinkValue = LinkGenerator.GetCategoryLink(category, CategoryLinkType.Entries),
                    ResultLinkValue = LinkGenerator.GetCategoryLink(category, CategoryLinkType.Results),
                    ClassColor = StyleGenerator.GetStyleClassLine1(category),
                    Level = Mapper.Map<Level>(category.Level),
                    Type = Mapper.Map<CategoryTypeDto>(category.Type),
                    Segments = []
                };
                foreach (var segment in category.Segments)
                {
                    var segmentModel = new SegmentModel
                    {
                        Name = segment.Name,
                        CategoryName = segment.ParentCategory.Name,
                        JudgeLinkValue = LinkGenerator.GetSegmentLink(segment, SegmentLinkType.Judge),
                        ResultLinkValue = LinkGenerator.GetSegmentLink(segment, SegmentLinkType.SegmentResult),
                        ClassColor = StyleGenerator.GetStyleClassLine1(segment),
                        PdfLinkValue = LinkGenerator.GeneratePdfLinkValue(segment),
                        IsFinished = segment.IsFinished()
                    };
                    categoryModel.Segments.Add(segmentModel);
                }
                competitionInformationModel.TeamCategories.Add(categoryModel);
            }
        }

        // The empty starting value forces a DateModel to be created for the first segment.
        var date = "";
        DateModel dateModel = null;
        competitionInformationModel.DateModels = [];
        // Grouping depends on this ordering: a new DateModel starts only when the formatted date
        // changes. Segments at day 1 10:00, day 1 15:00 and day 2 09:00 give two DateModels
        // holding two and one segments. Null start times sort first and give a DateModel whose
        // Value is null.
        foreach (var segment in competitionSetting.GetAllSegments().OrderBy(segment=>segment.StartTime))
        {
            var category = segment.ParentCategory;
            if (date != segment.StartTime?.ToWebsiteDate())
            {
                date = segment.StartTime?.ToWebsiteDate();
                dateModel = new DateModel { Value = date, Segments = [] };
                competitionInformationModel.DateModels.Add(dateModel);
            }

            SegmentModel segmentModel;
            // In a multi-event competition a team segment is named "segment - category" under the
            // team event's name and gets no judge link; otherwise it keeps its own name, its
            // category name and a judge link.
            if (category.ParentEvent.IsTeamCompetition && !isSingleEvent)
            {
                segmentModel = new SegmentModel { Name = segment.Name + " - " + category.Name, CategoryName = category.ParentEvent.Name, };
            }
            else
            {
                segmentModel = new SegmentModel
                    { Name = segment.Name, CategoryName = category.Name, JudgeLinkValue = LinkGenerator.GetSegmentLink(segment, SegmentLinkType.Judge) };
            }
            segmentModel.CategorySortOrder = category.SortOrder;
            segmentModel.CategoryLevel = Mapper.Map<Level>(category.Level);
            segmentModel.CategoryType = Mapper.Map<CategoryTypeDto>(category.Type);
            segmentModel.CategoryCodeIndex = category.CodeIndex;
            segmentModel.StartTime = segment.StartTime;
            segmentModel.ClassColor = StyleGenerator.GetStyleClassLine1(segment);
            segmentModel.ResultLinkValue = LinkGenerator.GetSegmentLink(segment, SegmentLinkType.SegmentResult);
            // Invariant culture with "H" gives an hour with no leading zero, e.g. 9:05:00.
            segmentModel.Time = segment.StartTime?.ToString("H:mm:ss", CultureInfo.InvariantCulture);
            
            dateModel?.Segments.Add(segmentModel);

        }

        // Rows were already in start-time order, so this re-sort only breaks ties between segments
        // that start at the same time, using category sort order, then level, type and code index.
        foreach (var model in competitionInformationModel.DateModels)
            model.Segments = model.Segments
                .OrderBy(segmentModel => segmentModel.StartTime)
                .ThenBy(segmentModel => segmentModel.CategorySortOrder)
                .ThenBy(segmentModel => segmentModel.CategoryLevel)
                .ThenBy(segmentModel => segmentModel.CategoryType)
                .ThenBy(segmentModel => segmentModel.CategoryCodeIndex)
                .ToList();
        return competitionInformationModel;
    }
}
