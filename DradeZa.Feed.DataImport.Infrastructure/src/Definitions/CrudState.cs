/*
 * Lists the kinds of change an import can apply; zero is Undefined.
 */
namespace DradeZa.Feed.DataImport.Infrastructure.Definitions
{
    public enum CrudState
    {
        Undefined = 0,
        CreateOrUpdate,
        Update,
        Delete,
    }
}
