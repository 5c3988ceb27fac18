using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder.SubElements
{
  public partial class CompetitorDescription
  {
    /// <summary>
    /// A single skater has no competitor description: the athlete element carries the person, so
    /// the element is left out.
    /// </summary>
    public competitorDescriptionType Visit(Single single)
    {
      return null;
    }
  }
}
