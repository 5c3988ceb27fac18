using System;
using System.Xml.Serialization;

namespace DradeZa.Feed.Extensions.Odf.Dalvatix.Model;

[Serializable]
[System.CodeDom.Compiler.GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("NDepend.Rules", "ND1905:DontUseTabInTextFiles", Justification = "Generated code")]
[System.Xml.Serialization.XmlTypeAttribute(TypeName="newsRelatedType")]
public class NewsRelatedType {

    private System.Collections.ObjectModel.Collection<AthleteNewsType> athleteField;

    private System.Collections.ObjectModel.Collection<CoachType> coachField;

    private System.Collections.ObjectModel.Collection<TeamNewsType> teamField;

    [System.Xml.Serialization.XmlElementAttribute("Athlete")]
    public System.Collections.ObjectModel.Collection<AthleteNewsType> Athlete {
        get {
            return this.athleteField;
        }
        set {
            this.athleteField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute("Coach")]
    public System.Collections.ObjectModel.Collection<CoachType> Coach {
        get {
            return this.coachField;
        }
        set {
            this.coachField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute("Team")]
    public System.Collections.ObjectModel.Collection<TeamNewsType> Team {
        get {
            return this.teamField;
        }
        set {
            this.teamField = value;
        }
    }

    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public virtual bool ShouldSerializeAthlete() => this.Athlete != null && this.Athlete.Count > 0;

    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public virtual bool ShouldSerializeCoach() => this.Coach != null && this.Coach.Count > 0;

    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public virtual bool ShouldSerializeTeam() => this.Team != null && this.Team.Count > 0;
}
