/*
 * Holds one competition's settings: its events, accreditations keyed by person, couple,
 * synchronized team or team, officials, message sets, rink and PDF layout options, and queries
 * derived from them. Name, short name and event counts are read from the events in Competitions,
 * walking each event's categories and each category's last segment. The classification methods
 * test only CompetitionType, and several build on each other: an ISU championship or a multi-sport
 * event, which includes the youth games, is also international.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Odf;
using MelbeVex.Infrastructure.DomainModel.Print;
using MelbeVex.Infrastructure.DomainModel.Scoreboard;
using MelbeVex.Infrastructure.DomainModel.Website;

namespace MelbeVex.Infrastructure.DomainModel.Competition;

public class CompetitionSetting : DomainObject<int> {
    public virtual ISet<CompetitionEvent> Competitions { get; set; } = new HashSet<CompetitionEvent>();
    public virtual IDictionary<Couple, Accreditation> CoupleAccreditations { get; set; } = new Dictionary<Couple, Accreditation>();
    /// <summary>
    /// Both dates default to the local clock at construction, so a new setting starts and ends at
    /// the moment it was created until they are set.
    /// </summary>
    public virtual DateTime EndDate { get; set; } = DateTime.Now;
    /// <summary>
    /// Defaults to the first declared status and, below, the highest season, so reordering
    /// the status enum changes what new settings start with.
    /// </summary>
    public virtual CompetitionEventStatus EventStatus { get; set; } = Enum.GetValues<CompetitionEventStatus>().First();
    public virtual ISet<OdfMessageCompetition> OdfMessages { get; set; } = new HashSet<OdfMessageCompetition>();
    public virtual ISet<OfficialInCompetition> Officials { get; set; } = new HashSet<OfficialInCompetition>();
    public virtual ISet<PdfMessageCompetition> PdfMessages { get; set; } = new HashSet<PdfMessageCompetition>();
    public virtual IDictionary<Person, Accreditation> PersonAccreditations { get; set; } = new Dictionary<Person, Accreditation>();
    public virtual Season Season { get; set; } = Enum.GetValues<Season>().Max();
    public virtual DateTime StartDate { get; set; } = DateTime.Now;
    public virtual IDictionary<SynchronizedTeam, Accreditation> SynchronizedTeamAccreditations { get; set; } = new Dictionary<SynchronizedTeam, Accreditation>();
    public virtual IDictionary<Team, Accreditation> TeamAccreditations { get; set; } = new Dictionary<Team, Accreditation>();
    /// <summary>
    /// New settings start with the trimmed-mean rule for five or more judges.
    /// </summary>
    public virtual TrimmedMean TrimmedMean { get; set; } = TrimmedMean.StartsWith5Judges;

    #region Standard fields

    public virtual AdditionalLanguage AdditionalLanguage { get; set; }
    public virtual CompetitionType CompetitionType { get; set; }
    public virtual string IceCondition { get; set; }
    public virtual string IceCondition2 { get; set; }
    public virtual string IceCondition3 { get; set; }
    public virtual bool IsCurrent { get; set; }
    public virtual Nation Nation { get; set; }
    public virtual OdfCompetition Odf { get; set; }
    public virtual bool OneAthletePerPage { get; set; }
    public virtual bool PdfShowClub { get; set; }
    public virtual bool PdfShowEventTitle { get; set; }
    public virtual bool PdfShowNation { get; set; }
    public virtual bool PdfUseFooter { get; set; }
    public virtual bool PdfUseHeader { get; set; }
    public virtual bool PdfUseOfficialCityState { get; set; }
    public virtual string Place { get; set; }
    public virtual int? RinkId { get; set; }
    public virtual int? RinkId2 { get; set; }
    public virtual int? RinkId3 { get; set; }
    public virtual string RinkName { get; set; }
    public virtual string RinkName2 { get; set; }
    public virtual string RinkName3 { get; set; }
    public virtual string RinkSize { get; set; }
    public virtual string RinkSize2 { get; set; }
    public virtual string RinkSize3 { get; set; }
    public virtual ScoreboardCompetition Scoreboard { get; set; }
    public virtual bool SwapAsianNamesForTv { get; set; }
    public virtual WebsiteCompetition Website { get; set; }

    #endregion Standard fields

    #region Standard methods

    /// <summary>
    /// Only adds to the set, so an event already present by its equality is ignored; no link from
    /// the event back to this setting is set here.
    /// </summary>
    public virtual void AddCompetition(CompetitionEvent competitionEvent) {
        Competitions.Add(competitionEvent);
    }

    /// <summary>
    /// Lazy: the categories are collected again each time the result is enumerated, so later
    /// changes to Competitions show up.
    /// </summary>
    public virtual IEnumerable<Category> GetAllCategories() {
        return Competitions.SelectMany(x => x.Categories);
    }

    /// <summary>
    /// Flattens event, then category, then segment, and unlike GetAllCategories it materializes a
    /// list, so the result is a snapshot.
    /// </summary>
    public virtual IEnumerable<Segment> GetAllSegments() {
        return Competitions.SelectMany(competitionEvent => competitionEvent.Categories, (competitionEvent, category) => new { competitionEvent, category }).SelectMany(a => a.category.Segments, (a, segment) => segment).ToList();
    }

    public virtual string GetName() {
        // Falls back to an empty string when there is no non-team event.
        return GetNonTeamCompetition()?.Name ?? string.Empty;
    }

    public virtual CompetitionEvent GetNonTeamCompetition() {
        // SingleOrDefault throws if two or more non-team events exist, so GetName and GetShortName
        // do too.
        return Competitions.SingleOrDefault(competition => competition.IsTeamCompetition == false);
    }

    public virtual int GetNumberOfEvents() {
        // Counts each team event once plus each category of every non-team event once. For
        // example, one team event and a non-team event with three categories give 4.
        return Competitions.Where(competition => competition.IsTeamCompetition).Select(x => x.GetLastSegmentOfCompetition() != null).Count() + Competitions.Where(competition => competition.IsTeamCompetition == false).SelectMany(competition => competition.Categories).Select(category => category.GetLastSegment()).Count();
    }

    public virtual int GetNumberOfFinishedEvents() {
        // A team event counts when its last segment exists and is finished; a non-team category
        // counts when its last segment exists and is finished. Two finished categories and an
        // unfinished team event give 2.
        return (Competitions.Count(competition => competition.IsTeamCompetition) > 0 ? Competitions.Where(competition => competition.IsTeamCompetition).Sum(x => x.GetLastSegmentOfCompetition()?.IsFinished() == true ? 1 : 0) : 0) + Competitions.Where(competition => competition.IsTeamCompetition == false).SelectMany(competition => competition.Categories).Select(category => category.GetLastSegment()).Count(segment => segment != null && segment.IsFinished());
    }

    public virtual string GetShortName() {
        return GetNonTeamCompetition()?.ShortName ?? string.Empty;
    }

    public virtual CompetitionEvent GetTeamCompetition() {
        return Competitions.SingleOrDefault(competition => competition.IsTeamCompetition);
    }

    public virtual bool IsInternationalCompetition() {
        // Example: YouthOlympicWinterGames passes IsYouthCompetition, so IsMultiSportCompetition
        // and this method both return true.
        return CompetitionType == CompetitionType.IsuGrandPrixSeries || CompetitionType == CompetitionType.IsuJuniorGrandPrixSeries || CompetitionType == CompetitionType.IsuWorldTeamTrophy || CompetitionType == CompetitionType.InternationalCompetition || this.IsIsuChampionship() || IsMultiSportCompetition();
    }

    public virtual bool IsIsuChampionship() {
        var competition = CompetitionType;
        return competition == CompetitionType.EuropeanChampionships || competition == CompetitionType.FourContinentsChampionships || competition == CompetitionType.WorldChampionships;
    }

    public virtual bool IsMultiSportCompetition() {
        return CompetitionType == CompetitionType.OlympicWinterGames || CompetitionType == CompetitionType.WinterUniversiade || IsYouthCompetition();
    }

    public virtual bool IsOpenDrawCompetition() {
        var competition = CompetitionType;
        return competition == CompetitionType.IsuJuniorGrandPrixSeries || competition == CompetitionType.NationalCompetition || competition == CompetitionType.YouthOlympicWinterGames;
    }

    public virtual bool IsYouthCompetition() {
        var competition = CompetitionType;
        return competition == CompetitionType.YouthOlympicWinterGames || competition == CompetitionType.EuropeanYouthOlympicGames;
    }

    #endregion Standard methods
}
