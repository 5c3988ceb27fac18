namespace DradeZa.Feed.Extensions.Odf.Dalvatix.Model
{
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [System.Xml.Serialization.XmlType(TypeName = "unitInfoCompetitorType")]
    public class UnitInfoCompetitorType
    {

        private System.Collections.ObjectModel.Collection<UnitInfoAthleteType> compositionField;
        private string organisationField;
        private string orderField;
        [System.Xml.Serialization.XmlArrayItem("Athlete", IsNullable = false)]
        public System.Collections.ObjectModel.Collection<UnitInfoAthleteType> Composition
        {
            get
            {
                return this.compositionField;
            }
            set
            {
                this.compositionField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Organisation
        {
            get
            {
                return this.organisationField;
            }
            set
            {
                this.organisationField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute(DataType = "integer")]
        public string Order
        {
            get
            {
                return this.orderField;
            }
            set
            {
                this.orderField = value;
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeComposition()
        {
        return this.Composition != null && this.Composition.Count > 0;
        }
    }
}
