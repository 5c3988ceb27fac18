/*
 * Returns one EnvironmentState value, named OdfEnviromentState.
 */
using ServiceContracts.Odf.Models;

namespace ServiceContracts.Odf
{
    public class GetEnvironmentStateResponse
    {
        public EnvironmentState OdfEnviromentState { get; set; }
    }
}
