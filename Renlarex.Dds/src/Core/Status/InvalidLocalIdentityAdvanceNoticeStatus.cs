/*
 * Converts the expiration time from the native invalid-local-identity advance notice status with
 * FromNative, and compares instances by that single time value.
 */
using Renlarex.Dds.NativeInterface.Helpers;
using System;

namespace Renlarex.Dds.Core.Status {
    public sealed class InvalidLocalIdentityAdvanceNoticeStatus
        : IEquatable<InvalidLocalIdentityAdvanceNoticeStatus> {

        /// <summary>
        /// The constructor below always assigns this property, so the initializer only sets a value
        /// that is then overwritten.
        /// </summary>
        public Omg.Dds.Core.Time ExpirationTime { get; } = Omg.Dds.Core.Time.Invalid;

        internal InvalidLocalIdentityAdvanceNoticeStatus(
             ref NativeInterface.Generated.DDS_InvalidLocalIdentityAdvanceNoticeStatus native) {
            ExpirationTime = native.expiration_time.FromNative();
        }

        public override bool Equals(object other) {
            return Equals(other as InvalidLocalIdentityAdvanceNoticeStatus);
        }

        public override int GetHashCode() {
            HashCode hash = new HashCode();
            hash.Add(ExpirationTime);
            return hash.ToHashCode();
        }

        /// <summary>
        /// Returns false for null; otherwise the result depends only on ExpirationTime.Equals.
        /// </summary>
        public bool Equals(InvalidLocalIdentityAdvanceNoticeStatus other) {
            if (other == null) {
                return false;
            }
            if (object.ReferenceEquals(this, other)) return true;

            return ExpirationTime.Equals(other.ExpirationTime);
        }

        /// <summary>
        /// Prints the full state, because the type has only the one property.
        /// </summary>
        public override string ToString() {
            return $"[ExpirationTime = {ExpirationTime}]";
        }
    }
}
