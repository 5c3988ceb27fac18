/*
 * Links a Music to a RhythmType and stores a free-text Musical value alongside.
 */
namespace MelbeVex.Infrastructure.DomainModel.Performance;

public class Rhythm : DomainObject<int>
{
    #region Music
    public virtual Music Music { get; set; }
    #endregion
    #region Musical
    public virtual string Musical { get; set; }
    #endregion
    #region RhythmType
    public virtual RhythmType RhythmType { get; set; }
    #endregion
}
