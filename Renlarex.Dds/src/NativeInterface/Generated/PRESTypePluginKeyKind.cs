namespace Renlarex.Dds.NativeInterface.Generated
{
    using System.CodeDom.Compiler;
    using Renlarex.Dds.NativeInterface.Helpers;

    [GeneratedCodeAttribute("connextdds", "7.3.0.8")]
    internal enum PRESTypePluginKeyKind
    { /* The key is empty, there is no key */
      PRES_TYPEPLUGIN_NO_KEY = 0,
      /* The key is set to be equal to a GUID */
      PRES_TYPEPLUGIN_GUID_KEY = 1,
      /* The key is set to be equal to the key fields defined in the idl definition */
      PRES_TYPEPLUGIN_USER_KEY = 2,
    }
}
