using System.Collections.Generic;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.DomainModel.Athletes;

namespace MelbeVex.Infrastructure.DomainModel.Performance;

/// <summary>
/// A competitor's music for one music group and program type, with its rhythms.
/// </summary>
public class Music : DomainObject<int>
{
    /// <summary>
    /// The program the music is played for.
    /// </summary>
    public enum ProgramType
    {
        Short = 0,
        Free = 1
    }

    #region Competitor
    public virtual Competitor Competitor { get; set; }
    #endregion

    #region Interpret
    public virtual string Interpret { get; set; }
    #endregion

    #region MusicGroup
    public virtual MusicGroup MusicGroup { get; set; }
    #endregion

    #region MusicProgramType
    public virtual ProgramType MusicProgramType { get; set; }
    #endregion

    #region Rhythms
    public virtual ISet<Rhythm> Rhythms { get; set; } = new HashSet<Rhythm>();
    #endregion

    #region Title
    public virtual string Title { get; set; }
    #endregion
}
