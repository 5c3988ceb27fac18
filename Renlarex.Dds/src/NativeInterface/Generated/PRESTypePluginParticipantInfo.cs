namespace Renlarex.Dds.NativeInterface.Generated
{
    using System;
    using System.CodeDom.Compiler;
    using Renlarex.Dds.NativeInterface.Helpers;

    [GeneratedCodeAttribute("connextdds", "7.3.0.8")]
    internal struct PRESTypePluginParticipantInfo
    {  internal PRESTypePluginAttributeList participantProperties ;
      internal IntPtr pluginData ;
      internal IntPtr reserved ;
    }
}
