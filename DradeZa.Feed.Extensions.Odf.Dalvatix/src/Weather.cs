namespace DradeZa.Feed.Extensions.Odf.Dalvatix.Model
{

  // Disable warning about nullable elements not being initialized
#pragma warning disable 8618

  using System;
  using System.Collections.ObjectModel;
  using System.ComponentModel;
  using System.Xml.Serialization;

  [Serializable]
  [System.CodeDom.Compiler.GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
  [XmlType(TypeName = "conditionsType")]
  public class ConditionsType
  {
    private Collection<ConditionType> conditionField;

    private Collection<PrecipitationType> precipitationField;

    private Collection<PressureType> pressureField;

    private Collection<WeatherTemperatureType> temperatureField;

    private Collection<WeatherWindType> windField;

    private Collection<ExtConditionType> extendedConditionsField;

    private string codeField;

    private string humidityField;

    private string wind_DirectionField;

    private string prec_TypeField;

    [XmlElement("Condition")]
    public Collection<ConditionType> Condition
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

    [XmlElement("Precipitation")]
    public Collection<PrecipitationType> Precipitation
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

    [XmlElement("Pressure")]
    public Collection<PressureType> Pressure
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

    [XmlElement("Temperature")]
    public Collection<WeatherTemperatureType> Temperature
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

    [XmlElement("Wind")]
    public Collection<WeatherWindType> Wind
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

    [XmlArrayItem("ExtendedCondition", IsNullable = false)]
    public Collection<ExtConditionType> ExtendedConditions
    {
      get
      {
        return this.extendedConditionsField;
      }
      set
      {
        this.extendedConditionsField = value;
      }
    }

    [XmlAttribute]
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

    [XmlAttribute]
    public string Humidity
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

    [XmlAttribute]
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

    [XmlAttribute]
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

    [EditorBrowsable(EditorBrowsableState.Never)]
    public virtual bool ShouldSerializeCondition()
    {
      return this.Condition != null && this.Condition.Count > 0;
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public virtual bool ShouldSerializePrecipitation()
    {
      return this.Precipitation != null && this.Precipitation.Count > 0;
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public virtual bool ShouldSerializePressure()
    {
      return this.Pressure != null && this.Pressure.Count > 0;
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public virtual bool ShouldSerializeTemperature()
    {
      return this.Temperature != null && this.Temperature.Count > 0;
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public virtual bool ShouldSerializeWind()
    {
      return this.Wind != null && this.Wind.Count > 0;
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public virtual bool ShouldSerializeExtendedConditions()
    {
      return this.ExtendedConditions != null && this.ExtendedConditions.Count > 0;
    }
  }

  [Serializable]
  [System.CodeDom.Compiler.GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
  [XmlType(TypeName = "conditionType")]
  public class ConditionType
  {

    private WeatherConditionsType codeField;

    private string valueField;

    [XmlAttribute]
    public WeatherConditionsType Code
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

    [XmlAttribute]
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

  [Serializable]
  [System.CodeDom.Compiler.GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
  [XmlType(TypeName = "precipitationType")]
  public class PrecipitationType
  {
    private string unitField;

    private string valueField;

    [XmlAttribute]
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

    [XmlAttribute]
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

  [Serializable]
  [System.CodeDom.Compiler.GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
  [XmlType(TypeName = "pressureType")]
  public class PressureType
  {

    private string valueField;

    private string unitField;

    [XmlAttribute]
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

    [XmlAttribute]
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

  [Serializable]
  [System.CodeDom.Compiler.GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
  [XmlType(TypeName = "weatherWindType")]
  public class WeatherWindType
  {
    private WindType codeField;

    private string valueField;

    private string typeField;

    private string unitField;

    [XmlAttribute]
    public WindType Code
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

    [XmlAttribute]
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

    [XmlAttribute]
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

    [XmlAttribute]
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

  [Serializable]
  [System.CodeDom.Compiler.GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
  [XmlType(TypeName = "extConditionType")]
  public class ExtConditionType
  {

    private Collection<ExtensionType> extensionField;

    private string typeField;

    private string codeField;

    private string posField;

    private string valueField;

    [XmlElement("Extension")]
    public Collection<ExtensionType> Extension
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

    [XmlAttribute]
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

    [XmlAttribute]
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

    [XmlAttribute]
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

    [XmlAttribute]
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

    [EditorBrowsable(EditorBrowsableState.Never)]
    public virtual bool ShouldSerializeExtension()
    {
      return this.Extension != null && this.Extension.Count > 0;
    }
  }
#pragma warning restore 8618

}
