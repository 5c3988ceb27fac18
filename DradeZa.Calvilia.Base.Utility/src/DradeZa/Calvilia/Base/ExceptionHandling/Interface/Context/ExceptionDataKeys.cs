namespace DradeZa.Calvilia.Base.ExceptionHandling.Interface.Context
{
    /// <summary>
    /// Keys of the entries the exception handler writes to the data of a shielding exception.
    /// </summary>
    public static class ExceptionDataKeys
    {
        public const string HandlingInstanceId = "HandlingInstanceId";
        public const string CapturedAtUtc = "CapturedAtUtc";
        public const string OriginalExceptionType = "OriginalExceptionType";
        public const string OriginalExceptionMessage = "OriginalExceptionMessage";
        public const string Context = "Context";
    }
}
