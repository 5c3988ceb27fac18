/*
 * Manages custom setups, stored as XML documents keyed by a name built from their title and
 * version, for clients of a SignalR hub. Saving validates the XML against a schema, extracts title
 * and version, then inserts a new setup or replaces the content of an existing one. Other methods
 * delete a setup by name, list setups, return one setup's XML, or compute the custom level of a
 * category.
 */
using ServiceContracts;
using ServiceContracts.Setup;
using Microsoft.AspNetCore.SignalR;
using MelbeVex.Infrastructure;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.Common.Parameter;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Parameters;

namespace MelbeVex.CompetitionManagement;

[AuthorizeClients(Clients = AuthorizeClientsAttribute.FULL_ACCESS)]
public class ParameterHub : Hub, IParameterHub
{
    #region IoC properties and methods

    public ILoggingWrapper LoggingWrapper { get; set; }
    public ISessionManager SessionManager { get; set; }
    public ISetupManager SetupManager { get; set; }
    #endregion

    public Response DeleteCustomSetup(DeleteSetupRequest request)
    {
        using (var session = SessionManager.GetSession())
        {
            using (var transaction = session.BeginTransaction())
            {
                // The setup is looked up by its name key and deleted; the change is only written
                // by the commit that follows.
                var setup = session.Load<Infrastructure.DomainModel.Parameters.Setup>(request.Name);

                session.Delete(setup);
                transaction.Commit();
            }
        }

        return new Response();
    }

    public GetCustomLevelResponse GetCustomLevel(GetCustomLevelRequest request)
    {
        var response = new GetCustomLevelResponse();

        using (var session = SessionManager.GetSession())
        {
            using (var transaction = session.BeginTransaction())
            {
                // The category is loaded only so the setup manager can derive its custom level;
                // the transaction is then rolled back, so nothing is written.
                var category = session.Load<Category>(request.CategoryId);

                var customLevel = SetupManager.GetCustomLevel(category);

                response.CustomLevel = customLevel;

                transaction.Rollback();
            }
        }

        return response;
    }

    public GetSetupsResponse GetCustomSetups(Request request)
    {
        var customSetups = SetupManager.GetCustomSetups();

        return new GetSetupsResponse
        {
            CustomSetups = customSetups
        };
    }

    public GetSetupXmlResponse GetCustomSetupXml(GetSetupXmlRequest request)
    {
        var xdoc = SetupManager.GetCustomSetup(request.Name);

        // When the setup manager returns no document for the name, Xml is null instead of an error
        // response.
        return new GetSetupXmlResponse
        {
            Xml = xdoc?.ToString()
        };
    }

    public Response SaveCustomSetup(SaveSetupRequest request)
    {
        // Checks run in order: schema first, then title, then version, so a document that fails
        // the schema check is never inspected further.
        var message = SetupManager.CheckSetupSchema(request.Xml);

        if (!string.IsNullOrEmpty(message))
        {
            return new Response { HasErrors = true, ErrorMessage = message };
        }

        var title = SetupManager.GetSetupTitle(request.Xml);
        var version = SetupManager.GetSetupVersion(request.Xml);

        if (string.IsNullOrEmpty(title))
        {
            return new Response { HasErrors = true, ErrorMessage = "Could not find title in custom setup." };
        }

        // The comparison is case-insensitive through ToUpper, so a title of "none" or "None" is
        // rejected as well.
        if (string.Equals(title.ToUpper(), "NONE"))
        {
            return new Response
            {
                HasErrors = true,
                ErrorMessage = "The title " + title + " is not valid. Use another title."
            };
        }

        if (string.IsNullOrEmpty(version))
        {
            return new Response { HasErrors = true, ErrorMessage = "Could not find version in custom setup." };
        }

        // The key combines title and version, so a new version of the same title is stored as a
        // separate setup rather than overwriting the old one.
        var key = SetupManager.GetSetupName(title, version);

        using (var session = SessionManager.GetSession())
        {
            using (var transaction = session.BeginTransaction())
            {
                // A missing key gives a new setup carrying name, title, version and content; an
                // existing one keeps its stored title and version and has only its content
                // replaced.
                var setup = session.Get<Infrastructure.DomainModel.Parameters.Setup>(key);
                if (setup == null)
                {
                    setup = new Infrastructure.DomainModel.Parameters.Setup
                    {
                        Name = key, Title = title, Version = version, Content = request.Xml
                    };
                }
                else
                {
                    setup.Content = request.Xml;
                }

                session.SaveOrUpdate(setup);
                transaction.Commit();
            }
        }

        return new Response();
    }
}
