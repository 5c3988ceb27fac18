/*
 * Holds three independent XML-mapped shapes. ConfType has two integer settings and a competition
 * day, ContentInfoType has a title, a description and optional Extension children, and
 * NotificationType has two integer identifiers and a subtype. None of them refers to another, and
 * each is filled or written by XmlSerializer. The only behaviour is ContentInfoType's rule that
 * omits its Extension list when it is null or empty.
 */
using System.Collections.ObjectModel;
using System.Xml;
using System.Xml.Serialization;

namespace DradeZa.Feed.Extensions.Odf.Dalvatix.Model
{
    [global::System.SerializableAttribute()]
    [global::System.Xml.Serialization.XmlTypeAttribute(TypeName="confType")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    public class ConfType
    {
        /// <summary>
        /// A plain int with no Specified companion, so KADelay and DelayOffSet are always written,
        /// as 0 when never set. A document that lacks the attribute reads back as 0, which looks
        /// the same as an explicit 0.
        /// </summary>
        private int kADelayField;

        private int delayOffSetField;

        /// <summary>
        /// Kept as raw text; nothing here parses it or checks it as a date.
        /// </summary>
        private string competitionDayField;
        
#region Properties
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public int KADelay {
            get {
                return this.kADelayField;
            }
            set {
                this.kADelayField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public int DelayOffSet {
            get {
                return this.delayOffSetField;
            }
            set {
                this.delayOffSetField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string CompetitionDay {
            get {
                return this.competitionDayField;
            }
            set {
                this.competitionDayField = value;
            }
        }
#endregion
    }
    
    /// <summary>
    /// Has no XmlType attribute, so its XML type name is the class name itself, not the lower-camel
    /// form its neighbours declare.
    /// </summary>
    [global::System.SerializableAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    public class ContentInfoType
    {
        /// <summary>
        /// Starts null, so a Collection must be assigned before extensions are added. Items are
        /// written as repeated Extension elements with no wrapper element.
        /// </summary>
        private global::System.Collections.ObjectModel.Collection<ExtensionType> extensionField;

        private string titleField;

        private string descriptionField;

#region Properties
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
        public string Title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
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
    
    [global::System.SerializableAttribute()]
    [global::System.Xml.Serialization.XmlTypeAttribute(TypeName="notificationType")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    public class NotificationType
    {
        /// <summary>
        /// Like ConfType's integers, Link and DocumentType have no unset state and are written as 0
        /// by default.
        /// </summary>
        private int linkField;

        private int documentTypeField;

        private string documentSubtypeField;
        
#region Properties
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public int Link {
            get {
                return this.linkField;
            }
            set {
                this.linkField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public int DocumentType {
            get {
                return this.documentTypeField;
            }
            set {
                this.documentTypeField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string DocumentSubtype {
            get {
                return this.documentSubtypeField;
            }
            set {
                this.documentSubtypeField = value;
            }
        }
#endregion

    }
}
