namespace DradeZa.Feed.Extensions.Odf.Dalvatix.Model
{
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [System.Xml.Serialization.XmlType(TypeName = "extendedResultsDataType")]
    public class ExtendedResultsDataType
    {

        private System.Collections.ObjectModel.Collection<ExtensionType> extensionField;
        private string typeField;
        private string codeField;
        private string posField;
        private string valueField;
        private string value2Field;
        private string valueTypeField;
        private string iRMField;
        private string rankField;
        private RankEqualType rankEqualField;
        private bool rankEqualFieldSpecified;
        private string sortOrderField;
        private string diffField;
        private string speedField;
        private string moveField;
        private string ptyField;
        private string discardField;
        private string arriveField;
        private UncheckedType uncheckedField;
        private bool uncheckedFieldSpecified;
        [System.Xml.Serialization.XmlElement("Extension")]
        public System.Collections.ObjectModel.Collection<ExtensionType> Extension
        {
            get
            {
                return this.extensionField;
            }
            set
            {
                this.extensionField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Code
        {
            get
            {
                return this.codeField;
            }
            set
            {
                this.codeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Pos
        {
            get
            {
                return this.posField;
            }
            set
            {
                this.posField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Value2
        {
            get
            {
                return this.value2Field;
            }
            set
            {
                this.value2Field = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string ValueType
        {
            get
            {
                return this.valueTypeField;
            }
            set
            {
                this.valueTypeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string IRM
        {
            get
            {
                return this.iRMField;
            }
            set
            {
                this.iRMField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Rank
        {
            get
            {
                return this.rankField;
            }
            set
            {
                this.rankField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute(AttributeName = "RankEqual")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public RankEqualType _RankEqual
        {
            get
            {
                return this.rankEqualField;
            }
            set
            {
                this.rankEqualField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public bool _RankEqualSpecified
        {
            get
            {
                return this.rankEqualFieldSpecified;
            }
            set
            {
                this.rankEqualFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute(DataType = "integer")]
        public string SortOrder
        {
            get
            {
                return this.sortOrderField;
            }
            set
            {
                this.sortOrderField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Diff
        {
            get
            {
                return this.diffField;
            }
            set
            {
                this.diffField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Speed
        {
            get
            {
                return this.speedField;
            }
            set
            {
                this.speedField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Move
        {
            get
            {
                return this.moveField;
            }
            set
            {
                this.moveField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Pty
        {
            get
            {
                return this.ptyField;
            }
            set
            {
                this.ptyField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Discard
        {
            get
            {
                return this.discardField;
            }
            set
            {
                this.discardField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Arrive
        {
            get
            {
                return this.arriveField;
            }
            set
            {
                this.arriveField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute(AttributeName = "Unchecked")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public UncheckedType _Unchecked
        {
            get
            {
                return this.uncheckedField;
            }
            set
            {
                this.uncheckedField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public bool _UncheckedSpecified
        {
            get
            {
                return this.uncheckedFieldSpecified;
            }
            set
            {
                this.uncheckedFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public System.Nullable<RankEqualType> RankEqual
        {
            get
            {
                if ((this.rankEqualFieldSpecified == true))
                {
                    return this.rankEqualField;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if ((value == null))
                {
                    this.rankEqualFieldSpecified = false;
                }
                else
                {
                    this.rankEqualField = value.Value;
                    this.rankEqualFieldSpecified = true;
                }
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public System.Nullable<UncheckedType> Unchecked
        {
            get
            {
                if ((this.uncheckedFieldSpecified == true))
                {
                    return this.uncheckedField;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if ((value == null))
                {
                    this.uncheckedFieldSpecified = false;
                }
                else
                {
                    this.uncheckedField = value.Value;
                    this.uncheckedFieldSpecified = true;
                }
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeExtension()
        {
        return this.Extension != null && this.Extension.Count > 0;
        }
    }
}
