namespace DradeZa.Feed.Infrastructure.Interfaces;

/// <summary>
/// Sport code of an event context.
/// </summary>
public interface ISport : ICode
{
}

/// <summary>
/// Discipline code of an event context.
/// </summary>
public interface IDiscipline : ICode
{
}

/// <summary>
/// Venue code of an event context.
/// </summary>
public interface IVenue : ICode
{
}

/// <summary>
/// Location code.
/// </summary>
public interface ILocation : ICode
{
}
