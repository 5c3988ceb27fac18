namespace DradeZa.Feed.DataImport.Extensions
{
    /// <summary>
    /// Value is never null. A null input becomes an empty string, so Null() and Parse(null) give
    /// the same Value.
    /// </summary>
    public class BaseUnit
    {
        public string Value
        {
            get;
        }

        private BaseUnit(string value)
        {
            Value = value ?? "";
        }

        public static BaseUnit Parse(string unit)
        {
            return new BaseUnit(unit);
        }

        /// <summary>
        /// Returns a new instance of a null value for BaseUnit.
        /// </summary>
        public static BaseUnit Null()
        {
            return new BaseUnit(null);
        }
    }
}
