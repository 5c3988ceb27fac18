namespace Renlarex.Dds.NativeInterface.Generated
{
    using System.CodeDom.Compiler;
    using Renlarex.Dds.NativeInterface.Helpers;

    [GeneratedCodeAttribute("connextdds", "7.3.0.8")]
    internal struct PRESTypePluginVersion
    {  internal char majorRev ;
      internal char minorRev ;
      internal char majorOptions ;
      internal char minorOptions ;
    }
}
