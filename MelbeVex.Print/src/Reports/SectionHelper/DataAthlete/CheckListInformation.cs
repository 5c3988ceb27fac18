/*
 * Carries a category's type, level and name to the check-list visitors, one instance for each
 * visited entry.
 */
namespace MelbeVex.Print.Reports.SectionHelper.DataAthlete
{
  public class CheckListInformation
  {
    public Infrastructure.DomainModel.Competition.Category.Levels Level { get; set; }
    public string Name { get; set; }
    public Infrastructure.DomainModel.Competition.Category.Types Type { get; set; }
  }
}
