namespace DradeZa.Feed.DataImport.Infrastructure.Interfaces
{
    /// <summary>
    /// Marks a builder that the import container registers under its own interface with a new
    /// instance for each resolve.
    /// </summary>
    public interface ITransientBuilder
    {
    }
}
