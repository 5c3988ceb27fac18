/*
 * Lets SignalR clients authorized as "FullAccess" list, read, save and delete custom validation
 * XML. Sessions, the validation manager and logging are set through properties, so they must be
 * assigned before any hub method runs. Reads go through ValidationManager. Deletes and saves open
 * their own NHibernate session and transaction and commit them. Failed XML checks while saving
 * come back as a Response with HasErrors and ErrorMessage set.
 */
using MelbeVex.Infrastructure;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.Common.Validator;
using MelbeVex.Infrastructure.DomainModel.Validator;
using Microsoft.AspNetCore.SignalR;
using NHibernate;
using ServiceContracts;
using ServiceContracts.Validator;

namespace MelbeVex.Validator;

[AuthorizeClients(Clients = "FullAccess")]
public class ValidationHub : Hub, IValidationHub
{
    public ILoggingWrapper       LoggingWrapper    { get; set; }
    public ISessionManager       SessionManager    { get; set; }
    public IValidationManager    ValidationManager { get; set; }

    #region IValidationHub Members

    public ServiceContracts.Response DeleteCustomValidation (DeleteValidationRequest request)
    {
        using (ISession session = SessionManager.GetSession())
        using (ITransaction transaction = session.BeginTransaction())
        {
            // The request name is used as the entity key, the same "title vversion" string that
            // SaveCustomValidation stores under.
            Validation validation = session.Load<Validation>(request.Name);
            session.Delete(validation);
            transaction.Commit();
        }

        return new Response();
    }


    public GetValidationsResponse GetCustomValidations (Request request)
    {
        IList<ValidationDto> customValidations = ValidationManager.GetCustomValidations();

        return new GetValidationsResponse
        {
            CustomValidations = customValidations
        };
    }

    public GetValidationXmlResponse GetCustomValidationXml (GetValidationXmlRequest request)
    {
        System.Xml.Linq.XDocument xmlValidation = ValidationManager.GetCustomValidation(request.Name);

        // Xml is null when no name was given or nothing with content is stored under it.
        return new GetValidationXmlResponse { Xml = xmlValidation == null ? null : xmlValidation.ToString() };
    }

    public ServiceContracts.Response SaveCustomValidation (SaveValidationRequest request)
    {
        // validate set against definition
        string schemaValidateMessage = ValidationManager.CheckValidationSchema(request.Xml);
        // A non-empty message means the schema check reported an error or warning, and nothing is
        // stored. Malformed XML throws from the parse inside the check instead of reaching this
        // branch.
        if (!string.IsNullOrEmpty(schemaValidateMessage))
        {
            return new ServiceContracts.Response
            {
                HasErrors = true,
                ErrorMessage = schemaValidateMessage
            };
        }

        // Both values are root attributes, trimmed; a missing or blank one rejects the save below.
        string title = ValidationManager.GetValidationTitle(request.Xml);
        string version = ValidationManager.GetValidationVersion(request.Xml);

        if (string.IsNullOrEmpty(title))
        {
            return new ServiceContracts.Response
            {
                HasErrors = true,
                ErrorMessage = "Could not find title in custom validation"
            };
        }

        if (string.IsNullOrEmpty(version))
        {
            return new ServiceContracts.Response
            {
                HasErrors = true,
                ErrorMessage = "Could not find version in custom validation"
            };
        }

        // E.g. title "Club" and version "2" give key "Club v2", so saving again with the same
        // title and version overwrites that entry.
        string name = ValidationManager.GetValidationName(title, version);

        using (ISession session = SessionManager.GetSession())
        using (ITransaction transaction = session.BeginTransaction())
        {
            // Get returns null for an unknown key, which picks the insert branch. Title and
            // Version are set only on insert because the key is built from them, so an update
            // replaces just the content.
            Validation existingEntity = session.Get<Validation>(name);
            if (existingEntity == null)
            {
                existingEntity = new Validation
                {
                    Name    = name,
                    Title   = title,
                    Version = version,
                    Content = request.Xml
                };
            }
            else
            {
                existingEntity.Content = request.Xml;
            }

            session.SaveOrUpdate(existingEntity);
            transaction.Commit();
        }

        return new ServiceContracts.Response();
    }

    #endregion
}
