/*
 * Models a protest and the people attached to it, for XML serialization. In OffComProtestType the
 * text parts become child elements, and the status, parties, rule and unit become attributes. It
 * owns a list of OffComJuryType members and one OffComSignedByType signer. Each of its three
 * timestamps is held as a DateTimeOffset plus a Specified flag, and a string property carrying the
 * attribute name converts between the two, so a time is written only once it is set.
 * OffComSignedByJuryDecissionType and OffComExtendedCommType are the entries that
 * OffComJuryDecisionType lists as SignedBy and ExtendedComms.
 */
using System.Collections.ObjectModel;
using System.Xml;
using System.Xml.Serialization;

namespace DradeZa.Feed.Extensions.Odf.Dalvatix.Model
{
    /// <summary>
    /// A signer of a jury decision, with a person code, names, a function and an Order attribute.
    /// Unlike OffComSignedByType, it carries Order.
    /// </summary>
    [global::System.SerializableAttribute()]
    [global::System.Xml.Serialization.XmlTypeAttribute(TypeName="offComSignedByJuryDecissionType")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    public class OffComSignedByJuryDecissionType
    {
        private string codeField;

        private string familyNameField;

        private string givenNameField;

        private string functionField;

        private string orderField;

#region Properties
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string FamilyName {
            get {
                return this.familyNameField;
            }
            set {
                this.familyNameField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string GivenName {
            get {
                return this.givenNameField;
            }
            set {
                this.givenNameField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Function {
            get {
                return this.functionField;
            }
            set {
                this.functionField = value;
            }
        }

        /// <summary>
        /// A string typed as xs:integer, so the numeric text is written and read back as it stands,
        /// without being bound to the int range.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string Order {
            get {
                return this.orderField;
            }
            set {
                this.orderField = value;
            }
        }
#endregion

    }
    
    /// <summary>
    /// One extended communication entry, with Type, Code, Pos and Value attributes and optional
    /// Extension children. All four attributes are strings, so nothing here parses or checks Pos or
    /// Value.
    /// </summary>
    [global::System.SerializableAttribute()]
    [global::System.Xml.Serialization.XmlTypeAttribute(TypeName="offComExtendedCommType")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    public class OffComExtendedCommType
    {
        private global::System.Collections.ObjectModel.Collection<ExtensionType> extensionField;

        private string typeField;

        private string codeField;

        private string posField;

        private string valueField;

#region Properties
        /// <summary>
        /// Items appear as repeated Extension elements inside this element. The field stays null,
        /// meaning no extensions, until a Collection is assigned.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute("Extension")]
        public global::System.Collections.ObjectModel.Collection<ExtensionType> Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Pos {
            get {
                return this.posField;
            }
            set {
                this.posField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
#endregion

#region ShouldSerialize methods

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeExtension() {
            return (this.Extension!= null)
                && (this.Extension.Count > 0);
        }
#endregion

    }
    
    /// <summary>
    /// Properties with no XML mapping attribute, from Type through SignedBy, default to child
    /// elements named after the property. Null strings among them are not written.
    /// </summary>
    [global::System.SerializableAttribute()]
    [global::System.Xml.Serialization.XmlTypeAttribute(TypeName="offComProtestType")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    public class OffComProtestType
    {
        private string typeField;

        private string detailsField;

        private string decisionShortField;

        private string decisionLongField;

        private string descriptionField;

        private string factsFoundField;

        private string conclusionField;

        /// <summary>
        /// Null until assigned. Each member is written as a Jury element directly inside the
        /// protest.
        /// </summary>
        private global::System.Collections.ObjectModel.Collection<OffComJuryType> juryField;

        /// <summary>
        /// A single signer element, omitted when null, whereas the jury list above can hold many.
        /// </summary>
        private OffComSignedByType signedByField;

        /// <summary>
        /// Status and Procedure are string attributes, so nothing here restricts their allowed
        /// values.
        /// </summary>
        private string statusField;

        private string procedureField;

        /// <summary>
        /// Each DateTimeOffset below is paired with a bool that records whether it has been set.
        /// The string properties HearingTime, DecisionTime and Informed read and write each pair,
        /// while the underscore properties expose the raw parts and are ignored by XML.
        /// </summary>
        private global::System.DateTimeOffset hearingTimeField;

        private bool hearingTimeFieldSpecified;

        private global::System.DateTimeOffset decisionTimeField;

        private bool decisionTimeFieldSpecified;

        private global::System.DateTimeOffset informedField;

        private bool informedFieldSpecified;

        /// <summary>
        /// Initiator, Respondent and Witness each hold one string attribute value.
        /// </summary>
        private string initiatorField;

        private string respondentField;

        private string witnessField;

        /// <summary>
        /// YesNoType is a value type, because it is wrapped in Nullable elsewhere, and this field
        /// has no Specified flag. Interpreter is therefore always written, with the type's default
        /// value when never assigned.
        /// </summary>
        private YesNoType interpreterField;

        private string ruleField;

        private string unitField;

#region Properties
        /// <summary>
        /// Written as a child element named Type, since it has no attribute mapping.
        /// </summary>
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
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

        public string DecisionShort {
            get {
                return this.decisionShortField;
            }
            set {
                this.decisionShortField = value;
            }
        }

        public string DecisionLong {
            get {
                return this.decisionLongField;
            }
            set {
                this.decisionLongField = value;
            }
        }

        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }

        public string FactsFound {
            get {
                return this.factsFoundField;
            }
            set {
                this.factsFoundField = value;
            }
        }

        public string Conclusion {
            get {
                return this.conclusionField;
            }
            set {
                this.conclusionField = value;
            }
        }

        /// <summary>
        /// XmlElement on a collection lists each juror as a sibling Jury element, with no wrapper
        /// element.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute("Jury")]
        public global::System.Collections.ObjectModel.Collection<OffComJuryType> Jury {
            get {
                return this.juryField;
            }
            set {
                this.juryField = value;
            }
        }

        public OffComSignedByType SignedBy {
            get {
                return this.signedByField;
            }
            set {
                this.signedByField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Procedure {
            get {
                return this.procedureField;
            }
            set {
                this.procedureField = value;
            }
        }

        /// <summary>
        /// The raw value behind HearingTime, ignored by XmlSerializer. Setting it alone does not
        /// mark it present: _HearingTimeSpecified must also be set to true, or HearingTime stays
        /// null and nothing is written.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public global::System.DateTimeOffset _HearingTime {
            get {
                return this.hearingTimeField;
            }
            set {
                this.hearingTimeField = value;
            }
        }

        /// <summary>
        /// The presence flag that HearingTime's getter checks. It can be false while _HearingTime
        /// still holds an older value.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public bool _HearingTimeSpecified {
            get {
                return this.hearingTimeFieldSpecified;
            }
            set {
                this.hearingTimeFieldSpecified = value;
            }
        }

        /// <summary>
        /// Paired like _HearingTime: set _DecisionTimeSpecified as well, or DecisionTime reads as
        /// absent.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public global::System.DateTimeOffset _DecisionTime {
            get {
                return this.decisionTimeField;
            }
            set {
                this.decisionTimeField = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public bool _DecisionTimeSpecified {
            get {
                return this.decisionTimeFieldSpecified;
            }
            set {
                this.decisionTimeFieldSpecified = value;
            }
        }

        /// <summary>
        /// Paired like the other times: _InformedSpecified decides whether Informed appears in the
        /// output.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public global::System.DateTimeOffset _Informed {
            get {
                return this.informedField;
            }
            set {
                this.informedField = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public bool _InformedSpecified {
            get {
                return this.informedFieldSpecified;
            }
            set {
                this.informedFieldSpecified = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Initiator {
            get {
                return this.initiatorField;
            }
            set {
                this.initiatorField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Respondent {
            get {
                return this.respondentField;
            }
            set {
                this.respondentField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Witness {
            get {
                return this.witnessField;
            }
            set {
                this.witnessField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public YesNoType Interpreter {
            get {
                return this.interpreterField;
            }
            set {
                this.interpreterField = value;
            }
        }

        /// <summary>
        /// Rule and Unit are free-text attributes; nothing here validates them.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Rule {
            get {
                return this.ruleField;
            }
            set {
                this.ruleField = value;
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
        /// The attribute text for the hearing time, built from the hidden field and its flag. When
        /// the getter returns null, XmlSerializer skips the attribute entirely.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute(AttributeName="HearingTime")]
        public string HearingTime {
            get {
                if (this.hearingTimeFieldSpecified) {
                    // Formats to whole seconds followed by the offset. A time of 14:05:09.750 at
                    // offset +02:00 ends in 14:05:09+02:00, so fractions of a second are dropped
                    // on output and lost on a round trip.
                    return this.hearingTimeField.ToString("yyyy-MM-ddTHH:mm:sszzz");
                } else {
                    return null;
                }
            }
            set {
                // Assigning null only clears the flag and leaves the stored DateTimeOffset as it
                // was. The flag is set before parsing, so if Parse throws on unreadable text the
                // flag is already true and the field still holds its earlier value.
                this.hearingTimeFieldSpecified = (value != null);
                if ((value != null)) {
                    // If the text carries no offset, Parse applies the local offset of the machine
                    // running the code.
                    this.hearingTimeField = global::System.DateTimeOffset.Parse(value);
                }
            }
        }

        /// <summary>
        /// Converts the decision time pair in the same way as HearingTime, with the same format,
        /// null handling and parse order.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute(AttributeName="DecisionTime")]
        public string DecisionTime {
            get {
                if (this.decisionTimeFieldSpecified) {
                    return this.decisionTimeField.ToString("yyyy-MM-ddTHH:mm:sszzz");
                } else {
                    return null;
                }
            }
            set {
                this.decisionTimeFieldSpecified = (value != null);
                if ((value != null)) {
                    this.decisionTimeField = global::System.DateTimeOffset.Parse(value);
                }
            }
        }

        /// <summary>
        /// Converts the informed time pair in the same way as HearingTime.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute(AttributeName="Informed")]
        public string Informed {
            get {
                if (this.informedFieldSpecified) {
                    return this.informedField.ToString("yyyy-MM-ddTHH:mm:sszzz");
                } else {
                    return null;
                }
            }
            set {
                this.informedFieldSpecified = (value != null);
                if ((value != null)) {
                    this.informedField = global::System.DateTimeOffset.Parse(value);
                }
            }
        }
#endregion

#region ShouldSerialize methods

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeJury() {
            return (this.Jury!= null)
                && (this.Jury.Count > 0);
        }
#endregion

    }
    
    /// <summary>
    /// A jury member listed in a protest, with a code, names and an Order attribute but no function
    /// attribute.
    /// </summary>
    [global::System.SerializableAttribute()]
    [global::System.Xml.Serialization.XmlTypeAttribute(TypeName="offComJuryType")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    public class OffComJuryType
    {
        private string codeField;

        private string familyNameField;

        private string givenNameField;

        private string orderField;

#region Properties
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string FamilyName {
            get {
                return this.familyNameField;
            }
            set {
                this.familyNameField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string GivenName {
            get {
                return this.givenNameField;
            }
            set {
                this.givenNameField = value;
            }
        }

        /// <summary>
        /// A string typed as xs:integer, so the order text is carried unchanged.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string Order {
            get {
                return this.orderField;
            }
            set {
                this.orderField = value;
            }
        }
#endregion

    }
    
    /// <summary>
    /// The single signer of a protest, with a code, names and a function, but without the Order
    /// attribute of the jury decision signer type.
    /// </summary>
    [global::System.SerializableAttribute()]
    [global::System.Xml.Serialization.XmlTypeAttribute(TypeName="offComSignedByType")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    public class OffComSignedByType
    {
        private string codeField;

        private string familyNameField;

        private string givenNameField;

        private string functionField;

#region Properties
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string FamilyName {
            get {
                return this.familyNameField;
            }
            set {
                this.familyNameField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string GivenName {
            get {
                return this.givenNameField;
            }
            set {
                this.givenNameField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Function {
            get {
                return this.functionField;
            }
            set {
                this.functionField = value;
            }
        }
#endregion
    }
}
