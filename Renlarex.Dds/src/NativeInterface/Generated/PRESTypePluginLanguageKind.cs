namespace Renlarex.Dds.NativeInterface.Generated
{
    using System.CodeDom.Compiler;
    using Renlarex.Dds.NativeInterface.Helpers;

    [GeneratedCodeAttribute("connextdds", "7.3.0.8")]
    internal enum PRESTypePluginLanguageKind
    {    PRES_TYPEPLUGIN_JAVA_LANG = 1245795905,
      PRES_TYPEPLUGIN_DDS_TYPE = 5640756,
      PRES_TYPEPLUGIN_CPP_LANG = 4401963,
      PRES_TYPEPLUGIN_CPPSTL_LANG = 3415325,
      PRES_TYPEPLUGIN_NON_DDS_TYPE = 9970791,
      PRES_TYPEPLUGIN_FLATDATA_TYPE = 17988,
      PRES_TYPEPLUGIN_DYNDATA_TYPE = 4479310,
      PRES_TYPEPLUGIN_UNKNOWN_LANG = 1431194446
    }
    
}
