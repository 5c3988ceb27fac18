/*
 * One component entry with a decimal factor, name and short name, an int type and a MapIndex
 * position.
 */
namespace ServiceContracts.Events.Segments
{
    public class ComponentFactorDto
    {
        public decimal Factor { get; set; }
        public int MapIndex { get; set; }
        public string Name { get; set; }
        public string ShortName { get; set; }
        public int Type { get; set; }
    }
}
