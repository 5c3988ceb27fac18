/*
 * Carries node type, name, line and position of an unrecognized XML node during deserialization.
 */
using System;

namespace DradeZa.Calvilia.OvrSpecific.OdfSerializer.ClientLib.Serialization
{
    public class WarningEventArgs : EventArgs
    {
        public string Type { get; set; }
        public string Name { get; set; }
        public int Line { get; set; }
        public int Position { get; set; }
    }
}
