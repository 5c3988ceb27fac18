/*
 * Adds the synchronized team being imported to the shared entry data.
 */
using static MelbeVex.Infrastructure.DomainModel.Competition.Category;
using ServiceContracts.Athletes.SynchronizedTeams;

namespace MelbeVex.People.Importer
{
  public class ImportInformationSynchronizedTeam : ImportInformationBase
  {
    #region constructors

    public ImportInformationSynchronizedTeam()
    {
    }

    /// <summary>
    /// Only the team and its category are set here; club, music, planned elements and the other
    /// inherited values keep their defaults.
    /// </summary>
    public ImportInformationSynchronizedTeam( SynchronizedTeamDto synchronizedTeamDto, Types? type, Levels? level )
    {
      SynchronizedTeamDto = synchronizedTeamDto;

      CategoryType = type;
      CategoryLevel = level;
    }

    #endregion

    #region Properties

    public SynchronizedTeamDto SynchronizedTeamDto { get; set; }

    #endregion Properties
  }
}
