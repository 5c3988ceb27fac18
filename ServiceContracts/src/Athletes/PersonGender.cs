/*
 * Gender of a person with display descriptions; Female is 0 and the default.
 */
using System.ComponentModel;

namespace ServiceContracts.Athletes
{
    public enum PersonGender
    {
        [Description("Female")]
        Female,

        [Description("Male")]
        Male
    }
}
