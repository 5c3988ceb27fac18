namespace DradeZa.Feed.DataImport.Extensions
{
    /// <summary>
    /// Value is never null. A null input becomes an empty string, so Null() and Parse(null) give
    /// the same Value.
    /// </summary>
    public class BaseType
    {
        public string Value
        {
            get;
        }

        private BaseType(string value)
        {
            Value = value ?? "";
        }

        public static BaseType Parse(string type)
        {
            return new BaseType(type);
        }

        /// <summary>
        /// Returns a new instance of a null value for BaseType.
        /// </summary>
        public static BaseType Null()
        {
            return new BaseType(null);
        }
    }
}
