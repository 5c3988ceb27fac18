/*
 * Reads the EnumOrderAttribute on an enum member's field and returns its Order, or 0 without one.
 */
using System;
using System.Linq;

namespace MelbeVex.Infrastructure.DomainModel.Competition;

public static class EnumExtension {
    /// <summary>
    /// A value with no declared member name gives no field, so GetField returns null and this
    /// throws.
    /// </summary>
    public static int GetOrder(this Enum enumVal) {
        return enumVal.GetType().GetField(enumVal.ToString()).GetCustomAttributes(typeof(EnumOrderAttribute), false).FirstOrDefault() is not EnumOrderAttribute attribute ? 0 : attribute.Order;
    }
}
