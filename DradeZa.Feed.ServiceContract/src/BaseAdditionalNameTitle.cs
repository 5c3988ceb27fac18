/*
 * Holds one alternative name record, made of a code and up to three name forms, and gives it value
 * semantics. A copy constructor backs Clone, Equals and GetHashCode compare the fields one by one,
 * and text output is handed to a shared support instance. Code and Name start as empty strings,
 * while ShortName and LongName start as null.
 */
namespace DradeZa.Feed.ServiceContract
{

    using System;

    using Omg.Types;

    using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

    /// <summary>
    /// Additional name for athletes.
    /// </summary>
    public class BaseAdditionalNameTitle : IDataTransportType,
    System.ICloneable, System.IEquatable<BaseAdditionalNameTitle>
    {

        [Bound(40L)]
        public string Code { get; set; } = string.Empty;

        [Optional]
        [Bound(200L)]
        public string ShortName { get; set; }

        [Bound(200L)]
        public string Name { get; set; } = string.Empty;

        [Optional]
        [Bound(200L)]
        public string LongName { get; set; }


        public BaseAdditionalNameTitle() { }

        public BaseAdditionalNameTitle(
        string Code, 
        string ShortName, 
        string Name, 
        string LongName
        )
        {
            this.Code = Code;
            this.ShortName = ShortName;
            this.Name = Name;
            this.LongName = LongName;
        }

        public BaseAdditionalNameTitle(BaseAdditionalNameTitle other)
        {
            // A null source returns early, so the copy keeps the defaults: empty Code and Name,
            // and null ShortName and LongName.
            if (other == null) {
                return;
            }
            Code = other.Code;
            ShortName = other.ShortName;
            Name = other.Name;
            LongName = other.LongName;
        }

        public object Clone()
        {
            return new BaseAdditionalNameTitle(this);
        }

        /// <summary>
        /// The hash covers the same four members that Equals compares, so equal objects hash alike;
        /// HashCode.Add uses zero for a null optional name.
        /// </summary>
        public override int GetHashCode()
        {
            System.HashCode hashCode = new System.HashCode();
            hashCode.Add(Code);
            hashCode.Add(ShortName);
            hashCode.Add(Name);
            hashCode.Add(LongName);
            return hashCode.ToHashCode();
        }

        public bool Equals(BaseAdditionalNameTitle other)
        {
            if (other == null) {
                return false;
            }
            if (ReferenceEquals(this, other)) {
                return true;
            }
            // Code and Name use instance Equals and so must not be null here. The optional names
            // go through object.Equals, which counts two nulls as equal and a null against any
            // string as unequal.
            if (Code.Equals(other.Code)) {
                if (object.Equals(ShortName, other.ShortName)) {
                    if (Name.Equals(other.Name)) {
                        return object.Equals(LongName, other.LongName);
                    }
                }
            }
            return false;
        }

        public override bool Equals(object obj) {
            return Equals(obj as BaseAdditionalNameTitle);
        }

        public override string ToString() {
            return BaseAdditionalNameTitleSupport.Instance.ToString(this);
        }
    } // class BaseAdditionalNameTitle
} // namespace DradeZa.Feed.ServiceContract
