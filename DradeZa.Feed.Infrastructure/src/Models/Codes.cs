using DradeZa.Feed.Infrastructure.Interfaces;

namespace DradeZa.Feed.Infrastructure.Models;

/// <summary>
/// Staging domain: the environment, with its name as code.
/// </summary>
public class Staging : CodeSegment, IStaging
{
    private Staging(string code, Environment environment) : base(code)
    {
        Environment = environment;
    }

    public Environment Environment { get; }

    public static Staging Parse(Environment environment) => new Staging(environment.ToString(), environment);

    /// <summary>
    /// Reads the environment from its name, ignoring case; an unknown name or the wildcard gives
    /// Undefined but keeps the code.
    /// </summary>
    public static Staging Parse(string stagingCode)
    {
        System.Enum.TryParse(stagingCode, true, out Environment environment);
        return new Staging(stagingCode, environment);
    }
}

public class Sport : CodeSegment, ISport
{
    private Sport(string sportCode) : base(sportCode) { }

    public static Sport Parse(string sportCode) => new Sport(sportCode);
}

public class Discipline : CodeSegment, IDiscipline
{
    private Discipline(string disciplineCode) : base(disciplineCode) { }

    public static Discipline Parse(string disciplineCode) => new Discipline(disciplineCode);
}

public class Venue : CodeSegment, IVenue
{
    private Venue(string venueCode) : base(venueCode) { }

    public static Venue Parse(string venueCode) => new Venue(venueCode);
}

/// <summary>
/// An event code; season, tournament and competition code are set by the owner of the event.
/// </summary>
public class Event : CodeSegment, IEvent
{
    private Event(string eventCode) : base(eventCode) { }

    public static Event Parse(string eventCode) => new Event(eventCode);

    public int Season { get; set; }

    public string Tournament { get; set; }

    public string CompetitionCode { get; set; }
}
