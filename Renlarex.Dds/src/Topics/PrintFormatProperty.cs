using System;
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.Topics
{
    /// <summary>
    /// A property that controls printing of various data.
    /// </summary>
	public class PrintFormatProperty : IEquatable<PrintFormatProperty>
    {
        /// <summary>
        /// The format to print text.
        /// </summary>
        public PrintFormatKind Kind { get; set; }
        /// <summary>
        /// Whether to insert line feeds to enhance readability.
        /// </summary>
        public bool PrettyPrint { get; set; } = true;
        /// <summary>
        /// Whether enums will be printed as an Int32 after the member name.
        /// </summary>
        public bool EnumAsInt { get; set; } = false;

        /// <summary>
        /// Include the type name of the printed root element.
        /// </summary>
        public bool IncludeRootElements { get; set; } = true;

        internal void ToNative(ref DDS_PrintFormatProperty native)
        {
            // The cast keeps the numeric value, so each PrintFormatKind member must have the same
            // value as its DDS_PrintFormatKind counterpart.
            native.kind = (DDS_PrintFormatKind)Kind;
            native.pretty_print = PrettyPrint.ToNative();
            native.enum_as_int = EnumAsInt.ToNative();
            native.include_root_elements = IncludeRootElements.ToNative();
        }

        public override bool Equals(object other)
        {
            return Equals(other as PrintFormatProperty);
        }


        public override int GetHashCode()
        {
            // Hashes the same four properties that Equals compares, so a new property must be
            // added to both. All four have setters, so changing one after the object is used as a
            // dictionary key changes its hash.
            var hash = new System.HashCode();
            hash.Add(Kind);
            hash.Add(PrettyPrint);
            hash.Add(EnumAsInt);
            hash.Add(IncludeRootElements);
            return hash.ToHashCode();
        }

        public bool Equals(PrintFormatProperty other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return Kind == other.Kind &&
                   PrettyPrint == other.PrettyPrint &&
                   EnumAsInt == other.EnumAsInt &&
                   IncludeRootElements == other.IncludeRootElements;
        }
    }
}
