/*
 * Describes a competitor's achievement record for XML serialization. CompetitorAchievementDataType
 * carries four identifying string attributes and any number of AchievementDataType children, each
 * with an order and a highlight attribute. XmlSerializer builds and writes these objects. The only
 * logic is ShouldSerializeAchievement, which drops the child list from the output when it is null
 * or empty.
 */
using System.Collections.ObjectModel;
using System.Xml;
using System.Xml.Serialization;

namespace DradeZa.Feed.Extensions.Odf.Dalvatix.Model
{
    [global::System.SerializableAttribute()]
    [global::System.Xml.Serialization.XmlTypeAttribute(TypeName="competitorAchievementDataType")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    public class CompetitorAchievementDataType
    {
        /// <summary>
        /// Starts null, so code that builds an instance must assign a Collection before adding
        /// achievements.
        /// </summary>
        private global::System.Collections.ObjectModel.Collection<AchievementDataType> achievementField;

        private string codeField;

        private string organisationField;

        private string iFIdField;

        private string nameField;
        
#region Properties
        /// <summary>
        /// XmlElement on a collection writes each item as a sibling Achievement element directly
        /// inside this element, with no wrapping list element around them.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute("Achievement")]
        public global::System.Collections.ObjectModel.Collection<AchievementDataType> Achievement {
            get {
                return this.achievementField;
            }
            set {
                this.achievementField = value;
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
        public string Organisation {
            get {
                return this.organisationField;
            }
            set {
                this.organisationField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string IFId {
            get {
                return this.iFIdField;
            }
            set {
                this.iFIdField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
#endregion

#region ShouldSerialize methods

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeAchievement() {
            return (this.Achievement!= null)
                && (this.Achievement.Count > 0);
        }
#endregion
    }
    
    [global::System.SerializableAttribute()]
    [global::System.Xml.Serialization.XmlTypeAttribute(TypeName="achievementDataType")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    public class AchievementDataType
    {
        private string orderField;

        private string highlightField;
        
#region Properties
        /// <summary>
        /// Kept as a string while typed as xs:integer, so the attribute text round-trips as written
        /// and is not bounded by the range of int.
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

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Highlight {
            get {
                return this.highlightField;
            }
            set {
                this.highlightField = value;
            }
        }
#endregion
    }
}
