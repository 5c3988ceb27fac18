/*
 * Holds the mutable builder for MulticastMapping and the immutable value naming a library and a
 * function within it. The builder can start from an existing mapping by copying its three values,
 * lets callers change them, and Build passes the builder itself to the MulticastMapping
 * constructor. MulticastMappingFunction copies its two strings to and from the native
 * DDS_TransportMulticastMappingFunction_t struct.
 */
using Renlarex.Debug;
using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Utility;
using System;
using static Renlarex.Debug.ConnextDebug;
using static Renlarex.Dds.NativeInterface.DdsTypesUtility;
using static Renlarex.Dds.NativeInterface.Generated.NativeMethods;

namespace Renlarex.Dds.Core.Policy
{
    /// <summary>
    /// A builder for <see cref="MulticastMapping"/> instances.
    /// </summary>
    public sealed class MulticastMappingBuilder
    {
        /// <summary>
        /// Leaves both strings null and MappingFunction at its default struct value until the
        /// caller sets them.
        /// </summary>
        internal MulticastMappingBuilder()
        {
        }


        /// <summary>
        /// Create a builder populated with the values of existing
        /// <see cref="MulticastMapping"/> data.
        /// </summary>
        /// <param name="data">
        /// Data to initialize the builder.
        /// </param>
        public MulticastMappingBuilder(MulticastMapping data)
        {
            Addresses = data.Addresses;
            TopicExpression = data.TopicExpression;
            // MappingFunction is a struct, so this copies the value rather than sharing it.
            MappingFunction = data.MappingFunction;
        }


        public string Addresses { get; set; }

        public string TopicExpression { get; set; }

        public MulticastMappingFunction MappingFunction { get; set; }


        /// <summary>
        /// Create a <see cref="MulticastMapping"/> instance with the
        /// current state of the builder.
        /// </summary>
        /// <returns>
        /// The new <see cref="MulticastMapping"/>.
        /// </returns>
        public MulticastMapping Build()
        {
            // The constructor receives the builder itself and reads whatever the properties hold
            // at this call.
            return new MulticastMapping(this);
        }
    }


    public readonly struct MulticastMappingFunction : IEquatable<MulticastMappingFunction>
    {
        public string Dll { get; }

        public string FunctionName { get; }


        public MulticastMappingFunction(string dll, string functionName)
        {
            string dllNonNull = (dll).NotNull();
            string functionNameNonNull = (functionName).NotNull();
            Dll = dllNonNull;
            FunctionName = functionNameNonNull;
        }


        internal MulticastMappingFunction(
            ref NativeInterface.Generated.DDS_TransportMulticastMappingFunction_t native)
        {
            unsafe
            {
                // Converts both native strings into managed strings.
                Dll = StringHelper.FromNative(native.dll);
                FunctionName = StringHelper.FromNative(native.function_name);
            }
        }


        internal void ToNative(ref NativeInterface.Generated.DDS_TransportMulticastMappingFunction_t native)
        {
            unsafe
            {
                // Writes each managed string into the matching string field of the caller's native
                // struct.
                StringHelper.ToNative(Dll, ref native.dll);
                StringHelper.ToNative(FunctionName, ref native.function_name);
            }
        }


        /// <summary>
        /// Hashes the same two fields that Equals compares, so equal values give equal hash codes.
        /// </summary>
        public override int GetHashCode()
        {
            HashCode hash = new HashCode();
            hash.Add(Dll);
            hash.Add(FunctionName);
            return hash.ToHashCode();
        }


        /// <summary>
        /// String == is ordinal and case-sensitive, so "a.dll" and "A.dll" count as different.
        /// </summary>
        public bool Equals(MulticastMappingFunction other)
        {
            return Dll == other.Dll
                && FunctionName == other.FunctionName;
        }
    }
}
