using DradeZa.Feed.Infrastructure.Interfaces;

namespace DradeZa.Feed.Infrastructure.Models;

/// <summary>
/// Base of the code values (staging, sport, discipline, event, venue, location). The code is kept
/// as given; "*" marks a wildcard that matches any code.
/// </summary>
public abstract class CodeSegment : ICode
{
    public const string WILDCARD = "*";

    protected CodeSegment(string code)
    {
        Code = code;
    }

    public string Code { get; }

    public bool IsWildcard => Code == WILDCARD;

    public override string ToString() => Code;

    public override bool Equals(object obj) =>
        obj is CodeSegment other && other.GetType() == GetType() && string.Equals(other.Code, Code);

    public override int GetHashCode() => Code?.GetHashCode() ?? 0;
}
