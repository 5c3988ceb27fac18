namespace DradeZa.Feed.DataImport.Extensions
{
    /// <summary>
    /// Value is never null. A null input becomes an empty string, so Null() and Parse(null) give
    /// the same Value.
    /// </summary>
    public class BaseCode
    {
        public string Value
        {
            get;
        }

        private BaseCode(string value)
        {
            Value = value ?? "";
        }

        public static BaseCode Parse(string code)
        {
            return new BaseCode(code);
        }

        /// <summary>
        /// Returns a new instance of a null value for BaseCode.
        /// </summary>
        public static BaseCode Null()
        {
            return new BaseCode(null);
        }
    }
}
