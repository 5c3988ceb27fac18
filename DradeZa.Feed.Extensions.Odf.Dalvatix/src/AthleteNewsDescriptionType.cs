using System;
using System.Xml.Serialization;

namespace DradeZa.Feed.Extensions.Odf.Dalvatix.Model;

[Serializable]
[System.CodeDom.Compiler.GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("NDepend.Rules", "ND1905:DontUseTabInTextFiles", Justification = "Generated code")]
[System.Xml.Serialization.XmlTypeAttribute(TypeName="athleteNewsDescriptionType")]
public class AthleteNewsDescriptionType {

    private string givenNameField;

    private string familyNameField;

    private string genderField;

    private string organisationField;

    private string birthDateField;

    private string iFIdField;

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string GivenName {
        get {
            return this.givenNameField;
        }
        set {
            this.givenNameField = value;
        }
    }

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string FamilyName {
        get {
            return this.familyNameField;
        }
        set {
            this.familyNameField = value;
        }
    }

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string Gender {
        get {
            return this.genderField;
        }
        set {
            this.genderField = value;
        }
    }

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string Organisation {
        get {
            return this.organisationField;
        }
        set {
            this.organisationField = value;
        }
    }

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string BirthDate {
        get {
            return this.birthDateField;
        }
        set {
            this.birthDateField = value;
        }
    }

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string IFId {
        get {
            return this.iFIdField;
        }
        set {
            this.iFIdField = value;
        }
    }
}
