/*
 * Carries a single EnvironmentState value.
 */
using ServiceContracts.Odf.Models;

namespace ServiceContracts.Odf
{
    public class SetEnviromentStateRequest
    {
        public EnvironmentState EnvironmentState { get; set; }
    }
}
