namespace DradeZa.Feed.DataImport.ServiceContract.Extensions
{
    /// <summary>
    /// Defines no members.
    /// </summary>
    public static class TransportTypeExtensions
    {
    }
}
