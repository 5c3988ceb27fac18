namespace DradeZa.Feed.DataImport.Extensions
{
    /// <summary>
    /// Value is never null. A null input becomes an empty string, so Null() and Parse(null) give
    /// the same Value.
    /// </summary>
    public class BaseValue
    {
        public string Value
        {
            get;
        }

        private BaseValue(string value)
        {
            Value = value ?? "";
        }

        public static BaseValue Parse(string value)
        {
            return new BaseValue(value);
        }

        /// <summary>
        /// Returns a new instance of a null value for BaseValue.
        /// </summary>
        public static BaseValue Null()
        {
            return new BaseValue(null);
        }
    }
}
