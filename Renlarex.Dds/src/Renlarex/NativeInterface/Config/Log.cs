/*
 * Sends managed error text to the native nddscore logging function, tagging each message with the
 * print format from the managed Logger singleton and with the name of the method that called
 * Error.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Renlarex.NativeInterface.Config
{
    internal static class Log
    {
        [DllImport("nddscore", CallingConvention = CallingConvention.Cdecl)]
        private static extern int RENLAREXLogString_printWithParams(UInt32 formatMask, UInt32 instrumentBit, UInt32 moduleId, string filename, UInt32 lineno, string method, string str, UInt32 length);

        public static void Error(string message)
        {
            // Frame 1 of a new stack trace is the caller of Error, since frame 0 is Error itself;
            // the file name passed is fixed and the line number passed is 0.
            RENLAREXLogString_printWithParams(
                (UInt32)Renlarex.Config.Logger.Instance.GetPrintFormat(),
                2,
                0,
                "NativeLogger.cs",
                0,
                new System.Diagnostics.StackTrace().GetFrame(1).GetMethod().Name,
                message,
                (UInt32)message.Length + 1);
        }

        public static void Error(Exception ex, string prefix = "An exception was thrown")
        {
            // An empty prefix drops the separator, leaving the exception text and a newline;
            // prefix "Read failed" gives "Read failed: " followed by the exception text and a
            // newline.
            var message = prefix + (prefix.Length == 0 ? "" : ": ") + ex.ToString() + "\n";
            // The exception's Source goes in the file name slot in place of a fixed name.
            RENLAREXLogString_printWithParams(
                (UInt32)Renlarex.Config.Logger.Instance.GetPrintFormat(),
                2,
                0,
                ex.Source,
                0,
                new System.Diagnostics.StackTrace().GetFrame(1).GetMethod().Name,
                message,
                (UInt32)message.Length + 1);
        }
    }
}
