namespace DradeZa.Feed.Extensions.Odf.Dalvatix.Model
{
    using System;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [System.SerializableAttribute()]
    public partial class WeatherConditionsVenueType : object
    {

        private System.Collections.ObjectModel.Collection<WeatherConditionDateTimeType> dateTimeField;

        private string codeField;

        [System.Xml.Serialization.XmlElementAttribute("DateTime")]
        public System.Collections.ObjectModel.Collection<WeatherConditionDateTimeType> DateTime
        {
            get
            {
                return this.dateTimeField;
            }
            set
            {
                this.dateTimeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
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

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeDateTime()
        {
            return (DateTime != null && DateTime.Count > 0);
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "weatherConditionDateTimeType")]
    public partial class WeatherConditionDateTimeType : object
    {

        private System.Collections.ObjectModel.Collection<WeatherConditionType> conditionsField;

        private System.Collections.ObjectModel.Collection<WeatherConditionsDescriptionType> descriptionField;

        private string codeField;

        private string dateField;

        private string timeField;

        [System.Xml.Serialization.XmlElementAttribute("Conditions")]
        public System.Collections.ObjectModel.Collection<WeatherConditionType> Conditions
        {
            get
            {
                return this.conditionsField;
            }
            set
            {
                this.conditionsField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Description")]
        public System.Collections.ObjectModel.Collection<WeatherConditionsDescriptionType> Description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                this.descriptionField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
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

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Date
        {
            get
            {
                return this.dateField;
            }
            set
            {
                this.dateField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Time
        {
            get
            {
                return this.timeField;
            }
            set
            {
                this.timeField = value;
            }
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeConditions()
        {
            return (Conditions != null && Conditions.Count > 0);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeDescription()
        {
            return (Description != null && Description.Count > 0);
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "weatherConditionType")]
    public partial class WeatherConditionType : object
    {

        private WeatherDetailedConditionType conditionField;

        private System.Collections.ObjectModel.Collection<WeatherPrecipitationType> precipitationField;

        private System.Collections.ObjectModel.Collection<WeatherPressureType> pressureField;

        private System.Collections.ObjectModel.Collection<WeatherTemperatureType> temperatureField;

        private System.Collections.ObjectModel.Collection<WeatherConditionsWindType> windField;

        private string codeField;

        private int humidityField;

        private string wind_DirectionField;

        private int wind_DegreeField;

        private string prec_TypeField;

        private int prec_ProbabilityField;

        private bool prec_ProbabilityFieldSpecified;

        private string lightningField;

        private string sunriseField;

        private string sunsetField;

        public WeatherDetailedConditionType Condition
        {
            get
            {
                return this.conditionField;
            }
            set
            {
                this.conditionField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Precipitation")]
        public System.Collections.ObjectModel.Collection<WeatherPrecipitationType> Precipitation
        {
            get
            {
                return this.precipitationField;
            }
            set
            {
                this.precipitationField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Pressure")]
        public System.Collections.ObjectModel.Collection<WeatherPressureType> Pressure
        {
            get
            {
                return this.pressureField;
            }
            set
            {
                this.pressureField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Temperature")]
        public System.Collections.ObjectModel.Collection<WeatherTemperatureType> Temperature
        {
            get
            {
                return this.temperatureField;
            }
            set
            {
                this.temperatureField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Wind")]
        public System.Collections.ObjectModel.Collection<WeatherConditionsWindType> Wind
        {
            get
            {
                return this.windField;
            }
            set
            {
                this.windField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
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

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Humidity
        {
            get
            {
                return this.humidityField;
            }
            set
            {
                this.humidityField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Wind_Direction
        {
            get
            {
                return this.wind_DirectionField;
            }
            set
            {
                this.wind_DirectionField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Wind_Degree
        {
            get
            {
                return this.wind_DegreeField;
            }
            set
            {
                this.wind_DegreeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Prec_Type
        {
            get
            {
                return this.prec_TypeField;
            }
            set
            {
                this.prec_TypeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "Prec_Probability")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        public int _Prec_Probability
        {
            get
            {
                return this.prec_ProbabilityField;
            }
            set
            {
                this.prec_ProbabilityField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        public bool _Prec_ProbabilitySpecified
        {
            get
            {
                return this.prec_ProbabilityFieldSpecified;
            }
            set
            {
                this.prec_ProbabilityFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Lightning
        {
            get
            {
                return this.lightningField;
            }
            set
            {
                this.lightningField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Sunrise
        {
            get
            {
                return this.sunriseField;
            }
            set
            {
                this.sunriseField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Sunset
        {
            get
            {
                return this.sunsetField;
            }
            set
            {
                this.sunsetField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int? Prec_Probability
        {
            get
            {
                return prec_ProbabilityFieldSpecified ? prec_ProbabilityField : (int?)null;
            }
            set
            {
                if (value != null)
                {
                    prec_ProbabilityFieldSpecified = true;
                    prec_ProbabilityField = value.Value;
                }
                else
                {
                    prec_ProbabilityFieldSpecified = false;
                }
            }
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        public virtual bool ShouldSerializePrecipitation()
        {
            return (Precipitation != null && Precipitation.Count > 0);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        public virtual bool ShouldSerializePressure()
        {
            return (Pressure != null && Pressure.Count > 0);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeTemperature()
        {
            return (Temperature != null && Temperature.Count > 0);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeWind()
        {
            return (Wind != null && Wind.Count > 0);
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "weatherDetailedConditionType")]
    public partial class WeatherDetailedConditionType : object
    {
        private string codeField;

        private string valueField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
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

        [System.Xml.Serialization.XmlAttributeAttribute()]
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
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "weatherPrecipitationType")]
    public partial class WeatherPrecipitationType : object
    {
        private string valueField;

        private string unitField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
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

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Unit
        {
            get
            {
                return this.unitField;
            }
            set
            {
                this.unitField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "weatherPressureType")]
    public partial class WeatherPressureType : object
    {

        private string valueField;

        private string unitField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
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

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Unit
        {
            get
            {
                return this.unitField;
            }
            set
            {
                this.unitField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "weatherTemperatureType")]
    public partial class WeatherTemperatureType : object
    {

        private string codeField;

        private string valueField;

        private string unitField;

        private string typeField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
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

        [System.Xml.Serialization.XmlAttributeAttribute()]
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

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Unit
        {
            get
            {
                return this.unitField;
            }
            set
            {
                this.unitField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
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
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "weatherConditionsWindType")]
    public partial class WeatherConditionsWindType : object
    {
        private string codeField;

        private string valueField;

        private string unitField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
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

        [System.Xml.Serialization.XmlAttributeAttribute()]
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

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Unit
        {
            get
            {
                return this.unitField;
            }
            set
            {
                this.unitField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "weatherConditionsDescriptionType")]
    public partial class WeatherConditionsDescriptionType : object
    {

        private string periodField;

        private string languageField;

        private string valueField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Period
        {
            get
            {
                return this.periodField;
            }
            set
            {
                this.periodField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Language
        {
            get
            {
                return this.languageField;
            }
            set
            {
                this.languageField = value;
            }
        }

        [System.Xml.Serialization.XmlTextAttribute()]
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
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "weatherType")]
    public partial class WeatherType : object
    {

        private System.Collections.ObjectModel.Collection<ConditionsType> conditionsField;

        private System.DateTimeOffset dateField;

        [System.Xml.Serialization.XmlElementAttribute("Conditions")]
        public System.Collections.ObjectModel.Collection<ConditionsType> Conditions
        {
            get
            {
                return this.conditionsField;
            }
            set
            {
                this.conditionsField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        public System.DateTimeOffset _Date
        {
            get
            {
                return this.dateField;
            }
            set
            {
                this.dateField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "Date")]
        public string Date
        {
            get
            {
                return dateField.ToString("yyyy-MM-ddTHH:mm:sszzz");
            }
            set
            {
                dateField = System.DateTimeOffset.Parse(value);
            }
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeConditions()
        {
            return (Conditions != null && Conditions.Count > 0);
        }
    }
}
