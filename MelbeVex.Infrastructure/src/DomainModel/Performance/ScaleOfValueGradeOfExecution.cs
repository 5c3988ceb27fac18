/*
 * Five scale values that are whole multiples of one base amount.
 */
namespace MelbeVex.Infrastructure.DomainModel.Performance;

public class ScaleOfValueGradeOfExecution : DomainObject<int>
{
    #region Constructors

    public ScaleOfValueGradeOfExecution()
    {
    }

    /// <summary>
    /// Fills One to Five as 1× to 5× the given value; for example, 0.5 gives 0.5, 1.0, 1.5, 2.0 and
    /// 2.5. The parameterless constructor leaves all five at zero.
    /// </summary>
    public ScaleOfValueGradeOfExecution(decimal value)
    {
        One = value;
        Two = 2*value;
        Three = 3*value;
        Four = 4*value;
        Five = 5*value;
    }

    #endregion

    #region Five
    public virtual decimal Five { get; set; }
    #endregion

    #region Four
    public virtual decimal Four { get; set; }
    #endregion

    #region One
    public virtual decimal One { get; set; }
    #endregion

    #region Three
    public virtual decimal Three { get; set; }
    #endregion

    #region Two
    public virtual decimal Two { get; set; }
    #endregion
}
