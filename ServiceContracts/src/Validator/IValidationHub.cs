/*
 * Lists custom validations, fetches one as XML, saves and deletes them, all synchronously, in the
 * same shape as the custom setup calls of IParameterHub.
 */
namespace ServiceContracts.Validator
{
    public interface IValidationHub
    {
        Response DeleteCustomValidation(DeleteValidationRequest request);
        GetValidationsResponse GetCustomValidations(Request request);
        GetValidationXmlResponse GetCustomValidationXml(GetValidationXmlRequest request);
        Response SaveCustomValidation(SaveValidationRequest request);
    }
}
