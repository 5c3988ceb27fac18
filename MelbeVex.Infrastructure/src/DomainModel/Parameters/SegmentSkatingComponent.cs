/*
 * Stored skating component entry of a segment's parameters, listed in
 * SegmentParameter.SegmentSkatingComponents, holding the same fields as
 * SegmentSkatingComponentRule except Description.
 */
namespace MelbeVex.Infrastructure.DomainModel.Parameters;

public class SegmentSkatingComponent : DomainObject<int>
{
    #region Factor
    public virtual decimal Factor { get; set; }
    #endregion

    #region MapIndex
    public virtual int MapIndex { get; set; }
    #endregion

    #region Name
    public virtual string Name { get; set; }
    #endregion

    #region ShortName
    public virtual string ShortName { get; set; }
    #endregion

    #region Type
    public virtual int Type { get; set; }
    #endregion
}
