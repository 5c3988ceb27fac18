/*
 * Adds the couple being imported to the shared entry data.
 */
using static MelbeVex.Infrastructure.DomainModel.Competition.Category;
using ServiceContracts.Athletes.Couples;

namespace MelbeVex.People.Importer
{
  public class ImportInformationCouple : ImportInformationBase
  {
    #region constructors

    public ImportInformationCouple()
    {
    }

    /// <summary>
    /// Only the couple and its category are set here; all other inherited values keep their
    /// defaults.
    /// </summary>
    public ImportInformationCouple( CoupleDto coupleDto, Types? type, Levels? level )
    {
      CoupleDto = coupleDto;

      CategoryType = type;
      CategoryLevel = level;
    }

    #endregion

    #region Properties

    public CoupleDto CoupleDto { get; set; }

    #endregion Properties
  }
}
