using System;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.Core
{
  /// <summary>
  /// A vendor identifier.
  /// </summary>
  public readonly struct VendorId : IEquatable<VendorId>
  {
    /// <summary>
    /// The identifier value.
    /// </summary>
    public short Value { get; }
    /// <summary>
    /// The default vendor id (0).
    /// </summary>
    public static VendorId Default => new VendorId(0);

    /// <summary>
    /// Creates a vendor id from its value.
    /// </summary>
    public VendorId(short value)
    {
      Value = value;
    }

    /// <summary>
    /// Reads only the vendor id field of the native struct.
    /// </summary>
    internal VendorId(ref DDS_VendorId_t native)
    {
      Value = native.vendorId;
    }

    /// <summary>
    /// Writes only the vendor id field, leaving the rest of the native struct as it was.
    /// </summary>
    internal void ToNative(ref DDS_VendorId_t native)
    {
      native.vendorId = Value;
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
      // Hashes only Value, matching Equals, so equal ids share a hash code.
      var hash = new HashCode();
      hash.Add(Value);
      return hash.ToHashCode();
    }

    /// <inheritdoc />
    public bool Equals(VendorId other) => Value == other.Value;
  }
}
