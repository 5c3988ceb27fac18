/*
 * Supplies an event context with fixed event fields, season 2022 among them, and a discipline
 * parsed from the constructor argument, which defaults to "GEN".
 */
using DradeZa.Feed.Infrastructure.Interfaces;

namespace DradeZa.Feed.DataImport.Handlers;

internal class DummyEventContext: IEventContext
{
    public DummyEventContext(string discipline = "GEN")
	{
		var eventModel = DradeZa.Feed.Infrastructure.Models.Event.Parse("WOLG22")!;
		eventModel.CompetitionCode = "OWG2022";
		eventModel.Season = 2022;
		eventModel.Tournament = "OG";
		Event = eventModel;

		Discipline = DradeZa.Feed.Infrastructure.Models.Discipline.Parse(discipline)!;
    }

    /// <summary>
    /// Staging, Sport and Venue have no setter and are never assigned, so they always read null.
    /// </summary>
    public IStaging? Staging
    {
        get;
    }

    public ISport? Sport
    {
        get;
    }

    public IDiscipline? Discipline
    {
        get;
		set;
    }

    public IEvent Event
    {
        get;
    }

    public IVenue? Venue
    {
        get;
    }
}
