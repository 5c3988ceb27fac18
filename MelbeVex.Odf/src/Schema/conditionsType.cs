namespace MelbeVex.Odf.Schema
{
#pragma warning disable CS1591
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class conditionsType
    {

        private conditionType[] conditionField;

        private precipitationType[] precipitationField;

        private pressureType[] pressureField;

        private weahterTemperatureType[] temperatureField;

        private weatherWindType[] windField;

        private extConditionType[] extendedConditionsField;

        private string codeField;

        private string humidityField;

        private string wind_DirectionField;

        private string prec_TypeField;

        public conditionsType()
        {
            this.humidityField = "";
            this.wind_DirectionField = "";
            this.prec_TypeField = "";
        }

        [System.Xml.Serialization.XmlElementAttribute("Condition")]
        public conditionType[] Condition
        {
            get => this.conditionField;
            set => this.conditionField = value;
        }

        [System.Xml.Serialization.XmlElementAttribute("Precipitation")]
        public precipitationType[] Precipitation
        {
            get => this.precipitationField;
            set => this.precipitationField = value;
        }

        [System.Xml.Serialization.XmlElementAttribute("Pressure")]
        public pressureType[] Pressure
        {
            get => this.pressureField;
            set => this.pressureField = value;
        }

        [System.Xml.Serialization.XmlElementAttribute("Temperature")]
        public weahterTemperatureType[] Temperature
        {
            get => this.temperatureField;
            set => this.temperatureField = value;
        }

        [System.Xml.Serialization.XmlElementAttribute("Wind")]
        public weatherWindType[] Wind
        {
            get => this.windField;
            set => this.windField = value;
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("ExtendedCondition", IsNullable = false)]
        public extConditionType[] ExtendedConditions
        {
            get => this.extendedConditionsField;
            set => this.extendedConditionsField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Code
        {
            get => this.codeField;
            set => this.codeField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string Humidity
        {
            get => this.humidityField;
            set => this.humidityField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string Wind_Direction
        {
            get => this.wind_DirectionField;
            set => this.wind_DirectionField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string Prec_Type
        {
            get => this.prec_TypeField;
            set => this.prec_TypeField = value;
        }
    }
#pragma warning restore CS1591
}
