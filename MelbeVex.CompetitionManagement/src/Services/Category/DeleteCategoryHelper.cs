/*
 * Deletes one category by id in its own transaction. Load returns a proxy without querying, and
 * Delete removes that category when the transaction commits. An empty Response is returned after
 * the session is closed.
 */
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.DomainModel.Competition;
using ServiceContracts.Events.Categories;

namespace MelbeVex.CompetitionManagement.Services.Category;

public class DeleteCategoryHelper
{
    public ISessionManager SessionManager { get; set; }

    public ServiceContracts.Response DeleteCategory(DeleteCategoryRequest request)
    {
        using (var session = SessionManager.GetSession())
        {
            using (var tx = session.BeginTransaction())
            {
                var category = session.Load<MelbeVex.Infrastructure.DomainModel.Competition.Category>(request.Id);
                session.Delete(category);

                tx.Commit();
            }
        }

            return new ServiceContracts.Response();
        }

   }
