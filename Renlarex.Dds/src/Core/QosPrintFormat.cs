using Renlarex.Dds.NativeInterface.Helpers;
using System;
using Native = Renlarex.Dds.NativeInterface.Generated;

namespace Renlarex.Dds.Core
{
    /// <summary>
    /// Contains formatting options used by logging and debugging methods
    /// involving <see cref="Builtin.QosPolicy"/> instances.
    /// </summary>
    public sealed class QosPrintFormat : IEquatable<QosPrintFormat>
    {
        /// <summary>
        /// Gets or sets the current indentation level. Default: 0.
        /// </summary>
        public uint Indent { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether the Qos is printed as a standalone
        /// document. Default: false.
        /// </summary>
        public bool IsStandalone { get; set; } 
        /// <summary>
        /// Gets or sets a value indicating whether private Qos fields are printed.
        /// Default: false.
        /// </summary>
        public bool PrintPrivate { get; set; }  

        /// <summary>
        /// Indent is 0, and IsStandalone and PrintPrivate are false.
        /// </summary>
        public QosPrintFormat()
        {

        }

        public QosPrintFormat(uint indent, bool isStandalone, bool printPrivate)
        {
            Indent = indent;
            IsStandalone = isStandalone;
            PrintPrivate = printPrivate;
        }


        public override bool Equals(object other) => Equals(other as QosPrintFormat);

        /// <summary>
        /// A null argument gives false. All three properties must match.
        /// </summary>
        public bool Equals(QosPrintFormat other)
        {
            return other != null
                && (Indent.Equals(other.Indent))
                && (IsStandalone.Equals(other.IsStandalone))
                && (PrintPrivate.Equals(other.PrintPrivate));
        }

        /// <summary>
        /// The properties are settable, so the hash changes if an instance is mutated while stored
        /// in a hashed collection.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(Indent, IsStandalone, PrintPrivate);
        }
        public override string ToString()
        {
            return $"[Indent = {Indent}, IsStandalone = {IsStandalone}, PrintPrivate = {PrintPrivate}]";
        }

        /// <summary>
        /// Every field of the out struct is assigned. The two flags pass through
        /// GlobalHelpers.ToNative to reach their native form.
        /// </summary>
        internal void ToNative(out Native.DDS_QosPrintFormat native)
        {
            native.indent = Indent;
            native.is_standalone = GlobalHelpers.ToNative(IsStandalone);
            native.print_private = GlobalHelpers.ToNative(PrintPrivate);
        }
    }
}
