/*
 * Carries one issue for ErrorHandler: Level picks the trace kind (1 error, 2 warning, 3
 * information), and ID and Method locate the source.
 */
using DradeZa.Validator.Model;
using System;


namespace DradeZa.Validator.Signation
{
    public class SigError : IError
    {
        #region PROPERTIES
        public string ID { get; set; }
        public string Message { get; set; }
        public int Level { get; set; }
        public string Method { get; set; }
        public Exception ValidatorExeception { get; set; }
        #endregion
    }
}
