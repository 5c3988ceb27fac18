/*
 * ODF environment: P is displayed as Production and T as Test.
 */
using System.ComponentModel;

namespace ServiceContracts.Odf.Models
{
    public enum EnvironmentState
    {
        [Description("Production")]
        P,

        [Description("Test")]
        T,
    }
}
