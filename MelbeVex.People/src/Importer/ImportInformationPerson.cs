/*
 * Adds the person being imported to the shared entry data, together with that person's
 * accreditations and university.
 */
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using static MelbeVex.Infrastructure.DomainModel.Competition.Category;

namespace MelbeVex.People.Importer
{
  public class ImportInformationPerson : ImportInformationBase
  {
    #region constructors

    public ImportInformationPerson()
    {
    }

    public ImportInformationPerson( Person person, Types? type, Levels? level )
    {
      Person = person;

      CategoryType = type;
      CategoryLevel = level;
    }

    #endregion

    #region Properties
    
    /// <summary>
    /// The list starts out empty, so it is not null unless a caller assigns null.
    /// </summary>
    public IList<Accreditation> Accreditations { get; set; } = new List<Accreditation>();

    public Person Person { get; set; }

    public University University { get; set; }

    #endregion Properties
  }
}
