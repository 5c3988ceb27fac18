using System;
using System.Runtime.Serialization;

namespace DradeZa.Calvilia.Distributed.Monitoring.Interface.Configuration {
    /// <summary>
    /// Pair of quantile and epsilon
    /// </summary>
    [DataContract]
    public struct QuantileEpsilonPair : IEquatable<QuantileEpsilonPair> {
        /// <summary>
        /// Initializes a new instance of the <see cref="QuantileEpsilonPair"/> struct.
        /// </summary>
        /// <param name="quantile">Quantile</param>
        /// <param name="epsilon">Epsilon</param>
        public QuantileEpsilonPair(double quantile, double epsilon) {
            Quantile = quantile;
            Epsilon = epsilon;
        }

        /// <summary>
        /// Gets or sets the quantile.
        /// </summary>
        [DataMember]
        public double Quantile { get; set; }

        /// <summary>
        /// Gets or sets the epsilon.
        /// </summary>
        [DataMember]
        public double Epsilon { get; set; }

        /// <summary>
        /// Check for equality.
        /// </summary>
        /// <param name="obj"> Object </param>
        /// <returns> True if equals, false otherwise. </returns>
        public override bool Equals(object obj) {
            if (obj is QuantileEpsilonPair) {
                var other = (QuantileEpsilonPair) obj;
                return this.Equals(other);
            }

            // Null and values of any other type land here.
            return false;
        }

        /// <inheritdoc />
        public bool Equals(QuantileEpsilonPair other) {
            // Compared with ==, so a pair holding NaN in either field never equals any pair,
            // itself included.
            return this.Quantile == other.Quantile && this.Epsilon == other.Epsilon;
        }

        /// <summary>
        /// Get hash code.
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode() {
            // The multiplications overflow by design; unchecked keeps them wrapping even where
            // overflow checks are on.
            unchecked {
                var hashCode = 39120833;
                // Hashes both fields Equals compares, so equal pairs hash alike. Changing a
                // property after use as a dictionary key loses the entry.
                hashCode = (hashCode * -1521134295) + this.Quantile.GetHashCode();
                return (hashCode * -1521134295) + this.Epsilon.GetHashCode();
            }
        }

        /// <summary>
        /// Equals operator.
        /// </summary>
        /// <param name="left"> Left operand </param>
        /// <param name="right"> Right operand </param>
        /// <returns> True if equal, false otherwise. </returns>
        public static bool operator == (QuantileEpsilonPair left, QuantileEpsilonPair right) {
            return left.Equals(right);
        }

        /// <summary>
        /// Not equals operator.
        /// </summary>
        /// <param name="left"> Left operand </param>
        /// <param name="right"> Right operand </param>
        /// <returns> True if not equal, false otherwise. </returns>
        public static bool operator != (QuantileEpsilonPair left, QuantileEpsilonPair right) {
            // Defined through == so the two operators never disagree.
            return !(left == right);
        }
    }
}
