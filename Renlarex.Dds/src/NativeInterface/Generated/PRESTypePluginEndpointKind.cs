namespace Renlarex.Dds.NativeInterface.Generated
{
    using System.CodeDom.Compiler;
    using Renlarex.Dds.NativeInterface.Helpers;

    [GeneratedCodeAttribute("connextdds", "7.3.0.8")]
    internal enum PRESTypePluginEndpointKind
    { /* An endpoint that is not directly associated with DataReader or
         DataWriter. */
      PRES_TYPEPLUGIN_ENDPOINT_UNKNOWN = 0,
      /* This endpoint is associated with a DataReader. */
      PRES_TYPEPLUGIN_ENDPOINT_READER = 1,
      /* This endpoint is associated with a DataWriter. */
      PRES_TYPEPLUGIN_ENDPOINT_WRITER = 2,
    }
}
