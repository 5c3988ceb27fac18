/*
 * Pairs a code with its description as a value object. Clone uses the copy constructor, Equals and
 * GetHashCode cover both strings, and ToString is delegated to a shared support instance.
 */
namespace DradeZa.Feed.ServiceContract
{

    using System;

    using Omg.Types;

    using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

    public class BaseCodeDescription : IDataTransportType,
    System.ICloneable, System.IEquatable<BaseCodeDescription>
    {

        /// <summary>
        /// Only Code carries the Key attribute, yet Equals and GetHashCode compare Description too.
        /// The same code with two different descriptions therefore gives unequal objects.
        /// </summary>
        [Key]
        [Bound(20L)]
        public string Code { get; set; } = string.Empty;

        /// <summary>
        /// Code description.
        /// </summary>
        [Bound(80L)]
        public string Description { get; set; } = string.Empty;


        public BaseCodeDescription() { }

        public BaseCodeDescription(
        string Code, 
        string Description
        )
        {
            this.Code = Code;
            this.Description = Description;
        }

        public BaseCodeDescription(BaseCodeDescription other)
        {
            // A null source leaves both strings empty.
            if (other == null) {
                return;
            }
            Code = other.Code;
            Description = other.Description;
        }

        public object Clone()
        {
            return new BaseCodeDescription(this);
        }

        public override int GetHashCode()
        {
            System.HashCode hashCode = new System.HashCode();
            hashCode.Add(Code);
            hashCode.Add(Description);
            return hashCode.ToHashCode();
        }

        public bool Equals(BaseCodeDescription other)
        {
            if (other == null) {
                return false;
            }
            if (ReferenceEquals(this, other)) {
                return true;
            }
            // Both strings are compared ordinally and case-sensitively with instance Equals, so
            // neither may be null. The Description check runs only after Code matches.
            if (Code.Equals(other.Code)) {
                return Description.Equals(other.Description);
            }
            return false;
        }

        public override bool Equals(object obj) {
            return Equals(obj as BaseCodeDescription);
        }

        public override string ToString() {
            return BaseCodeDescriptionSupport.Instance.ToString(this);
        }
    } // class BaseCodeDescription
} // namespace DradeZa.Feed.ServiceContract
