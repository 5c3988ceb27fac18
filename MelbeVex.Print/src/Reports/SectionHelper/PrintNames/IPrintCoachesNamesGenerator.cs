namespace MelbeVex.Infrastructure.Common.NamesGenerators
{
    /// <summary>
    /// Names generator for the coaches of a competitor on printed reports (see CoachNamesGenerator).
    /// </summary>
    public interface IPrintCoachesNamesGenerator : INamesGenerator
    {
    }
}
