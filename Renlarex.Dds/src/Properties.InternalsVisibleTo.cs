// Generated type support of the data parts is built on the library's internal native types
// (the DDS_* structures, RENLAREXBool, ReturnCode and the type-plugin helpers), so those
// assemblies see the library's internals.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("DDSMonitoring")]
[assembly: InternalsVisibleTo("DradeZa.Feed.DataModel")]
[assembly: InternalsVisibleTo("DradeZa.Feed.ServiceContract")]
