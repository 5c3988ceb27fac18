/*
 * Person gender, values 0 and 1, with matching Description display texts.
 */
using System.ComponentModel;

namespace MelbeVex.Infrastructure.DomainModel.Athletes;

public enum Gender
{
    [Description("Female")] Female = 0,
    [Description("Male")] Male = 1,
}
