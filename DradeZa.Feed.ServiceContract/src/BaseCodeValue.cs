/*
 * Pairs a code with a value string as a value object. Its copy constructor backs Clone, its Equals
 * and hash cover both strings, and its ToString defers to a shared support instance.
 */
namespace DradeZa.Feed.ServiceContract
{

    using System;

    using Omg.Types;

    using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

    public class BaseCodeValue : IDataTransportType,
    System.ICloneable, System.IEquatable<BaseCodeValue>
    {

        /// <summary>
        /// Code carries the Key attribute, yet equality also requires Value to match: "A"/"1" and
        /// "A"/"2" are different objects.
        /// </summary>
        [Key]
        [Bound(20L)]
        public string Code { get; set; } = string.Empty;

        [Bound(80L)]
        public string Value { get; set; } = string.Empty;


        public BaseCodeValue() { }

        public BaseCodeValue(
        string Code, 
        string Value
        )
        {
            this.Code = Code;
            this.Value = Value;
        }

        public BaseCodeValue(BaseCodeValue other)
        {
            // A null source leaves Code and Value as empty strings.
            if (other == null) {
                return;
            }
            Code = other.Code;
            Value = other.Value;
        }

        public object Clone()
        {
            return new BaseCodeValue(this);
        }

        public override int GetHashCode()
        {
            System.HashCode hashCode = new System.HashCode();
            hashCode.Add(Code);
            hashCode.Add(Value);
            return hashCode.ToHashCode();
        }

        public bool Equals(BaseCodeValue other)
        {
            if (other == null) {
                return false;
            }
            if (ReferenceEquals(this, other)) {
                return true;
            }
            // Instance Equals makes the comparison ordinal and case-sensitive, and it needs Code
            // and Value to be non-null.
            if (Code.Equals(other.Code)) {
                return Value.Equals(other.Value);
            }
            return false;
        }

        public override bool Equals(object obj) {
            return Equals(obj as BaseCodeValue);
        }

        public override string ToString() {
            return BaseCodeValueSupport.Instance.ToString(this);
        }
    } // class BaseCodeValue
} // namespace DradeZa.Feed.ServiceContract
