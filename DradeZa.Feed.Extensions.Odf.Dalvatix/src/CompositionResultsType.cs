namespace DradeZa.Feed.Extensions.Odf.Dalvatix.Model
{
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [System.Xml.Serialization.XmlType(TypeName = "compositionResultsType")]
    public class CompositionResultsType
    {

        private System.Collections.ObjectModel.Collection<AthleteResultsType> athleteField;
        private System.Collections.ObjectModel.Collection<TeamofteamscompositionType> teamField;
        [System.Xml.Serialization.XmlElement("Athlete")]
        public System.Collections.ObjectModel.Collection<AthleteResultsType> Athlete
        {
            get
            {
                return this.athleteField;
            }
            set
            {
                this.athleteField = value;
            }
        }

        [System.Xml.Serialization.XmlElement("Team")]
        public System.Collections.ObjectModel.Collection<TeamofteamscompositionType> Team
        {
            get
            {
                return this.teamField;
            }
            set
            {
                this.teamField = value;
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeAthlete()
        {
        return this.Athlete != null && this.Athlete.Count > 0;
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeTeam()
        {
        return this.Team != null && this.Team.Count > 0;
        }
    }
}
