/*
 * Describes medal results as a three-level XML tree. A MedallistsDisciplineType holds Event
 * children, each MedalseventType holds Medal children, and each MedalsType holds Competitor
 * children under a SimpleMedalType code. XmlSerializer builds and writes the tree, and every level
 * omits its child list when it is null or empty through a ShouldSerialize method. The discipline's
 * two counts are optional: each is an int plus a Specified flag, exposed to callers as a nullable
 * int and written only when set.
 */
using System.Collections.ObjectModel;
using System.Xml;
using System.Xml.Serialization;

namespace DradeZa.Feed.Extensions.Odf.Dalvatix.Model
{
    [global::System.SerializableAttribute()]
    [global::System.Xml.Serialization.XmlTypeAttribute(TypeName="medallistsDisciplineType")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    public class MedallistsDisciplineType
    {
        /// <summary>
        /// Null until assigned. Events are written as repeated Event elements directly inside the
        /// discipline.
        /// </summary>
        private global::System.Collections.ObjectModel.Collection<MedalseventType> eventField;

        private string codeField;

        /// <summary>
        /// Each count is paired with a Specified flag and is not written without it. Unlike a bare
        /// int attribute such as ConfType's, a count of 0 and an absent count therefore stay
        /// distinct.
        /// </summary>
        private int totalEventsField;

        private bool totalEventsFieldSpecified;

        private int finishedEventsField;

        private bool finishedEventsFieldSpecified;
        
#region Properties
        [global::System.Xml.Serialization.XmlElementAttribute("Event")]
        public global::System.Collections.ObjectModel.Collection<MedalseventType> Event {
            get {
                return this.eventField;
            }
            set {
                this.eventField = value;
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

        /// <summary>
        /// Written as the TotalEvents attribute. XmlSerializer writes it only while
        /// _TotalEventsSpecified is true, and sets that flag when it reads the attribute.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute(AttributeName="TotalEvents")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public int _TotalEvents {
            get {
                return this.totalEventsField;
            }
            set {
                this.totalEventsField = value;
            }
        }

        /// <summary>
        /// The hidden flag behind TotalEvents. Setting _TotalEvents alone leaves this flag false
        /// and the count unwritten.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public bool _TotalEventsSpecified {
            get {
                return this.totalEventsFieldSpecified;
            }
            set {
                this.totalEventsFieldSpecified = value;
            }
        }

        /// <summary>
        /// Paired like _TotalEvents, with _FinishedEventsSpecified as its flag.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute(AttributeName="FinishedEvents")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public int _FinishedEvents {
            get {
                return this.finishedEventsField;
            }
            set {
                this.finishedEventsField = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public bool _FinishedEventsSpecified {
            get {
                return this.finishedEventsFieldSpecified;
            }
            set {
                this.finishedEventsFieldSpecified = value;
            }
        }

        /// <summary>
        /// The count as callers see it, null when the flag is false. Setting 12 stores 12 and sets
        /// the flag, so TotalEvents="12" is written. Setting null afterwards clears only the flag
        /// and leaves 12 in _TotalEvents.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public global::System.Nullable<int> TotalEvents {
            get {
                if (this.totalEventsFieldSpecified) {
                    return new global::System.Nullable<int>(this.totalEventsField);
                } else {
                    return null;
                }
            }
            set {
                if ((value != null)) {
                    this.totalEventsFieldSpecified = true;
                    this.totalEventsField = value.Value;
                } else {
                    this.totalEventsFieldSpecified = false;
                }
            }
        }

        /// <summary>
        /// The same nullable view for the finished count. Nothing here checks it against
        /// TotalEvents, so FinishedEvents can be set higher than TotalEvents.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public global::System.Nullable<int> FinishedEvents {
            get {
                if (this.finishedEventsFieldSpecified) {
                    return new global::System.Nullable<int>(this.finishedEventsField);
                } else {
                    return null;
                }
            }
            set {
                if ((value != null)) {
                    this.finishedEventsFieldSpecified = true;
                    this.finishedEventsField = value.Value;
                } else {
                    this.finishedEventsFieldSpecified = false;
                }
            }
        }
#endregion

#region ShouldSerialize methods

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeEvent() {
            return (this.Event!= null)
                && (this.Event.Count > 0);
        }
#endregion

    }
    
    [global::System.SerializableAttribute()]
    [global::System.Xml.Serialization.XmlTypeAttribute(TypeName="medalseventType")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    public class MedalseventType
    {
        /// <summary>
        /// Null until assigned. Each medal is a repeated Medal element inside the event.
        /// </summary>
        private global::System.Collections.ObjectModel.Collection<MedalsType> medalField;

        private string codeField;

        private string eventNameField;

        /// <summary>
        /// The date is plain text; no date parsing or format check happens here.
        /// </summary>
        private string dateField;
        
#region Properties
        [global::System.Xml.Serialization.XmlElementAttribute("Medal")]
        public global::System.Collections.ObjectModel.Collection<MedalsType> Medal {
            get {
                return this.medalField;
            }
            set {
                this.medalField = value;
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
        public string EventName {
            get {
                return this.eventNameField;
            }
            set {
                this.eventNameField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Date {
            get {
                return this.dateField;
            }
            set {
                this.dateField = value;
            }
        }
#endregion

#region ShouldSerialize methods

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeMedal() {
            return (this.Medal!= null)
                && (this.Medal.Count > 0);
        }
#endregion

    }
    
    [global::System.SerializableAttribute()]
    [global::System.Xml.Serialization.XmlTypeAttribute(TypeName="medalsType")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    public class MedalsType
    {
        /// <summary>
        /// Null until assigned. Each competitor is a repeated Competitor element inside the medal.
        /// </summary>
        private global::System.Collections.ObjectModel.Collection<CompetitorMedalType> competitorField;

        private SimpleMedalType codeField;
        
#region Properties
        [global::System.Xml.Serialization.XmlElementAttribute("Competitor")]
        public global::System.Collections.ObjectModel.Collection<CompetitorMedalType> Competitor {
            get {
                return this.competitorField;
            }
            set {
                this.competitorField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public SimpleMedalType Code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }
#endregion

#region ShouldSerialize methods

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeCompetitor() {
            return (this.Competitor!= null)
                && (this.Competitor.Count > 0);
        }
#endregion

    }
}
