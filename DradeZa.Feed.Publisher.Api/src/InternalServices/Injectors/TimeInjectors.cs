namespace DradeZa.Feed.Publisher.Api.InternalServices.Injectors
{
    /// <summary>
    /// Names of the message members the time injectors fill in.
    /// </summary>
    internal enum TimeInjectors
    {
        StfTime,
        TimeCode
    }
}
