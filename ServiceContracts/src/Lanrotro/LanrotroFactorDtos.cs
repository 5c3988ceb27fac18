using ServiceContracts.Events.Segments;

namespace ServiceContracts.Lanrotro
{
    /// <summary>
    /// A program component of a segment's rules. MapIndex is the service's one or two character
    /// code; Adapt takes it already converted to the stored number.
    /// </summary>
    public class LanrotroComponentFactorDto
    {
        public decimal Factor { get; set; }
        public string MapIndex { get; set; }
        public string Name { get; set; }
        public string ShortName { get; set; }

        /// <summary>
        /// Read from the member name or its number.
        /// </summary>
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public SkatingComponentTypeEnum? Type { get; set; }

        /// <summary>
        /// The stored form of this component; a missing Type gives the first component.
        /// </summary>
        public ComponentFactorDto Adapt(int mapIndex)
        {
            return new ComponentFactorDto
            {
                Factor = Factor,
                MapIndex = mapIndex,
                Name = Name,
                ShortName = ShortName,
                Type = (int)(Type ?? SkatingComponentTypeEnum.SkatingComponent1)
            };
        }
    }

    /// <summary>
    /// A deduction of a segment's rules. Type is the deduction's number or name, Responsible the
    /// name of who applies it, Value the text shown for it.
    /// </summary>
    public class LanrotroDeductionFactorDto
    {
        public decimal Factor { get; set; }
        public string MapIndex { get; set; }
        public string Name { get; set; }
        public string Responsible { get; set; }
        public string Type { get; set; }
        public string Value { get; set; }
    }
}
