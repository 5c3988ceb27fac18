namespace Renlarex.Dds.NativeInterface.Generated
{
    using System;
    using System.CodeDom.Compiler;
    using Renlarex.Dds.NativeInterface.Helpers;

    [GeneratedCodeAttribute("connextdds", "7.3.0.8")]
    internal struct PRESTypePluginAttributeList
    {  internal uint _length ;
      internal IntPtr _list ;
    }
}
