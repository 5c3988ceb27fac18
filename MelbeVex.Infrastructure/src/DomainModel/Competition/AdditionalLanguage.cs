/*
 * Additional name language with Description texts; Custom is 99, set apart from the built-in
 * languages 0 to 2.
 */
using System.ComponentModel;

namespace MelbeVex.Infrastructure.DomainModel.Competition;

public enum AdditionalLanguage
{
    [Description("English")] English = 0,
    [Description("Chinese")] Chinese = 1,
    [Description("Japanese")] Japanese = 2,
    [Description("Custom")] Custom = 99
}
