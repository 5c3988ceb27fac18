using System.Runtime.InteropServices;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.NativeInterface.Generated
{
[System.CodeDom.Compiler.GeneratedCode("connextdds", "7.3.0.8")]
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 8)]
internal struct DDS_DataWriterEntityListener
{
    public System.IntPtr on_before_create;
    public System.IntPtr on_after_create;
    public System.IntPtr on_before_delete;
    public System.IntPtr on_after_delete;
    public System.IntPtr on_before_set_qos;
    public System.IntPtr on_after_set_qos;
    public System.IntPtr on_before_set_listener;
    public System.IntPtr on_after_set_listener;
    public System.IntPtr on_get_listener;

}
}
