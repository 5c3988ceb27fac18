/*
 * Describes where a stored document sits, through a code and subcode for its parent, and what kind
 * it is, through a type and subtype. It gives this value semantics: Clone goes through the copy
 * constructor, Equals and GetHashCode cover all four strings, and ToString is handed to a shared
 * support instance. All four members default to an empty string rather than null.
 */
namespace DradeZa.Feed.ServiceContract
{

    using System;

    using Omg.Types;

    using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

    public class BaseBinaryReference : IDataTransportType,
    System.ICloneable, System.IEquatable<BaseBinaryReference>
    {

        /// <summary>
        /// Document Code.
        /// Parent info of a document.
        /// i.e. Records, Country, AthleteBios, TeamBios,...
        /// </summary>
        [Bound(40L)]
        public string DocumentCode { get; set; } = string.Empty;

        /// <summary>
        /// Document subcode.
        /// Parent info of a document.
        /// i.e. Record id, Country nf, AthleteBio PID, TeamBio Id
        /// </summary>
        [Bound(20L)]
        public string DocumentSubcode { get; set; } = string.Empty;

        /// <summary>
        /// Document type.
        /// i.e. IMAGE
        /// </summary>
        [Bound(20L)]
        public string DocumentType { get; set; } = string.Empty;

        /// <summary>
        /// Document Subtype.
        /// i.e GIF, PNG, TXT, XML, PDF, ...
        /// </summary>
        [Bound(20L)]
        public string DocumentSubtype { get; set; } = string.Empty;


        public BaseBinaryReference() { }

        /// <summary>
        /// Stores the arguments as given. Equals calls instance Equals on each of these strings, so
        /// callers are expected to pass non-null values.
        /// </summary>
        public BaseBinaryReference(
        string DocumentCode, 
        string DocumentSubcode, 
        string DocumentType, 
        string DocumentSubtype
        )
        {
            this.DocumentCode = DocumentCode;
            this.DocumentSubcode = DocumentSubcode;
            this.DocumentType = DocumentType;
            this.DocumentSubtype = DocumentSubtype;
        }

        public BaseBinaryReference(BaseBinaryReference other)
        {
            // With a null source the new object keeps all four empty strings.
            if (other == null) {
                return;
            }
            DocumentCode = other.DocumentCode;
            DocumentSubcode = other.DocumentSubcode;
            DocumentType = other.DocumentType;
            DocumentSubtype = other.DocumentSubtype;
        }

        public object Clone()
        {
            return new BaseBinaryReference(this);
        }

        /// <summary>
        /// The hash covers the same four strings that Equals checks, so two objects that compare
        /// equal always yield the same hash.
        /// </summary>
        public override int GetHashCode()
        {
            System.HashCode hashCode = new System.HashCode();
            hashCode.Add(DocumentCode);
            hashCode.Add(DocumentSubcode);
            hashCode.Add(DocumentType);
            hashCode.Add(DocumentSubtype);
            return hashCode.ToHashCode();
        }

        public bool Equals(BaseBinaryReference other)
        {
            if (other == null) {
                return false;
            }
            if (ReferenceEquals(this, other)) {
                return true;
            }
            // The comparisons are ordinal and case-sensitive, since string.Equals is used without
            // a comparer; a subtype of "PNG" does not match "png".
            if (DocumentCode.Equals(other.DocumentCode)) {
                if (DocumentSubcode.Equals(other.DocumentSubcode)) {
                    if (DocumentType.Equals(other.DocumentType)) {
                        return DocumentSubtype.Equals(other.DocumentSubtype);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Any object that is not a BaseBinaryReference becomes null through the as cast and
        /// therefore compares unequal.
        /// </summary>
        public override bool Equals(object obj) {
            return Equals(obj as BaseBinaryReference);
        }

        public override string ToString() {
            return BaseBinaryReferenceSupport.Instance.ToString(this);
        }
    } // class BaseBinaryReference
} // namespace DradeZa.Feed.ServiceContract
