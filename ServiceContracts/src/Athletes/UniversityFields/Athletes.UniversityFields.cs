/*
 * University data for a person, keyed by integer PersonId. The read response inherits the save
 * request, so reading and saving use exactly the same fields.
 */
namespace ServiceContracts.Athletes.UniversityFields;

public class GetUniversityNamesRequest
{
    public int PersonId { get; set; }
}

/// <summary>
/// Empty subclass, so the returned data has the same shape as the data that is saved.
/// </summary>
public class GetUniversityNamesResponse : SaveUniversityNamesRequest
{
}

public class SaveUniversityNamesRequest
{
    public virtual string City { get; set; } = null!;
    public virtual string Country { get; set; } = null!;
    public virtual string Name { get; set; } = null!;
    public virtual string NocCode { get; set; } = null!;
    public virtual int PersonId { get; set; }
    public virtual string ShortName { get; set; } = null!;
}
