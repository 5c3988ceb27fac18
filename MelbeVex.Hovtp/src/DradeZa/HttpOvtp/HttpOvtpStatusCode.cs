/*
 * Defines nonstandard HTTP status codes 450, 451 and 453, each with a readable Description label.
 */
using System.ComponentModel;

namespace DradeZa.HttpOvtp
{
    public enum HttpOvtpStatusCode
    {
        [Description("Out of Synchro")]
        OutOfSynchro = 450,

        [Description("Data Error")]
        DataLayerError = 451,

        [Description("Bad Environment")]
        BadEnvironment = 453
    }
}
