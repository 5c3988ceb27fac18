/*
 * Synchronous operations to list custom setups, fetch one as XML, save and delete them, plus
 * reading a custom level.
 */
namespace ServiceContracts.Setup
{
    public interface IParameterHub
    {
        GetCustomLevelResponse GetCustomLevel(GetCustomLevelRequest request);
        GetSetupsResponse GetCustomSetups(Request request);
        GetSetupXmlResponse GetCustomSetupXml(GetSetupXmlRequest request);
        Response SaveCustomSetup(SaveSetupRequest request);
        Response DeleteCustomSetup(DeleteSetupRequest request);
    }
}
