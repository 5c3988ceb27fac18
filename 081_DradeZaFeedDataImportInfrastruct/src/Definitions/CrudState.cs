namespace DradeZa.Feed.DataImport.Infrastructure.Definitions
{
    /// <summary>
    /// The change a record carries. Undefined is 0, so an unset value is never taken for a real
    /// operation.
    /// </summary>
    public enum CrudState
    {
        Undefined = 0,
        CreateOrUpdate,
        Update,
        Delete,

        // Names the importers give to the same three operations.
        Create = CreateOrUpdate,
        Add = CreateOrUpdate,
        Created = CreateOrUpdate,
        Insert = CreateOrUpdate,
        New = CreateOrUpdate,
        EAdd = CreateOrUpdate,
        Upsert = CreateOrUpdate,
        UpdateOrCreate = CreateOrUpdate,
        Unknown = CreateOrUpdate,
        Modify = Update,
        Change = Update,
        EDelete = Delete
    }
}
