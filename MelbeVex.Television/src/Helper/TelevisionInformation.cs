/*
 * Holds two birthdate values as strings for television data.
 */
namespace MelbeVex.Television.Helper
{
    public class TelevisionInformation
    {
        public string Birthdate { get; set; }

        public string Birthdate2 { get; set; }
    }
}
