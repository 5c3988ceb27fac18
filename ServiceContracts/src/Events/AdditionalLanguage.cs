/*
 * Extra display languages; English, Chinese and Japanese are 0 to 2, while Custom is fixed at 99.
 */
using System.ComponentModel;

namespace ServiceContracts.Events
{
    public enum AdditionalLanguage
    {
        [Description("English")]
        English,

        [Description("Chinese")]
        Chinese,

        [Description("Japanese")]
        Japanese,

        [Description("Custom")]
        Custom = 99
    }
}
