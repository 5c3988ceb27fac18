/*
 * Models a jury decision for XML serialization. The subtitle, summary, details and issuer are
 * child elements, and the decision reuses OffComSignedByJuryDecissionType for its signers and
 * OffComExtendedCommType for its extended communications. Optional values use a hidden value plus
 * a Specified flag. The issued time is exposed as a formatted string attribute, and the three
 * YesNoType values as nullable properties that set or clear the flag. XmlSerializer writes the
 * underscore properties only while their flag is true.
 */
namespace DradeZa.Feed.Extensions.Odf.Dalvatix.Model
{
    [global::System.SerializableAttribute()]
    [global::System.Xml.Serialization.XmlTypeAttribute(TypeName="offComJuryDecisionType")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    public class OffComJuryDecisionType
    {
        private string subtitleField;

        private string summaryField;

        private string detailsField;

        private string issuedByField;

        /// <summary>
        /// Null until assigned. Each signer is written as a repeated SignedBy element directly
        /// inside the decision.
        /// </summary>
        private global::System.Collections.ObjectModel.Collection<OffComSignedByJuryDecissionType> signedByField;

        /// <summary>
        /// Null until assigned. Unlike SignedBy, these entries are grouped under a single
        /// ExtendedComms wrapper element.
        /// </summary>
        private global::System.Collections.ObjectModel.Collection<OffComExtendedCommType> extendedCommsField;

        /// <summary>
        /// Kept as text; nothing here parses it as a number.
        /// </summary>
        private string itemNumField;

        private global::System.DateTimeOffset issuedTimeField;

        private bool issuedTimeFieldSpecified;

        /// <summary>
        /// Each YesNoType field below is paired with a Specified flag, and the flag alone decides
        /// whether its attribute exists in the output.
        /// </summary>
        private YesNoType affectsSCHField;

        private bool affectsSCHFieldSpecified;

        private YesNoType affectsRESField;

        private bool affectsRESFieldSpecified;

        private YesNoType affectsOTHField;

        private bool affectsOTHFieldSpecified;

        private string unitField;

#region Properties
        public string Subtitle {
            get {
                return this.subtitleField;
            }
            set {
                this.subtitleField = value;
            }
        }

        public string Summary {
            get {
                return this.summaryField;
            }
            set {
                this.summaryField = value;
            }
        }

        public string Details {
            get {
                return this.detailsField;
            }
            set {
                this.detailsField = value;
            }
        }

        public string IssuedBy {
            get {
                return this.issuedByField;
            }
            set {
                this.issuedByField = value;
            }
        }

        [global::System.Xml.Serialization.XmlElementAttribute("SignedBy")]
        public global::System.Collections.ObjectModel.Collection<OffComSignedByJuryDecissionType> SignedBy {
            get {
                return this.signedByField;
            }
            set {
                this.signedByField = value;
            }
        }

        /// <summary>
        /// XmlArrayItem produces a wrapper element named after the property, ExtendedComms, that
        /// holds one ExtendedComm element per entry.
        /// </summary>
        [global::System.Xml.Serialization.XmlArrayItemAttribute("ExtendedComm", IsNullable=false)]
        public global::System.Collections.ObjectModel.Collection<OffComExtendedCommType> ExtendedComms {
            get {
                return this.extendedCommsField;
            }
            set {
                this.extendedCommsField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string ItemNum {
            get {
                return this.itemNumField;
            }
            set {
                this.itemNumField = value;
            }
        }

        /// <summary>
        /// The raw issued time, ignored by XmlSerializer. Set _IssuedTimeSpecified as well, or
        /// IssuedTime stays null and no attribute is written.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public global::System.DateTimeOffset _IssuedTime {
            get {
                return this.issuedTimeField;
            }
            set {
                this.issuedTimeField = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public bool _IssuedTimeSpecified {
            get {
                return this.issuedTimeFieldSpecified;
            }
            set {
                this.issuedTimeFieldSpecified = value;
            }
        }

        /// <summary>
        /// Written as the AffectsSCH attribute. XmlSerializer pairs it by name with
        /// _AffectsSCHSpecified, so the attribute is written only while that flag is true, and
        /// reading the attribute sets the flag.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute(AttributeName="AffectsSCH")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public YesNoType _AffectsSCH {
            get {
                return this.affectsSCHField;
            }
            set {
                this.affectsSCHField = value;
            }
        }

        /// <summary>
        /// Cleared when AffectsSCH is set to null; the stored value itself is not reset.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public bool _AffectsSCHSpecified {
            get {
                return this.affectsSCHFieldSpecified;
            }
            set {
                this.affectsSCHFieldSpecified = value;
            }
        }

        /// <summary>
        /// Paired like _AffectsSCH, with _AffectsRESSpecified as its flag.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute(AttributeName="AffectsRES")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public YesNoType _AffectsRES {
            get {
                return this.affectsRESField;
            }
            set {
                this.affectsRESField = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public bool _AffectsRESSpecified {
            get {
                return this.affectsRESFieldSpecified;
            }
            set {
                this.affectsRESFieldSpecified = value;
            }
        }

        /// <summary>
        /// Paired like _AffectsSCH, with _AffectsOTHSpecified as its flag.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute(AttributeName="AffectsOTH")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public YesNoType _AffectsOTH {
            get {
                return this.affectsOTHField;
            }
            set {
                this.affectsOTHField = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public bool _AffectsOTHSpecified {
            get {
                return this.affectsOTHFieldSpecified;
            }
            set {
                this.affectsOTHFieldSpecified = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Unit {
            get {
                return this.unitField;
            }
            set {
                this.unitField = value;
            }
        }

        /// <summary>
        /// Formatted and parsed like the protest times. Output has whole seconds and an offset such
        /// as +01:00, the getter returns null when the time is unset so no attribute is written,
        /// and a Parse failure on read propagates with the flag already set to true.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute(AttributeName="IssuedTime")]
        public string IssuedTime {
            get {
                if (this.issuedTimeFieldSpecified) {
                    return this.issuedTimeField.ToString("yyyy-MM-ddTHH:mm:sszzz");
                } else {
                    return null;
                }
            }
            set {
                this.issuedTimeFieldSpecified = (value != null);
                if ((value != null)) {
                    this.issuedTimeField = global::System.DateTimeOffset.Parse(value);
                }
            }
        }

        /// <summary>
        /// A nullable view for callers. Assigning a value sets the field and the flag together,
        /// while assigning null only clears the flag. XmlIgnore keeps this property out of XML
        /// because _AffectsSCH carries the attribute.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public global::System.Nullable<YesNoType> AffectsSCH {
            get {
                if (this.affectsSCHFieldSpecified) {
                    return new global::System.Nullable<YesNoType>(this.affectsSCHField);
                } else {
                    return null;
                }
            }
            set {
                if ((value != null)) {
                    this.affectsSCHFieldSpecified = true;
                    this.affectsSCHField = value.Value;
                } else {
                    this.affectsSCHFieldSpecified = false;
                }
            }
        }

        /// <summary>
        /// The same nullable view over the RES pair. After a null is assigned, _AffectsRES still
        /// returns the last value that was set.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public global::System.Nullable<YesNoType> AffectsRES {
            get {
                if (this.affectsRESFieldSpecified) {
                    return new global::System.Nullable<YesNoType>(this.affectsRESField);
                } else {
                    return null;
                }
            }
            set {
                if ((value != null)) {
                    this.affectsRESFieldSpecified = true;
                    this.affectsRESField = value.Value;
                } else {
                    this.affectsRESFieldSpecified = false;
                }
            }
        }

        /// <summary>
        /// The same nullable view over the OTH pair, with the same null behaviour.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public global::System.Nullable<YesNoType> AffectsOTH {
            get {
                if (this.affectsOTHFieldSpecified) {
                    return new global::System.Nullable<YesNoType>(this.affectsOTHField);
                } else {
                    return null;
                }
            }
            set {
                if ((value != null)) {
                    this.affectsOTHFieldSpecified = true;
                    this.affectsOTHField = value.Value;
                } else {
                    this.affectsOTHFieldSpecified = false;
                }
            }
        }
#endregion

#region ShouldSerialize methods

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeSignedBy() {
            return (this.SignedBy!= null)
                && (this.SignedBy.Count > 0);
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeExtendedComms() {
            return (this.ExtendedComms!= null)
                && (this.ExtendedComms.Count > 0);
        }
#endregion

    }
}
