/*
 * Contract for clearing one domain Category, named in full because this namespace is also called
 * Category.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.CompetitionManagement.Services.Category;

public interface ICategoryClearer
{
    #region Methods

    void ClearCategory(Infrastructure.DomainModel.Competition.Category category);

    #endregion
}
