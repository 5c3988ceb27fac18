/*
 * Event gender values with Description texts, where Lady reads Women and Man reads Men.
 */
using System.ComponentModel;

namespace MelbeVex.Infrastructure.DomainModel.Athletes;

public enum EventGender
{
    [Description("Women")] Lady = 0,
    [Description("Men")] Man = 1,
    [Description("Mixed")] Mixed = 2,
}
