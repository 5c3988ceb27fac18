/*
 * Named block of content with a title and version; SetupMapping keys it by Name and stores Content
 * as a large text column.
 */
namespace MelbeVex.Infrastructure.DomainModel.Parameters;

public class Setup : DomainObject<int>
{
    #region Content
    public virtual string Content { get; set; }
    #endregion

    #region Name
    public virtual string Name { get; set; }
    #endregion
    #region Title
    public virtual string Title { get; set; }
    #endregion
    #region Version
    public virtual string Version { get; set; }
    #endregion
}
