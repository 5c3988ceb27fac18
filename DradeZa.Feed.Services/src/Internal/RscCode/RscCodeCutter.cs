/*
 * Factories that create an old- or new-format code and parse the given string into it when the
 * string is not null or empty. The result of Parse is ignored, so a failed parse still returns the
 * object with whatever fields were set.
 */
namespace DradeZa.Feed.Services.Internal.RscCode
{
    internal class RscCodeCutter
    {
        public static RscCode CreateOldRsc(string code = null, RscLevel rscLevel = RscLevel.Full)
        {
            var rsCode = new OldRscCode();
            if (!string.IsNullOrEmpty(code))
                rsCode.Parse(code, rscLevel);
            return rsCode;
        }

        public static RscCode CreateNewRsc(string code = null, RscLevel rscLevel = RscLevel.Full)
        {
            var rsCode = new NewRscCode();
            if (!string.IsNullOrEmpty(code))
                rsCode.Parse(code, rscLevel);
            return rsCode;
        }
    }
}
