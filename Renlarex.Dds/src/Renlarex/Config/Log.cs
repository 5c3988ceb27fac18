// Missing piece of the vendored DDS library: Renlarex.Config.Log, the name under which the
// listener forwarders report exceptions; it writes through the native logger helper.
using System;

namespace Renlarex.Config
{
    internal static class Log
    {
        public static void Error(string message) => Renlarex.NativeInterface.Config.Log.Error(message);

        public static void Error(Exception ex, string prefix = "An exception was thrown") =>
            Renlarex.NativeInterface.Config.Log.Error(ex, prefix);
    }
}
